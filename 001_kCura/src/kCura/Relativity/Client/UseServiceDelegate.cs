namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents the callback function utilized in order to retrieve an instance of a proxy to a web service.
	/// </summary>
	public delegate void UseServiceDelegate<T>(T proxy);
}
