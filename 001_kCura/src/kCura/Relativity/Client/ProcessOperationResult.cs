/*
 * Carries the outcome of a process operation as a success flag, the process GUID and a message,
 * all of them required. It has the same members as ProcessAsyncInfo but is a separate contract
 * type.
 */
namespace kCura.Relativity.Client
{
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System;	
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class ProcessOperationResult {
	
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
