/*
 * Holds one card record, unpacked by Parse from a positional object array into one property per
 * field. Each number is kept in its private field XOR-ed with a class constant: XOR_BIT32 for the
 * Int32 fields and XOR_BIT64 for the single UInt64 date. Every getter and setter applies the same
 * XOR, so callers only see the plain value. XOR with the same constant twice gives back the input,
 * since (v ^ K) ^ K == v, so no value is lost. Parse fills every field through the setters, and
 * SetIndex later rewrites Index alone.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Implements IMsgPack through Parse(object[]). The other response classes in this namespace
	/// build RocCard arrays with MsgPackHelper.ParseArrayList&lt;RocCard&gt;.
	/// </summary>
	public class RocCard : IMsgPack
	{
		/// <summary>8bit演算初期値</summary>
		protected const byte XOR_BIT8 = 125;

		/// <summary>16bit演算初期値</summary>
		protected const ushort XOR_BIT16 = 32125;

		/// <summary>32bit演算初期値</summary>
		protected const uint XOR_BIT32 = 2105376125;

		/// <summary>64bit演算初期値</summary>
		protected const ulong XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// These fields hold masked values, not the plain numbers, so reading one directly gives
		/// the XOR-ed form. A new instance has every field at zero, so each getter returns the mask
		/// constant itself, not zero, until a setter or Parse runs.
		/// </summary>
		private Int32 _ClassCode;
		private Int32 _Id;
		private Int32 _Index;
		private Int32 _Personality;
		private Int32 _ReincarnateCount;
		private Int32 _ReincarnatePoint;
		private Int32 _LevelMax;
		private Int32 _Level;
		private Int32 _Exp;
		private Int32 _ExtHp;
		private Int32 _ExtMp;
		private Int32 _ExtAtk;
		private Int32 _ExtDef;
		private Int32 _ExtSpd;
		private Int32 _ExtInt;
		private Int32 _Ability0;
		private Int32 _Ability1;
		private Int32 _Ability2;
		private Int32 _UsedColosseum;
		private Int32 _Reused;
		private Int32 _IsNew;
		private UInt64 _RegisterDate;
		private Int32 _DeckField;
		private Int32 _DeckFieldPosition;
		private Int32 _DeckColosseum;
		private Int32 _DeckColosseumPosition;
		private Int32 _IsEquipped0;
		private Int32 _IsEquipped0Index;

		/// <summary>
		/// クラスコード
		/// </summary>
		public Int32 ClassCode
		{
			get
			{
				// The uint constant is below Int32.MaxValue, so the (int) cast is an exact
				// compile-time conversion with no wrap. Every Int32 property in this class repeats
				// the same pattern.
				return _ClassCode ^ (int)XOR_BIT32;
			}
			set
			{
				// The setter masks the value on the way in. Any Int32, negatives included,
				// round-trips exactly, because XOR works bit by bit and cannot overflow.
				_ClassCode = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 Id
		{
			get
			{
				return _Id ^ (int)XOR_BIT32;
			}
			set
			{
				_Id = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 Index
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

		public Int32 Personality
		{
			get
			{
				return _Personality ^ (int)XOR_BIT32;
			}
			set
			{
				_Personality = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 ReincarnateCount
		{
			get
			{
				return _ReincarnateCount ^ (int)XOR_BIT32;
			}
			set
			{
				_ReincarnateCount = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 ReincarnatePoint
		{
			get
			{
				return _ReincarnatePoint ^ (int)XOR_BIT32;
			}
			set
			{
				_ReincarnatePoint = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 LevelMax
		{
			get
			{
				return _LevelMax ^ (int)XOR_BIT32;
			}
			set
			{
				_LevelMax = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 Level
		{
			get
			{
				return _Level ^ (int)XOR_BIT32;
			}
			set
			{
				_Level = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 Exp
		{
			get
			{
				return _Exp ^ (int)XOR_BIT32;
			}
			set
			{
				_Exp = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 ExtHp
		{
			get
			{
				return _ExtHp ^ (int)XOR_BIT32;
			}
			set
			{
				_ExtHp = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 ExtMp
		{
			get
			{
				return _ExtMp ^ (int)XOR_BIT32;
			}
			set
			{
				_ExtMp = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 ExtAtk
		{
			get
			{
				return _ExtAtk ^ (int)XOR_BIT32;
			}
			set
			{
				_ExtAtk = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 ExtDef
		{
			get
			{
				return _ExtDef ^ (int)XOR_BIT32;
			}
			set
			{
				_ExtDef = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 ExtSpd
		{
			get
			{
				return _ExtSpd ^ (int)XOR_BIT32;
			}
			set
			{
				_ExtSpd = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 ExtInt
		{
			get
			{
				return _ExtInt ^ (int)XOR_BIT32;
			}
			set
			{
				_ExtInt = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 Ability0
		{
			get
			{
				return _Ability0 ^ (int)XOR_BIT32;
			}
			set
			{
				_Ability0 = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 Ability1
		{
			get
			{
				return _Ability1 ^ (int)XOR_BIT32;
			}
			set
			{
				_Ability1 = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 Ability2
		{
			get
			{
				return _Ability2 ^ (int)XOR_BIT32;
			}
			set
			{
				_Ability2 = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 UsedColosseum
		{
			get
			{
				return _UsedColosseum ^ (int)XOR_BIT32;
			}
			set
			{
				_UsedColosseum = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 Reused
		{
			get
			{
				return _Reused ^ (int)XOR_BIT32;
			}
			set
			{
				_Reused = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 IsNew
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

		public UInt64 RegisterDate
		{
			get
			{
				// RegisterDate is the only 64-bit field here, so it uses XOR_BIT64 over a UInt64
				// backing field instead of the 32-bit mask.
				return _RegisterDate ^ (ulong)XOR_BIT64;
			}
			set
			{
				_RegisterDate = value ^ (ulong)XOR_BIT64;
			}
		}

		public Int32 DeckField
		{
			get
			{
				return _DeckField ^ (int)XOR_BIT32;
			}
			set
			{
				_DeckField = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 DeckFieldPosition
		{
			get
			{
				return _DeckFieldPosition ^ (int)XOR_BIT32;
			}
			set
			{
				_DeckFieldPosition = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 DeckColosseum
		{
			get
			{
				return _DeckColosseum ^ (int)XOR_BIT32;
			}
			set
			{
				_DeckColosseum = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 DeckColosseumPosition
		{
			get
			{
				return _DeckColosseumPosition ^ (int)XOR_BIT32;
			}
			set
			{
				_DeckColosseumPosition = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 IsEquipped0
		{
			get
			{
				return _IsEquipped0 ^ (int)XOR_BIT32;
			}
			set
			{
				_IsEquipped0 = value ^ (int)XOR_BIT32;
			}
		}

		public Int32 IsEquipped0Index
		{
			get
			{
				return _IsEquipped0Index ^ (int)XOR_BIT32;
			}
			set
			{
				_IsEquipped0Index = value ^ (int)XOR_BIT32;
			}
		}


		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>
		/// レスポンス
		/// </param>
		public void Parse(object[] obj)
		{
			// Parse reads a fixed layout of 28 slots, indices 0 to 27, each mapped to one property
			// in the order shown. A shorter array throws IndexOutOfRangeException partway through,
			// and the properties assigned before that keep their new values. Convert.ToInt32 turns
			// a null slot into 0 and throws for a value it cannot convert or one outside the Int32
			// range.
			ClassCode = Convert.ToInt32(obj[0]);
			Id = Convert.ToInt32(obj[1]);
			Index = Convert.ToInt32(obj[2]);
			Personality = Convert.ToInt32(obj[3]);
			ReincarnateCount = Convert.ToInt32(obj[4]);
			ReincarnatePoint = Convert.ToInt32(obj[5]);
			LevelMax = Convert.ToInt32(obj[6]);
			Level = Convert.ToInt32(obj[7]);
			Exp = Convert.ToInt32(obj[8]);
			ExtHp = Convert.ToInt32(obj[9]);
			ExtMp = Convert.ToInt32(obj[10]);
			ExtAtk = Convert.ToInt32(obj[11]);
			ExtDef = Convert.ToInt32(obj[12]);
			ExtSpd = Convert.ToInt32(obj[13]);
			ExtInt = Convert.ToInt32(obj[14]);
			Ability0 = Convert.ToInt32(obj[15]);
			Ability1 = Convert.ToInt32(obj[16]);
			Ability2 = Convert.ToInt32(obj[17]);
			UsedColosseum = Convert.ToInt32(obj[18]);
			Reused = Convert.ToInt32(obj[19]);
			IsNew = Convert.ToInt32(obj[20]);
			// Slot 21 is the only unsigned 64-bit slot. Convert.ToUInt64 throws OverflowException
			// if it holds a negative number.
			RegisterDate = Convert.ToUInt64(obj[21]);
			DeckField = Convert.ToInt32(obj[22]);
			DeckFieldPosition = Convert.ToInt32(obj[23]);
			DeckColosseum = Convert.ToInt32(obj[24]);
			DeckColosseumPosition = Convert.ToInt32(obj[25]);
			IsEquipped0 = Convert.ToInt32(obj[26]);
			IsEquipped0Index = Convert.ToInt32(obj[27]);
		}

		/// <summary>
		/// SetIndex replaces only the card's Index. It goes through the masking setter, so the
		/// stored field stays XOR-ed like all the others.
		/// </summary>
		public void SetIndex(int idx)
		{
			Index = idx;
		}
	}
}
