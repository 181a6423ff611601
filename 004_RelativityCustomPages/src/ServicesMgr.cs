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

        public T CreateProxy<T>(ExecutionIdentity identity)
        {
            // The web application's own identity signs in to the services
            object proxy = new kCura.Relativity.Client.RSAPIClient(GetServicesURL(), new kCura.Relativity.Client.IntegratedAuthCredentials());
            return (T)proxy;
        } // end function CreateProxy
    }
}
