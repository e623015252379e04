/*
 * Decodes a card swap record from a four-entry MessagePack array, holding before and after card
 * template ids and a rate. All four ints are stored XORed with 0x7D7D7D7D and returned unmasked by
 * their properties.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntMultiticketCardswap : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _BeforeCardTemplateId;
			private int _AfterCardTemplateId;
			private int _Rate;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int BeforeCardTemplateId { get { return _BeforeCardTemplateId ^ 0x7D7D7D7D; } set { _BeforeCardTemplateId = value ^ 0x7D7D7D7D; } }
			public int AfterCardTemplateId { get { return _AfterCardTemplateId ^ 0x7D7D7D7D; } set { _AfterCardTemplateId = value ^ 0x7D7D7D7D; } }
			public int Rate { get { return _Rate ^ 0x7D7D7D7D; } set { _Rate = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// Reads indexes 0 to 3 in order through the setters. A null entry becomes 0, and an
			/// out-of-range number throws.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				BeforeCardTemplateId = System.Convert.ToInt32(obj[1]);
				AfterCardTemplateId = System.Convert.ToInt32(obj[2]);
				Rate = System.Convert.ToInt32(obj[3]);
			}
		}
	}
}
