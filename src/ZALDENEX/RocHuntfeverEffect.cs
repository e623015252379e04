/*
 * Decodes a two-entry MessagePack array into a class code and Dummy, both stored XORed with
 * 0x7D7D7D7D and unmasked by their properties.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntfeverEffect : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _Dummy;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int Dummy { get { return _Dummy ^ 0x7D7D7D7D; } set { _Dummy = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// obj needs at least two entries, and a null entry becomes 0.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				Dummy = System.Convert.ToInt32(obj[1]);
			}
		}
	}
}
