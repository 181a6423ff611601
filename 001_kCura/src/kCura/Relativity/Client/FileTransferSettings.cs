/*
 * Proxy settings whose defaults raise every size and depth limit to Int32.MaxValue, allow one
 * connection retry and a ten-minute send timeout.
 */
using System;

namespace kCura.Relativity.Client
{
	public sealed class FileTransferSettings : ProxySettings
	{
		/// <summary>
		/// These are only fallbacks; setting a property to a non-null value overrides it.
		/// </summary>
		public FileTransferSettings()
			: base(
				"",
				true,
				Int32.MaxValue,
				Int32.MaxValue,
				Int32.MaxValue,
				1,
				Int32.MaxValue,
				Int32.MaxValue,
				Int32.MaxValue,
				new TimeSpan(0, 10, 0))
		{
		}
	}
}
