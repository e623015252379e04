/*
 * Carries a suggested player name and the current one. Parse reads a masked class code from obj[0]
 * and two UTF-8 strings from obj[1] and obj[2].
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// プレイヤー名推奨情報.
	/// </summary>
	public class RocPlayernameRecommend : IMsgPack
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
		public int ClassCode {
			get {
				return _ClassCode^(int)XOR_BIT32;
			}
			set {
				_ClassCode=value^(int)XOR_BIT32;
			}
		}
		
		/// <summary>
		/// Both names are stored unmasked. If either slot is not a byte array,
		/// Encoding.UTF8.GetString throws ArgumentNullException.
		/// </summary>
		public string PlayerNameRecommend { get; protected set; }

		public string PlayerName { get; protected set; }

		public void Parse( object[] obj )
		{
			//種類.
			ClassCode = Convert.ToInt32( obj[0] );

			//プレイヤー名（推奨）.
			PlayerNameRecommend = Encoding.UTF8.GetString( obj[1] as byte[] );

			//プレイヤー名.
			PlayerName = Encoding.UTF8.GetString( obj[2] as byte[] );
		}
	}
}
