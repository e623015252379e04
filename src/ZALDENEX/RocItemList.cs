/*
 * Decodes a two-entry MessagePack array into a masked class code and an array of RocItem records
 * built by MsgPackHelper.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocItemList : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public RocItem[] ItemList { get; protected set; }
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				// Each RocItem in the array keeps its own fields masked.
				ItemList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocItem>(obj[1] as object[]);
			}
		}
	}
}
