/*
 * Holds one present entry unpacked from a 14-slot array. In slot order, Parse reads the class
 * code, index, register and delete dates, new flag, type, title text ID, a player name and online
 * ID, four generic values and a chat flag. The two dates are ulong and masked with XOR_BIT64, the
 * other numbers are int and masked with XOR_BIT32, and the strings are stored plain.
 */
using System;
using System.Text;
using IO = System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// プレゼント情報.
	/// </summary>
	public class RocPresent : IMsgPack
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
		/// Masked like ClassCode and read from obj[1].
		/// </summary>
		private int _Index;
		/// <summary>
		/// エリア内ID.
		/// </summary>
		public int Index
		{
			get
			{
				return _Index ^ (int)XOR_BIT32;
			}
			set
			{
				_Index = value ^ (int)XOR_BIT32;
				
			}
		}

		/// <summary>
		/// Masked with the 64-bit key. Convert.ToUInt64 in Parse throws OverflowException for a
		/// negative slot value.
		/// </summary>
		private ulong _RegisterDate;
		/// <summary>
		/// 登録日.
		/// </summary>
		public ulong RegisterDate
		{
			get
			{
				return _RegisterDate ^ XOR_BIT64;
			}
			set
			{
				_RegisterDate = value ^ XOR_BIT64;
				
			}
		}

		/// <summary>
		/// Same 64-bit masking as RegisterDate; if never set, it reads back as the key, not 0.
		/// </summary>
		private ulong _DeleteDate;
		/// <summary>
		/// 破棄予定日.
		/// </summary>
		public ulong DeleteDate
		{
			get
			{
				return _DeleteDate ^ XOR_BIT64;
			}
			set
			{
				_DeleteDate = value ^ XOR_BIT64;
				
			}
		}

		/// <summary>
		/// Kept as an int; Parse stores whatever obj[4] converts to.
		/// </summary>
		private int _IsNew;
		/// <summary>
		/// NEWフラグ.
		/// </summary>
		public int IsNew
		{
			get
			{
				return _IsNew ^ (int)XOR_BIT32;
			}
			set
			{
				_IsNew = value ^ (int)XOR_BIT32;
			}
		}

		private int _Type;
		/// <summary>
		/// 種類.
		/// </summary>
		public int Type
		{
			get
			{
				return _Type ^ (int)XOR_BIT32;
			}
			set
			{
				_Type = value ^ (int)XOR_BIT32;
			}
		}

		private int _TitleTextId;
		/// <summary>
		/// タイトル文言.
		/// </summary>
		public int TitleTextId
		{
			get
			{
				return _TitleTextId ^ (int)XOR_BIT32;
			}
			set
			{
				_TitleTextId = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// The strings from obj[7] and obj[8] are stored unmasked. If a slot is not a byte array,
		/// Encoding.UTF8.GetString throws ArgumentNullException.
		/// </summary>
		public string PlayerName { get; protected set; }

		public string OnlineId { get; protected set; }

		/// <summary>
		/// The four generic values take obj[9] to obj[12] in order.
		/// </summary>
		private int _Value0;
		/// <summary>
		/// 値0.
		/// </summary>
		public int Value0
		{
			get
			{
				return _Value0 ^ (int)XOR_BIT32;
			}
			set
			{
				_Value0 = value ^ (int)XOR_BIT32;
			}
		}

		private int _Value1;
		/// <summary>
		/// 値1.
		/// </summary>
		public int Value1
		{
			get
			{
				return _Value1 ^ (int)XOR_BIT32;
			}
			set
			{
				_Value1 = value ^ (int)XOR_BIT32;
			}
		}

		private int _Value2;
		/// <summary>
		/// 値2.
		/// </summary>
		public int Value2
		{
			get
			{
				return _Value2 ^ (int)XOR_BIT32;
			}
			set
			{
				_Value2 = value ^ (int)XOR_BIT32;
			}
		}

		private int _Value3;
		/// <summary>
		/// 値3.
		/// </summary>
		public int Value3
		{
			get
			{
				return _Value3 ^ (int)XOR_BIT32;
			}
			set
			{
				_Value3 = value ^ (int)XOR_BIT32;
			}
		}

		private int _ChatDisabled;
		/// <summary>
		/// コロシアムチャット発言禁止状態フラグ.
		/// </summary>
		public int ChatDisabled
		{
			get
			{
				return _ChatDisabled ^ (int)XOR_BIT32;
			}
			set
			{
				_ChatDisabled = value ^ (int)XOR_BIT32;
			}
		}
		
		/// <summary>
		/// Throws IndexOutOfRangeException for fewer than 14 slots, with the earlier properties
		/// already assigned; a null numeric slot converts to 0.
		/// </summary>
		public void Parse( object[] obj )
		{
			//種類.
			ClassCode = Convert.ToInt32( obj[0] );

			//エリア内ID.
			Index = Convert.ToInt32( obj[1] );

			//登録日.
			RegisterDate = Convert.ToUInt64( obj[2] );
			
			//破棄予定日.
			DeleteDate = Convert.ToUInt64( obj[3] );

			//NEWフラグ.
			IsNew = Convert.ToInt32( obj[4] );

			//種類.
			Type = Convert.ToInt32( obj[5] );

			//タイトル文言.
			TitleTextId = Convert.ToInt32( obj[6] );

			//プレイヤー名.
			PlayerName = Encoding.UTF8.GetString( obj[7] as byte[] );

			//OnlineID.
			OnlineId = Encoding.UTF8.GetString( obj[8] as byte[] );

			//値０.
			Value0 = Convert.ToInt32( obj[9] );

			//値１.
			Value1 = Convert.ToInt32( obj[10] );

			//値２.
			Value2 = Convert.ToInt32( obj[11] );
			
			//値３.
			Value3 = Convert.ToInt32( obj[12] );

			//コロシアムチャット発言禁止状態フラグ.
			ChatDisabled = Convert.ToInt32( obj[13] );
		}
	}
}
