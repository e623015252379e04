/*
 * Decodes the result of a hunt from a thirteen-entry MessagePack array of scalar ints, two int
 * arrays and three arrays of nested records. The ints and int arrays are kept XORed with
 * 0x7D7D7D7D and unmasked by their properties. The nested record arrays are stored as
 * MsgPackHelper returns them. Parse runs each step in index order and writes through the property
 * setters.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntEnd : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int[] _CompleteCardIdList;
			private int _CompleteCardTotal;
			private int _Course;
			private int _UrHuntMissedCount;
			private int _HuntfeverStatus;
			private int _HuntfeverGaugeBefore;
			private int _HuntfeverGaugeAfter;
			private int _HuntfeverGaugePointBase;
			private int[] _HuntfeverGaugePointCardList;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public RocCard[] CardList { get; protected set; }
			public RocEquip[] EquipList { get; protected set; }
			/// <summary>
			/// The getter builds a fresh array with each element unmasked, so changing the returned
			/// array leaves the stored one alone. The setter keeps the array it is given and masks
			/// it in place, so the caller's array ends up holding masked values. Reading before a
			/// setter has run throws, since the backing array is still null.
			/// </summary>
			public int[] CompleteCardIdList { get { int[] v = new int[_CompleteCardIdList.Length]; for(int i=0; i<_CompleteCardIdList.Length; i++){ v[i] = _CompleteCardIdList[i] ^ 0x7D7D7D7D; } return v; } set { _CompleteCardIdList = value; for(int i=0; i<value.Length; i++){ _CompleteCardIdList[i] = _CompleteCardIdList[i] ^ 0x7D7D7D7D; } } }
			public int CompleteCardTotal { get { return _CompleteCardTotal ^ 0x7D7D7D7D; } set { _CompleteCardTotal = value ^ 0x7D7D7D7D; } }
			public int Course { get { return _Course ^ 0x7D7D7D7D; } set { _Course = value ^ 0x7D7D7D7D; } }
			public int UrHuntMissedCount { get { return _UrHuntMissedCount ^ 0x7D7D7D7D; } set { _UrHuntMissedCount = value ^ 0x7D7D7D7D; } }
			public int HuntfeverStatus { get { return _HuntfeverStatus ^ 0x7D7D7D7D; } set { _HuntfeverStatus = value ^ 0x7D7D7D7D; } }
			public int HuntfeverGaugeBefore { get { return _HuntfeverGaugeBefore ^ 0x7D7D7D7D; } set { _HuntfeverGaugeBefore = value ^ 0x7D7D7D7D; } }
			public int HuntfeverGaugeAfter { get { return _HuntfeverGaugeAfter ^ 0x7D7D7D7D; } set { _HuntfeverGaugeAfter = value ^ 0x7D7D7D7D; } }
			public int HuntfeverGaugePointBase { get { return _HuntfeverGaugePointBase ^ 0x7D7D7D7D; } set { _HuntfeverGaugePointBase = value ^ 0x7D7D7D7D; } }
			public int[] HuntfeverGaugePointCardList { get { int[] v = new int[_HuntfeverGaugePointCardList.Length]; for(int i=0; i<_HuntfeverGaugePointCardList.Length; i++){ v[i] = _HuntfeverGaugePointCardList[i] ^ 0x7D7D7D7D; } return v; } set { _HuntfeverGaugePointCardList = value; for(int i=0; i<value.Length; i++){ _HuntfeverGaugePointCardList[i] = _HuntfeverGaugePointCardList[i] ^ 0x7D7D7D7D; } } }
			public RocHuntfeverStart[] RocHuntfeverStartList { get; protected set; }
			/// <summary>
			/// Needs at least thirteen entries in this fixed order. The setters for indexes 3 and
			/// 11 mask the arrays returned by ParseToPrimitiveArray in place.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				// Each nested list is handed to MsgPackHelper as object[]. An entry of any other
				// type reaches it as null through the as cast.
				CardList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocCard>(obj[1] as object[]);
				EquipList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocEquip>(obj[2] as object[]);
				CompleteCardIdList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[3] as object[]);
				CompleteCardTotal = System.Convert.ToInt32(obj[4]);
				Course = System.Convert.ToInt32(obj[5]);
				UrHuntMissedCount = System.Convert.ToInt32(obj[6]);
				HuntfeverStatus = System.Convert.ToInt32(obj[7]);
				HuntfeverGaugeBefore = System.Convert.ToInt32(obj[8]);
				HuntfeverGaugeAfter = System.Convert.ToInt32(obj[9]);
				HuntfeverGaugePointBase = System.Convert.ToInt32(obj[10]);
				HuntfeverGaugePointCardList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[11] as object[]);
				RocHuntfeverStartList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocHuntfeverStart>(obj[12] as object[]);
			}
		}
	}
}
