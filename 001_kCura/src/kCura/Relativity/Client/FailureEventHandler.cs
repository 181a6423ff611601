using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents the method that is called during an async post to the Web Service in
	/// order to upload a file to Relativity.
	/// </summary>
	/// <param name="eventArgs">The instance of EventArgs that is used to return a fault to the calling application.</param>
	public delegate void FailureEventHandler(FailureEventArgs eventArgs);
}
