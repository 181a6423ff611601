/*
 * Pairs a service URI with an authentication method as one key whose equality and hash combine
 * both parts, so two keys match only when the URIs are equal and both refer to the same
 * authentication method instance.
 */
using System;

namespace kCura.Relativity.Client
{

	/// <summary>
	/// Class for proxy caching purposes as the
	/// authenticationType is not available to the caller
	/// </summary>
	internal class UriAndAuthType
	{
		public Uri ServiceUri { get; set; }
		public AuthenticationMethod AuthMethod { get; set; }

		public UriAndAuthType(Uri serviceUri, AuthenticationMethod authType)
		{
			if (serviceUri == null) { throw new ArgumentNullException("serviceUri"); }
			if (authType == null) { throw new ArgumentNullException("authType"); }

			this.ServiceUri = serviceUri;
			this.AuthMethod = authType;
		}

		public override bool Equals(object o)
		{
			// Uri's == compares the addresses by value, while the casts to object make the method
			// comparison a reference check.
			return o is UriAndAuthType && this.ServiceUri == ((UriAndAuthType)o).ServiceUri && (object)this.AuthMethod == (object)((UriAndAuthType)o).AuthMethod;
		}

		public override int GetHashCode()
		{
			return this.ServiceUri.GetHashCode() ^ this.AuthMethod.GetHashCode();
		}

		static public bool operator ==(UriAndAuthType m1, UriAndAuthType m2)
		{
			return Equals(m1, m2);
		}

		static public bool operator !=(UriAndAuthType m1, UriAndAuthType m2)
		{
			return !Equals(m1, m2);
		}

		public override string ToString()
		{
			return this.ServiceUri.AbsoluteUri + "+" + this.AuthMethod;
		}
	}

}
