/*
 * Request describing one resource file by full path, file name and an application GUID. Every
 * member is required in serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
    [DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
    public class ResourceFileRequest
    {
        private string _fullFilePath;
        private string _remoteFilePath;
        private string _fileName;
        private Guid _appGuid;

        public ResourceFileRequest() { }

        [DataMember(IsRequired = true)]
        public string FullFilePath
        {
            get { return _fullFilePath; }
            set { _fullFilePath = value; }
        }

        /// <summary>
        /// Internal, so callers outside this assembly cannot set it. As a DataMember it is still
        /// serialized with the other members.
        /// </summary>
        [DataMember(IsRequired = true)]
        internal string RemoteFilePath
        {
            get { return _remoteFilePath; }
            set { _remoteFilePath = value; }
        }

        [DataMember(IsRequired = true)]
        public Guid AppGuid
        {
            get { return _appGuid; }
            set { _appGuid = value; }
        }

        [DataMember(IsRequired = true)]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        } 
    }
}
