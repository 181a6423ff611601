/*
 * Event data carrying one text message, set by the constructor or later from within the assembly.
 */
using System;
namespace Relativity.SDK.ProxyDiagnostic.EventArgs
{
	internal sealed class TestMessageEventArgs : TestEventArgsBase
	{
		internal TestMessageEventArgs() { }
		internal TestMessageEventArgs(string message)
		{
			Message = message;
		}

		public String Message { get; internal set; }
	}
}
