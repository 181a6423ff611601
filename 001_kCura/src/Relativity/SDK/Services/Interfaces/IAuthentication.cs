/*
 * WCF service contract for login, token and logout operations. The three login calls return a
 * string, and the two token calls take APIOptions and return a ReadResult.
 */
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;
using kCura.Relativity.Client;
namespace Relativity.SDK.Services.Interfaces {
	[ServiceContract(Namespace="http://services.vendor.example/Relativity.SDK/03/2012")]
	public interface IAuthentication {
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(LoginFailureException), Name="Login Failure", ProtectionLevel=System.Net.Security.ProtectionLevel.None)]
		string Login();
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(LoginFailureException), Name="Login Failure", ProtectionLevel=System.Net.Security.ProtectionLevel.None)]
		string TokenLogin(string sessionToken);

		[OperationContract(IsOneWay=false)]
		ReadResult GenerateRelativityAuthenticationToken(APIOptions apiOpt);

		[OperationContract(IsOneWay=false)]
		ReadResult GetAuthenticationToken(APIOptions apiOpt, string onBehalfOfUserName);

		/// <summary>
		/// This call is one-way, so the client gets no reply and no fault back, and a failed logout
		/// is not reported to the caller.
		/// </summary>
		[OperationContract(IsOneWay=true)]
		void Logout(APIOptions apiOpt);

		[OperationContract(IsOneWay=false)]
		string LoginWithCredentials(string username, string password);
	}
}
