/*
 * Pairs a transport scheme with an authentication method and turns the pair into one endpoint
 * type. Instances compare by value on both parts, so they can be matched with == or used as keys.
 * The static mapping folds token and bearer logins into the username-and-password endpoints.
 */
using System;

namespace kCura.Relativity.Client
{
	internal class SchemeAndAuthType
	{
		public Scheme SchemeType { get; set; }
		public AuthenticationMethod AuthMethod { get; set; }

		/// <summary>
		/// Only the authentication method is null-checked; the scheme is stored as given.
		/// </summary>
		public SchemeAndAuthType(Scheme scheme, AuthenticationMethod authMethod)
		{
			if (authMethod == null)
			{
				throw new ArgumentNullException("authMethod");
			}
			SchemeType = scheme;
			AuthMethod = authMethod;
		}

		/// <summary>
		/// The string and AuthenticationType overloads use explicit conversions into Scheme and
		/// AuthenticationMethod, then all funnel into the first constructor and its null check.
		/// </summary>
		public SchemeAndAuthType(string scheme, AuthenticationMethod authMethod) : this((Scheme)scheme,authMethod)
		{
		}

		public SchemeAndAuthType(string scheme, AuthenticationType authType) : this((Scheme)scheme, (AuthenticationMethod)authType)
		{
		}

		public SchemeAndAuthType(Scheme scheme, AuthenticationType authType) : this(scheme, (AuthenticationMethod)authType)
		{
		}

		public override bool Equals(object o)
		{
			return ((o is SchemeAndAuthType) && SchemeType == ((SchemeAndAuthType) o).SchemeType && AuthMethod == ((SchemeAndAuthType) o).AuthMethod);
		}
         
		/// <summary>
		/// Combines both parts' hash codes by XOR, the same two parts that Equals compares.
		/// </summary>
		public override int GetHashCode()
		{
			return SchemeType.GetHashCode() ^ AuthMethod.GetHashCode();
		}

		public static bool operator ==(SchemeAndAuthType m1, SchemeAndAuthType m2)
		{
			return Equals(m1, m2);
		}

		public static bool operator !=(SchemeAndAuthType m1, SchemeAndAuthType m2)
		{
			return !Equals(m1, m2);
		}

		public override string ToString()
		{
			return SchemeType + "+" + AuthMethod;
		}

		/// <summary>
		/// Any method other than the four checked, or a scheme outside HTTP, HTTPS, NetPipe and
		/// NetTCP, leaves the result Invalid. For example, Token over NetTCP gives
		/// UsernamePasswordNetTCP, and Integrated over HTTPS gives IntegratedHTTPS.
		/// </summary>
		internal static EndpointTypes GetEndpointTypeFromSchemeAndAuthType(SchemeAndAuthType schemeAndAuthType)
		{
			var endpointType = EndpointTypes.Invalid;
			if (schemeAndAuthType.AuthMethod == AuthenticationMethod.UsernamePassword || schemeAndAuthType.AuthMethod == AuthenticationMethod.Token || schemeAndAuthType.AuthMethod == AuthenticationMethod.Bearer)
			{
				if (schemeAndAuthType.SchemeType == Scheme.HTTP)
				{
					endpointType = EndpointTypes.UserNamePasswordHTTP;
				}
				else if (schemeAndAuthType.SchemeType == Scheme.HTTPS)
				{
					endpointType = EndpointTypes.UserNamePasswordHTTPS;
				}
				else if (schemeAndAuthType.SchemeType == Scheme.NetPipe)
				{
					endpointType = EndpointTypes.UsernamePasswordNetNamedPipe;
				}
				else if (schemeAndAuthType.SchemeType == Scheme.NetTCP)
				{
					endpointType = EndpointTypes.UsernamePasswordNetTCP;
				}				
			}
			else if (schemeAndAuthType.AuthMethod == AuthenticationMethod.Integrated)
			{
				if (schemeAndAuthType.SchemeType == Scheme.HTTP)
				{
					endpointType = EndpointTypes.IntegratedHTTP;
				}
				else if (schemeAndAuthType.SchemeType == Scheme.HTTPS)
				{
					endpointType = EndpointTypes.IntegratedHTTPS;
				}
				else if (schemeAndAuthType.SchemeType == Scheme.NetPipe)
				{
					endpointType = EndpointTypes.IntegratedNetNamedPipe;
				}
				else if (schemeAndAuthType.SchemeType == Scheme.NetTCP)
				{
					endpointType = EndpointTypes.IntegratedNetTCP;
				}
			}
			return endpointType;
		}
	}
}
