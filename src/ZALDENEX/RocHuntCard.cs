/*
 * Holds one card record decoded from a MessagePack array, with fourteen int fields read by
 * position. Each value sits in its private field XORed with 0x7D7D7D7D. The public property of the
 * same name applies the mask again on get and set, so callers see plain numbers while the stored
 * bits differ. Parse fills every property through its setter, so it must run before the values are
 * read.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntCard : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			/// <summary>
			/// The backing fields hold masked values. A new instance has them all at 0, so each
			/// property reads 0 ^ 0x7D7D7D7D = 2105376125 until Parse or a setter runs.
			/// </summary>
			private int _ClassCode;
			private int _CardTemplateId;
			private int _HuntCardIndex;
			private int _Personality;
			private int _Hp;
			private int _Extend10sec;
			private int _ExtendBreak;
			private int _ExtendSilhouette;
			private int _BreakSec;
			private int _BreakInterval;
			private int _Medaled;
			private int _SupplyLotIndex;
			private int _IsEquipped0;
			private int _IsEquipped0TemplateId;
			/// <summary>
			/// XOR is its own inverse: setting 5 stores 5 ^ 0x7D7D7D7D, and the getter XORs that
			/// again to return 5.
			/// </summary>
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int CardTemplateId { get { return _CardTemplateId ^ 0x7D7D7D7D; } set { _CardTemplateId = value ^ 0x7D7D7D7D; } }
			public int HuntCardIndex { get { return _HuntCardIndex ^ 0x7D7D7D7D; } set { _HuntCardIndex = value ^ 0x7D7D7D7D; } }
			public int Personality { get { return _Personality ^ 0x7D7D7D7D; } set { _Personality = value ^ 0x7D7D7D7D; } }
			public int Hp { get { return _Hp ^ 0x7D7D7D7D; } set { _Hp = value ^ 0x7D7D7D7D; } }
			public int Extend10sec { get { return _Extend10sec ^ 0x7D7D7D7D; } set { _Extend10sec = value ^ 0x7D7D7D7D; } }
			public int ExtendBreak { get { return _ExtendBreak ^ 0x7D7D7D7D; } set { _ExtendBreak = value ^ 0x7D7D7D7D; } }
			public int ExtendSilhouette { get { return _ExtendSilhouette ^ 0x7D7D7D7D; } set { _ExtendSilhouette = value ^ 0x7D7D7D7D; } }
			public int BreakSec { get { return _BreakSec ^ 0x7D7D7D7D; } set { _BreakSec = value ^ 0x7D7D7D7D; } }
			public int BreakInterval { get { return _BreakInterval ^ 0x7D7D7D7D; } set { _BreakInterval = value ^ 0x7D7D7D7D; } }
			public int Medaled { get { return _Medaled ^ 0x7D7D7D7D; } set { _Medaled = value ^ 0x7D7D7D7D; } }
			public int SupplyLotIndex { get { return _SupplyLotIndex ^ 0x7D7D7D7D; } set { _SupplyLotIndex = value ^ 0x7D7D7D7D; } }
			public int IsEquipped0 { get { return _IsEquipped0 ^ 0x7D7D7D7D; } set { _IsEquipped0 = value ^ 0x7D7D7D7D; } }
			public int IsEquipped0TemplateId { get { return _IsEquipped0TemplateId ^ 0x7D7D7D7D; } set { _IsEquipped0TemplateId = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// Reads obj[0] through obj[13] in a fixed order, so the array needs at least fourteen
			/// entries or indexing throws. Convert.ToInt32 turns a null entry into 0 and throws on
			/// values outside the int range.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				CardTemplateId = System.Convert.ToInt32(obj[1]);
				HuntCardIndex = System.Convert.ToInt32(obj[2]);
				Personality = System.Convert.ToInt32(obj[3]);
				Hp = System.Convert.ToInt32(obj[4]);
				Extend10sec = System.Convert.ToInt32(obj[5]);
				ExtendBreak = System.Convert.ToInt32(obj[6]);
				ExtendSilhouette = System.Convert.ToInt32(obj[7]);
				BreakSec = System.Convert.ToInt32(obj[8]);
				BreakInterval = System.Convert.ToInt32(obj[9]);
				Medaled = System.Convert.ToInt32(obj[10]);
				SupplyLotIndex = System.Convert.ToInt32(obj[11]);
				IsEquipped0 = System.Convert.ToInt32(obj[12]);
				IsEquipped0TemplateId = System.Convert.ToInt32(obj[13]);
			}
		}
	}
}
