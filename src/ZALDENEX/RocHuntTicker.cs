/*
 * Decodes a ticker message with a priority from a three-entry MessagePack array. The ints are
 * stored XORed with 0x7D7D7D7D while the text is kept plain.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntTicker : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _Priority;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public string Ticker { get; protected set; }
			public int Priority { get { return _Priority ^ 0x7D7D7D7D; } set { _Priority = value ^ 0x7D7D7D7D; } }
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				// The text arrives as bytes and is decoded as UTF-8. An entry that is not a byte[]
				// becomes null and makes GetString throw.
				Ticker = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
				Priority = System.Convert.ToInt32(obj[2]);
			}
		}
	}
}
