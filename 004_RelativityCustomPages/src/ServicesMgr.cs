using System;
using Relativity.API;

namespace Relativity.CustomPages
{
    class ServicesMgr : IServicesMgr
    {
        public Uri GetServicesURL()
        {
            // Pull the the services url from our instance's Instance Setting values
            System.Collections.IDictionary config = kCura.Config.Manager.GetConfig("Relativity.Core");
            return new Uri(config["RelativityServicesPath"].ToString());
        } // end function GetServicesURL
    }
}
