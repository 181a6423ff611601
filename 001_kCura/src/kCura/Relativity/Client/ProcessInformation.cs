/*
 * Describes a process and its progress: its GUID, success flag, message, status text, state value,
 * operation counts, name and a list of operation artifact IDs. Nothing here ties
 * OperationsCompleted to TotalOperations or Success to State, so each is set on its own.
 */
namespace kCura.Relativity.Client
{
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System;	
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class ProcessInformation {

		private List<Int32?> _operationArtifactIDs;

		[DataMemberAttribute(IsRequired=true)]
		public System.Guid ProcessID;

		[DataMemberAttribute(IsRequired=true)]
		public bool Success {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public string Message {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public string Status {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public ProcessStateValue State {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public int TotalOperations {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public int OperationsCompleted {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public string Name {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public List<Int32?> OperationArtifactIDs {
            get {
                // The list is created on first read, so callers always get a list, even when no
                // value arrived or null was assigned.
                if (_operationArtifactIDs == null)
                {
                    _operationArtifactIDs = new List<Int32?>();
                }
                return _operationArtifactIDs;
            }
            // Because the setter is internal, outside code can change the list's contents but
            // cannot swap in a new list.
            internal set
			{
			    _operationArtifactIDs = value;
			}
        }
    }
}
#pragma warning restore 1591
