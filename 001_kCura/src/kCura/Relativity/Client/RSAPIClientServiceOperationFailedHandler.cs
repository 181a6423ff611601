using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents the <see cref="EventHandler"/> raised when an <see cref="Exception"/> is encountered while utilizing the RSAPI.
	/// </summary>
	public delegate void RSAPIClientServiceOperationFailedHandler(object sender, ServiceOperationFailedEventArgs eventArgs);
}
