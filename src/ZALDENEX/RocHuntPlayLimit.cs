/*
 * Decodes a play count and its maximum, plus a class code, from a three-entry MessagePack array.
 * Each int stays XORed with 0x7D7D7D7D until a property getter unmasks it.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntPlayLimit : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _PlayCount;
			private int _PlayMax;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int PlayCount { get { return _PlayCount ^ 0x7D7D7D7D; } set { _PlayCount = value ^ 0x7D7D7D7D; } }
			public int PlayMax { get { return _PlayMax ^ 0x7D7D7D7D; } set { _PlayMax = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// Needs at least three entries. Before this runs, each property reads 2105376125, not
			/// 0.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				PlayCount = System.Convert.ToInt32(obj[1]);
				PlayMax = System.Convert.ToInt32(obj[2]);
			}
		}
	}
}
