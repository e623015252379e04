/*
 * Carries the account being taken over. Parse reads a masked class code from obj[0] and the source
 * account ID from a UTF-8 byte array in obj[1].
 */
using System;
using System.Text;
using IO = System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// プレイヤー情報を引き継ぎ.
	/// </summary>
	public class RocPlayerTransfer : IMsgPack
	{
		//暗号化キー
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;
		/// <summary>
		/// 種類.
		/// </summary>
		public int ClassCode
		{
			get
			{
				return _ClassCode ^ (int)XOR_BIT32;
			}
			set
			{
				_ClassCode = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// Stored unmasked. If the slot is not a byte array, Encoding.UTF8.GetString throws
		/// ArgumentNullException.
		/// </summary>
		public string OriginalAccountId { get; protected set; }

		public void Parse( object[] obj )
		{
			//種類.
			ClassCode = Convert.ToInt32( obj[0] );

			//引継ぎ元ユーザID.
			OriginalAccountId = Encoding.UTF8.GetString( obj[1] as byte[] );
		}
	}
}
