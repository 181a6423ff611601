using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Relativity.CustomPages
{
	class Crypto
	{
		// Computes a hash value from a stream
		public static string GenerateHashForStream(Stream stream)
		{

			//Use the Sha1 provider to produce the hash
			SHA1CryptoServiceProvider sha1Provider = new SHA1CryptoServiceProvider();
			try
			{
				byte[] sha1Hash = sha1Provider.ComputeHash(stream);

				return BitConverter.ToString(sha1Hash).Replace("-", "").ToUpper(CultureInfo.CurrentUICulture);
			}
			finally
			{
				// Clean up
				stream.Close();
			}
		} // end function GenerateHashForStream

		// Hash a string using the given encoding type
		public static string GetHashStringFromString(string inputString, Encoding encoder)
		{
			//Use the Sha1 provider to produce the hash
			SHA1CryptoServiceProvider sha1Provider = new SHA1CryptoServiceProvider();

			//Convert the string into a set of bytes
			byte[] bytes = encoder.GetBytes(inputString);

			//return the resulting Hash
			return BitConverter.ToString(sha1Provider.ComputeHash(bytes)).Replace("-", "").ToUpper(CultureInfo.CurrentUICulture);
		} // end function GetHashStringFromString

	} // end class Crypto
}
