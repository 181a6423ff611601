/*
 * Carries a success flag, a process GUID and a message as required data members. The
 * auto-properties do no checks, so ProcessID stays Guid.Empty until it is set.
 */
namespace kCura.Relativity.Client
{
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System;	
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class ProcessAsyncInfo {
	
		[DataMemberAttribute(IsRequired=true)]
		public bool Success {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public System.Guid ProcessID {
			get;
			set;
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public string Message {
			get;
			set;
		}
	}
}
#pragma warning restore 1591
