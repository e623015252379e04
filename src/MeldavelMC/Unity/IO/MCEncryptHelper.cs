using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MeldavelMC.Unity.IO
{
	/// <summary>
	/// Encrypted files. The AES key is the SHA-256 of the key string.
	/// WriteToFile stores a fresh random IV in front of the cipher text (DecryptData reads that
	/// layout); WriteToFileAES stores the cipher text alone, with the IV taken from the MD5 of the
	/// key string. The Read methods give null when the file is missing.
	/// </summary>
	public static class MCEncryptHelper
	{
		private const int IV_SIZE = 16;

		public static void WriteToFile( byte[] data, string key, string filePath )
		{
			byte[] iv = new byte[ IV_SIZE ];
			RandomNumberGenerator.Fill( iv );
			byte[] cipher = Transform( data, key, iv, true );
			byte[] output = new byte[ IV_SIZE + cipher.Length ];
			Buffer.BlockCopy( iv, 0, output, 0, IV_SIZE );
			Buffer.BlockCopy( cipher, 0, output, IV_SIZE, cipher.Length );
			File.WriteAllBytes( filePath, output );
		}

		public static byte[] ReadFromFile( string key, string filePath )
		{
			if( !File.Exists( filePath ) ) return null;
			return DecryptData( key, File.ReadAllBytes( filePath ) );
		}

		public static byte[] DecryptData( string key, byte[] data )
		{
			if( data.Length < IV_SIZE ) throw new CryptographicException( "Encrypted data is too short." );
			byte[] iv = new byte[ IV_SIZE ];
			Buffer.BlockCopy( data, 0, iv, 0, IV_SIZE );
			byte[] cipher = new byte[ data.Length - IV_SIZE ];
			Buffer.BlockCopy( data, IV_SIZE, cipher, 0, cipher.Length );
			return Transform( cipher, key, iv, false );
		}

		public static void WriteToFileAES( byte[] data, string key, string filePath )
		{
			File.WriteAllBytes( filePath, Transform( data, key, KeyIV( key ), true ) );
		}

		public static byte[] ReadFromFileAES( string key, string filePath )
		{
			if( !File.Exists( filePath ) ) return null;
			return Transform( File.ReadAllBytes( filePath ), key, KeyIV( key ), false );
		}

		/// <summary>
		/// Lower-case hex MD5 of the UTF-8 text; used for file names and payloads.
		/// </summary>
		public static string ToHashKey( string text )
		{
			return Convert.ToHexString( MD5.HashData( Encoding.UTF8.GetBytes( text ) ) ).ToLowerInvariant();
		}

		private static byte[] KeyIV( string key )
		{
			return MD5.HashData( Encoding.UTF8.GetBytes( key ) );
		}

		private static byte[] Transform( byte[] data, string key, byte[] iv, bool bEncrypt )
		{
			using( Aes aes = Aes.Create() )
			{
				aes.Key = SHA256.HashData( Encoding.UTF8.GetBytes( key ) );
				aes.IV = iv;
				using( ICryptoTransform transform = bEncrypt ? aes.CreateEncryptor() : aes.CreateDecryptor() )
				{
					return transform.TransformFinalBlock( data, 0, data.Length );
				}
			}
		}
	}
}
