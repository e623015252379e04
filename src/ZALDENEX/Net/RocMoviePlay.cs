/*
 * Decodes a two-element positional array into a class code, which is stored XORed with XOR_BIT32
 * and unmasked by its getter, and a movie URL read from UTF-8 bytes.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{


	public class RocMoviePlay
		:IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		private int _ClassCode;

		public RocMoviePlay ()
		{

		}

		public int ClassCode {
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public string MovieUrl { get; protected set; }

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			// obj[1] must be a byte array. Anything else becomes null through `as`, and
			// Encoding.UTF8.GetString then throws ArgumentNullException.
			this.MovieUrl = Encoding.UTF8.GetString (obj [1] as byte[]);
		}

	}

}
