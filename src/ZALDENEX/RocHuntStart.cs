/*
 * Decodes the start of a hunt from a twelve-entry MessagePack array. It holds masked ints, a
 * masked int array of completed card ids, and arrays of value info, RocHuntCard and casino drum
 * records. Ints are stored XORed with 0x7D7D7D7D and unmasked by property getters. The record
 * arrays are kept as MsgPackHelper returns them, and each RocHuntCard masks its own fields.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntStart : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int[] _CompleteCardIdList;
			private int _CompleteCardTotal;
			private int _GimmickCount;
			private int _DayAdhocMode;
			private int _UrRateRatio;
			private int _UrHuntMissedCount;
			private int _HuntfeverTargetCardCount;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// Each get allocates and unmasks a new copy, so code that reads it in a loop does
			/// better to read it once into a local. The setter masks the given array in place
			/// rather than copying it.
			/// </summary>
			public int[] CompleteCardIdList { get { int[] v = new int[_CompleteCardIdList.Length]; for(int i=0; i<_CompleteCardIdList.Length; i++){ v[i] = _CompleteCardIdList[i] ^ 0x7D7D7D7D; } return v; } set { _CompleteCardIdList = value; for(int i=0; i<value.Length; i++){ _CompleteCardIdList[i] = _CompleteCardIdList[i] ^ 0x7D7D7D7D; } } }
			public int CompleteCardTotal { get { return _CompleteCardTotal ^ 0x7D7D7D7D; } set { _CompleteCardTotal = value ^ 0x7D7D7D7D; } }
			public RocValueInfo[] UseValue { get; protected set; }
			/// <summary>
			/// CardCharity and CardList come from separate entries, 4 and 5, and share the
			/// RocHuntCard layout.
			/// </summary>
			public RocHuntCard[] CardCharity { get; protected set; }
			public RocHuntCard[] CardList { get; protected set; }
			public int GimmickCount { get { return _GimmickCount ^ 0x7D7D7D7D; } set { _GimmickCount = value ^ 0x7D7D7D7D; } }
			public int DayAdhocMode { get { return _DayAdhocMode ^ 0x7D7D7D7D; } set { _DayAdhocMode = value ^ 0x7D7D7D7D; } }
			public int UrRateRatio { get { return _UrRateRatio ^ 0x7D7D7D7D; } set { _UrRateRatio = value ^ 0x7D7D7D7D; } }
			public int UrHuntMissedCount { get { return _UrHuntMissedCount ^ 0x7D7D7D7D; } set { _UrHuntMissedCount = value ^ 0x7D7D7D7D; } }
			public RocCasinoDrum[] CasinoDrumList { get; protected set; }
			public int HuntfeverTargetCardCount { get { return _HuntfeverTargetCardCount ^ 0x7D7D7D7D; } set { _HuntfeverTargetCardCount = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// Reads entries 0 to 11 in order. If one throws, the properties set before it keep
			/// their new values.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				// ParseToPrimitiveArray returns an int[], which the setter then masks element by
				// element.
				CompleteCardIdList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[1] as object[]);
				CompleteCardTotal = System.Convert.ToInt32(obj[2]);
				UseValue = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocValueInfo>(obj[3] as object[]);
				CardCharity = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocHuntCard>(obj[4] as object[]);
				CardList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocHuntCard>(obj[5] as object[]);
				GimmickCount = System.Convert.ToInt32(obj[6]);
				DayAdhocMode = System.Convert.ToInt32(obj[7]);
				UrRateRatio = System.Convert.ToInt32(obj[8]);
				UrHuntMissedCount = System.Convert.ToInt32(obj[9]);
				CasinoDrumList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocCasinoDrum>(obj[10] as object[]);
				HuntfeverTargetCardCount = System.Convert.ToInt32(obj[11]);
			}
		}
	}
}
