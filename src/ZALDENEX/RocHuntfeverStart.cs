/*
 * Decodes a fever window for a hunt template from a four-entry MessagePack array. It holds two
 * ints masked with 0x7D7D7D7D and two ulong datetimes masked with the 64-bit XOR_BIT64, each
 * unmasked by its property.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntfeverStart : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _HuntTemplateId;
			/// <summary>
			/// The ulong fields use the eight-byte mask so all 64 bits are covered. Masking with a
			/// 32-bit value would leave the high half unchanged.
			/// </summary>
			private ulong _StartDatetime;
			private ulong _EndDatetime;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int HuntTemplateId { get { return _HuntTemplateId ^ 0x7D7D7D7D; } set { _HuntTemplateId = value ^ 0x7D7D7D7D; } }
			public ulong StartDatetime { get { return _StartDatetime ^ ZALDENEX.Net.RocHuntfeverStart.XOR_BIT64; } set { _StartDatetime = value ^ ZALDENEX.Net.RocHuntfeverStart.XOR_BIT64; } }
			public ulong EndDatetime { get { return _EndDatetime ^ ZALDENEX.Net.RocHuntfeverStart.XOR_BIT64; } set { _EndDatetime = value ^ ZALDENEX.Net.RocHuntfeverStart.XOR_BIT64; } }
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				HuntTemplateId = System.Convert.ToInt32(obj[1]);
				StartDatetime = System.Convert.ToUInt64(obj[2]);
				EndDatetime = System.Convert.ToUInt64(obj[3]);
			}
		}
	}
}
