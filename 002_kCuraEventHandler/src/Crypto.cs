/*
 * Computes SHA-1 digests of a stream, or of a string encoded with a given Encoding, and returns
 * them as 40 uppercase hex characters with no separators.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;

namespace kCura.EventHandler
{
	public class Crypto
	{
		public static string GenerateHashForStream(Stream stream)
		{
			SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
			try {
				byte[] b = sha1.ComputeHash(stream);
				// The stream is closed after hashing, whether it succeeds or not; a failure is
				// thrown on to the caller.
				return BitConverter.ToString(b).Replace("-", "").ToUpper(CultureInfo.CurrentUICulture);
			}
			finally {
				stream.Close();
			}
		}

		public static string GetHashStringFromString(string inputString, Encoding encoder)
		{
			SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
			byte[] inputBytes = encoder.GetBytes(inputString);
			return BitConverter.ToString(sha1.ComputeHash(inputBytes)).Replace("-", "").ToUpper(CultureInfo.CurrentUICulture);
		}
	}
}
