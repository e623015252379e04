/*
 * Decodes a type, a ulong id and an index, after a class code, from a four-entry MessagePack
 * array. The ints are stored XORed with 0x7D7D7D7D and the id with XOR_BIT64.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocIndexInfo : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _Type;
			private ulong _Id;
			private int _Index;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int Type { get { return _Type ^ 0x7D7D7D7D; } set { _Type = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// Set then get returns the same id for any ulong, since XOR with the same mask twice
			/// cancels out.
			/// </summary>
			public ulong Id { get { return _Id ^ ZALDENEX.Net.RocIndexInfo.XOR_BIT64; } set { _Id = value ^ ZALDENEX.Net.RocIndexInfo.XOR_BIT64; } }
			public int Index { get { return _Index ^ 0x7D7D7D7D; } set { _Index = value ^ 0x7D7D7D7D; } }
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				Type = System.Convert.ToInt32(obj[1]);
				Id = System.Convert.ToUInt64(obj[2]);
				Index = System.Convert.ToInt32(obj[3]);
			}
		}
	}
}
