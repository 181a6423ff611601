/*
 * Internal list of current endpoint kinds; its numbers differ from EndpointType (Invalid is 2
 * here, 6 there), so casting between them mismatches.
 */
namespace kCura.Relativity.Client
{
	/// <summary>
	/// The endpoint configurations that are currently supported for connecting to Relativity.
	/// </summary>
	internal enum EndpointTypes
	{
		IntegratedHTTP,
		IntegratedHTTPS,
		Invalid,
		UserNamePasswordHTTP,
		UserNamePasswordHTTPS,
		UsernamePasswordNetNamedPipe,
		IntegratedNetNamedPipe,
		UsernamePasswordNetTCP,
		IntegratedNetTCP
	}
}
