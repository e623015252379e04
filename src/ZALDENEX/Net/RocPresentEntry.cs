/*
 * Describes one requested present, with item fields and a full set of card fields, unpacked from a
 * 21-slot array. Parse assigns obj[0] to obj[20] in the order the properties are declared, each
 * through Convert.ToInt32. Every setter stores its value XORed with XOR_BIT32, and the getter
 * removes the mask again. Nothing here checks which card fields apply to a given Type; Parse reads
 * all 21 slots regardless.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ZALDENEX.Net
{
	/// <summary>
	/// プレゼント要求情報.
	/// </summary>
	public class RocPresentEntry : IMsgPack
	{
		//暗号化キー
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		/// <summary>
		/// Key for every property here. The (int) cast keeps its bits, so setting v stores v ^ key
		/// and reading gives v back.
		/// </summary>
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		/// <summary>
		/// Zero-initialized backing fields make any getter called before Parse return the key, not
		/// 0.
		/// </summary>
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
		/// Shares the 種類 summary with ClassCode but is read from obj[1], not obj[0].
		/// </summary>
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

		/// <summary>
		/// TemplateId and Value take obj[2] and obj[3].
		/// </summary>
		private int _TemplateId;
		/// <summary>
		/// アイテムマスターID.
		/// </summary>
		public int TemplateId
		{
			get
			{
				return _TemplateId ^ (int)XOR_BIT32;
			}
			set
			{
				_TemplateId = value ^ (int)XOR_BIT32;
			}
		}

		private int _Value;
		/// <summary>
		/// 個数.
		/// </summary>
		public int Value
		{
			get
			{
				return _Value ^ (int)XOR_BIT32;
			}
			set
			{
				_Value = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// CardRarity starts the card block at obj[4]. Parse fills the card block whatever Type
		/// holds.
		/// </summary>
		private int _CardRarity;
		/// <summary>
		/// レア度.
		/// </summary>
		public int CardRarity
		{
			get
			{
				return _CardRarity ^ (int)XOR_BIT32;
			}
			set
			{
				_CardRarity = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardPersonality;
		/// <summary>
		/// 個性.
		/// </summary>
		public int CardPersonality
		{
			get
			{
				return _CardPersonality ^ (int)XOR_BIT32;
			}
			set
			{
				_CardPersonality = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardReincarnateCount;
		/// <summary>
		/// 輪廻回数.
		/// </summary>
		public int CardReincarnateCount
		{
			get
			{
				return _CardReincarnateCount ^ (int)XOR_BIT32;
			}
			set
			{
				_CardReincarnateCount = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// Reincarnation count and points come from obj[6] and obj[7].
		/// </summary>
		private int _CardReincarnatePoint;
		/// <summary>
		/// 輪廻ポイント.
		/// </summary>
		public int CardReincarnatePoint
		{
			get
			{
				return _CardReincarnatePoint ^ (int)XOR_BIT32;
			}
			set
			{
				_CardReincarnatePoint = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// CardLevelMax (obj[8]) and CardLevel (obj[9]) are stored independently; nothing here
		/// keeps CardLevel at or below CardLevelMax.
		/// </summary>
		private int _CardLevelMax;
		/// <summary>
		/// レベル上限.
		/// </summary>
		public int CardLevelMax
		{
			get
			{
				return _CardLevelMax ^ (int)XOR_BIT32;
			}
			set
			{
				_CardLevelMax = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardLevel;
		/// <summary>
		/// レベル.
		/// </summary>
		public int CardLevel
		{
			get
			{
				return _CardLevel ^ (int)XOR_BIT32;
			}
			set
			{
				_CardLevel = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// CardExp comes from obj[10] with no range check.
		/// </summary>
		private int _CardExp;
		/// <summary>
		/// 経験値.
		/// </summary>
		public int CardExp
		{
			get
			{
				return _CardExp ^ (int)XOR_BIT32;
			}
			set
			{
				_CardExp = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// The six stat extensions, HP, MP, ATK, DEF, SPD and INT, take obj[11] to obj[16] in that
		/// order.
		/// </summary>
		private int _CardExtHp;
		/// <summary>
		/// 能力（HP）拡張値.
		/// </summary>
		public int CardExtHp
		{
			get
			{
				return _CardExtHp ^ (int)XOR_BIT32;
			}
			set
			{
				_CardExtHp = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardExtMp;
		/// <summary>
		/// 能力（MP）拡張値.
		/// </summary>
		public int CardExtMp
		{
			get
			{
				return _CardExtMp ^ (int)XOR_BIT32;
			}
			set
			{
				_CardExtMp = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardExtAtk;
		/// <summary>
		/// 能力（ATK）拡張値.
		/// </summary>
		public int CardExtAtk
		{
			get
			{
				return _CardExtAtk ^ (int)XOR_BIT32;
			}
			set
			{
				_CardExtAtk = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardExtDef;
		/// <summary>
		/// 能力（DEF）拡張値.
		/// </summary>
		public int CardExtDef
		{
			get
			{
				return _CardExtDef ^ (int)XOR_BIT32;
			}
			set
			{
				_CardExtDef = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardExtSpd;
		/// <summary>
		/// 能力（SPD）拡張値.
		/// </summary>
		public int CardExtSpd
		{
			get
			{
				return _CardExtSpd ^ (int)XOR_BIT32;
			}
			set
			{
				_CardExtSpd = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardExtInt;
		/// <summary>
		/// 能力（INT）拡張値.
		/// </summary>
		public int CardExtInt
		{
			get
			{
				return _CardExtInt ^ (int)XOR_BIT32;
			}
			set
			{
				_CardExtInt = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// The three held abilities take obj[17] to obj[19], one int each.
		/// </summary>
		private int _CardAbility0;
		/// <summary>
		/// 保持アビリティ０.
		/// </summary>
		public int CardAbility0
		{
			get
			{
				return _CardAbility0 ^ (int)XOR_BIT32;
			}
			set
			{
				_CardAbility0 = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardAbility1;
		/// <summary>
		/// 保持アビリティ１.
		/// </summary>
		public int CardAbility1
		{
			get
			{
				return _CardAbility1 ^ (int)XOR_BIT32;
			}
			set
			{
				_CardAbility1 = value ^ (int)XOR_BIT32;
			}
		}

		private int _CardAbility2;
		/// <summary>
		/// 保持アビリティ２.
		/// </summary>
		public int CardAbility2
		{
			get
			{
				return _CardAbility2 ^ (int)XOR_BIT32;
			}
			set
			{
				_CardAbility2 = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// Last slot, obj[20]; kept as an int rather than a bool.
		/// </summary>
		private int _UsedColosseum;
		/// <summary>
		/// コロシアムフラグ.
		/// </summary>
		public int UsedColosseum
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
	
		/// <summary>
		/// An array shorter than 21 slots throws IndexOutOfRangeException after the earlier
		/// properties are set. A null slot converts to 0, and a value outside int range makes
		/// Convert.ToInt32 throw OverflowException.
		/// </summary>
		public void Parse( object[] obj )
		{
			//種類.
			ClassCode = Convert.ToInt32( obj[0] );

			//種類.
			Type = Convert.ToInt32( obj[1] );

			//アイテムマスターID.
			TemplateId = Convert.ToInt32( obj[2] );

			//個数.
			Value = Convert.ToInt32( obj[3] );

			//レア度.
			CardRarity = Convert.ToInt32( obj[4] );

			//個性.
			CardPersonality = Convert.ToInt32( obj[5] );

			//輪廻回数.
			CardReincarnateCount = Convert.ToInt32( obj[6] );

			//輪廻ポイント.
			CardReincarnatePoint = Convert.ToInt32( obj[7] );

			//レベル上限.
			CardLevelMax = Convert.ToInt32( obj[8] );

			//レベル.
			CardLevel = Convert.ToInt32( obj[9] );

			//経験値.
			CardExp = Convert.ToInt32( obj[10] );

			//能力（HP）拡張値.
			CardExtHp = Convert.ToInt32( obj[11] );

			//能力（MP）拡張値.
			CardExtMp = Convert.ToInt32( obj[12] );

			//能力（ATK）拡張値.
			CardExtAtk = Convert.ToInt32( obj[13] );

			//能力（DEF）拡張値.
			CardExtDef = Convert.ToInt32( obj[14] );

			//能力（SPD）拡張値.
			CardExtSpd = Convert.ToInt32( obj[15] );

			//能力（INT）拡張値.
			CardExtInt = Convert.ToInt32( obj[16] );

			//保持アビリティ０.
			CardAbility0 = Convert.ToInt32( obj[17] );

			//保持アビリティ１.
			CardAbility1 = Convert.ToInt32( obj[18] );

			//保持アビリティ２.
			CardAbility2 = Convert.ToInt32( obj[19] );

			//コロシアムフラグ.
			UsedColosseum = Convert.ToInt32( obj[20] );
		}
	}
}
