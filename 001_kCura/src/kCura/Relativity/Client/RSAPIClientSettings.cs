/*
 * Client settings with no data contract. SendTimeout is internal, so only this assembly can set
 * it.
 */
using System;

namespace kCura.Relativity.Client
{
	public class RSAPIClientSettings
	{
		public bool CertificateValidation { get; set; }

		[Obsolete("This has been deprecated.")]
		public string CertificateFindValue { get; set; }

        public string UpnIdentity { get; set; }

		internal TimeSpan? SendTimeout { get; set; }
	}
}
