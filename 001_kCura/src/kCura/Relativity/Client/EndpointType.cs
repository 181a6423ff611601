using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Expose the available endpoint configurations for connecting to Relativity.  The communication can either be done
	/// using HTTP or NetTCP, and it will either be using WCF catered to a .NET framework or a HTTP interface that can be
	/// used across all platforms/languages.  The following list of <see cref="System.Enum">enumeration</see> values represent a different network topology
	/// in which communication can be established with Relativity.  The list of available enumerations are created to
	/// keep <see cref="NullReferenceException"/>'s from getting thrown and to baby-proof the usage of the RSAPI by
	/// providing default, functional endpoints.  What that means is in order to use an HTTP connection using a username
	/// and password as a form of authentication, the enumeration <see cref="UserNamePasswordHTTP"/> to retrieve a proper
	/// endpoint for communicating with Relativity.
	/// </summary>
	public enum EndpointType
	{
		/// <summary>
		/// Use the delegated network credentials of the executing process's Windows Service account.
		/// </summary>
		IntegratedHTTP,

		/// <summary>
		/// Use the delegated network credentials of the executing process's Windows Service account.
		/// </summary>
		IntegratedHTTPS,

		/// <summary>
		/// Use the delegated network credentials of the executing process's Windows Service account.
		/// </summary>
		[Obsolete( "Use IntegratedNetNamedPipe.", false )]
		IntegratedNetNamedPipeViaHTTP,

		/// <summary>
		/// Use the delegated network credentials of the executing process's Windows Service account.
		/// </summary>
		[Obsolete("Use IntegratedNetNamedPipe.", false)]
		IntegratedNetNamedPipeViaHTTPS,

		/// <summary>
		/// Use the delegated network credentials of the executing process's Windows Service account.
		/// </summary>
		[Obsolete("Use IntegratedNetTCP.", false)]
		IntegratedNetTCPViaHTTP,

		/// <summary>
		/// Use the delegated network credentials of the executing process's Windows Service account.
		/// </summary>
		[Obsolete("Use IntegratedNetTCP.", false)]
		IntegratedNetTCPViaHTTPS,

		/// <summary>
		/// The validity of the endpoint uri is unknown.
		/// </summary>
		Invalid,

		/// <summary>
		/// Use an HTTP domain and username/password to authenticate to Relativity.
		/// </summary>
		UserNamePasswordHTTP,

		/// <summary>
		/// Use an HTTPS domain and username/password to authenticate to Relativity.
		/// </summary>
		UserNamePasswordHTTPS,

		/// <summary>
		/// Use an HTTP domain and username/password to authenticate to Relativity.
		/// </summary>
		[Obsolete("Use UserNamePasswordNetTCP.", false)]
		UserNamePasswordNetTCPViaHTTP,

		/// <summary>
		/// Use an HTTPS domain and username/password to authenticate to Relativity.
		/// </summary>
		[Obsolete("Use UserNamePasswordNetTCP.", false)]
		UserNamePasswordNetTCPViaHTTPS,

		/// <summary>
		/// Use a username/password to authenticate on local host machines.
		/// </summary>
		UserNamePasswordNetNamedPipe,

		/// <summary>
		/// Use the delegated network credentials of the executing process's Windows Service account.
		/// </summary>
		IntegratedNetNamedPipe,

		/// <summary>
		/// Use a username/password to authenticate on remote host machines.
		/// </summary>
		UserNamePasswordNetTCP,

		/// <summary>
		/// Use the delegated network credentials of the executing process's Windows Service account.
		/// </summary>
		IntegratedNetTCP,

		/// <summary>
		/// Use a username/password to authenticate to local host machines.
		/// </summary>
		[Obsolete("Use UserNamePasswordNetNamedPipe.", false)]
		UserNamePasswordNetNamedPipeViaHTTP,

		/// <summary>
		/// Use a username/password to authenticate to local host machines.
		/// </summary>
		[Obsolete("Use UserNamePasswordNetNamedPipe.", false)]
		UserNamePasswordNetNamedPipeViaHTTPS
	}
}
