/*
 * Decodes one icon entry from a five-entry MessagePack array: a class code, then template id, new
 * flag, count and a ulong register date. Ints are kept XORed with 0x7D7D7D7D, and the date with
 * 0x7D7D7D7D7D7D7D7D, the same value as XOR_BIT64. The properties undo the mask.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocIcon : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _IconTemplateId;
			private int _IsNew;
			private int _Count;
			private ulong _RegisterDate;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int IconTemplateId { get { return _IconTemplateId ^ 0x7D7D7D7D; } set { _IconTemplateId = value ^ 0x7D7D7D7D; } }
			public int IsNew { get { return _IsNew ^ 0x7D7D7D7D; } set { _IsNew = value ^ 0x7D7D7D7D; } }
			public int Count { get { return _Count ^ 0x7D7D7D7D; } set { _Count = value ^ 0x7D7D7D7D; } }
			public ulong RegisterDate { get { return _RegisterDate ^ 0x7D7D7D7D7D7D7D7D; } set { _RegisterDate = value ^ 0x7D7D7D7D7D7D7D7D; } }
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				IconTemplateId = System.Convert.ToInt32(obj[1]);
				IsNew = System.Convert.ToInt32(obj[2]);
				Count = System.Convert.ToInt32(obj[3]);
				// Convert.ToUInt64 throws on a negative number, so the date entry must be
				// non-negative.
				RegisterDate = System.Convert.ToUInt64(obj[4]);
			}
		}
	}
}
