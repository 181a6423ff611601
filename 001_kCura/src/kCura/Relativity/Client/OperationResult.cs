/*
 * Reports whether one operation succeeded, with a message alongside. Both members are required
 * data members, so both are expected when the contract is read.
 */
namespace kCura.Relativity.Client
{
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2013")]
	public class OperationResult {
		#region Private Fields
		private bool _success;
		private string _message;
		#endregion


		#region Public Properties

		[DataMemberAttribute(IsRequired=true)]
		public bool Success {
			get {
				return this._success;
			}
			set {
				this._success = value;
			}
		}

		/// <summary>
		/// Message may be null, and nothing here checks that it agrees with Success.
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string Message{
			get {
				return this._message;
			}
			set {
				this._message = value;
			}
		}
		#endregion
	}
}
#pragma warning restore 1591
