/*
 * Decodes a hunt listing from a six-entry MessagePack array: three masked ints plus arrays of
 * hunts, banners and RocHuntHuntlog entries built by MsgPackHelper. Each int is stored XORed with
 * 0x7D7D7D7D and unmasked by its property, and the three arrays are kept as returned.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntList : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _IsConsumedCoin;
			private int _UrHuntMissedCount;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public RocHunt[] HuntList { get; protected set; }
			public int IsConsumedCoin { get { return _IsConsumedCoin ^ 0x7D7D7D7D; } set { _IsConsumedCoin = value ^ 0x7D7D7D7D; } }
			public int UrHuntMissedCount { get { return _UrHuntMissedCount ^ 0x7D7D7D7D; } set { _UrHuntMissedCount = value ^ 0x7D7D7D7D; } }
			public RocHuntBanner[] HuntBannerList { get; protected set; }
			public RocHuntHuntlog[] HuntHuntlogList { get; protected set; }
			/// <summary>
			/// Entries are read by fixed index, so obj must hold at least six items. A nested entry
			/// that is not an object[] reaches MsgPackHelper as null.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				HuntList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocHunt>(obj[1] as object[]);
				IsConsumedCoin = System.Convert.ToInt32(obj[2]);
				UrHuntMissedCount = System.Convert.ToInt32(obj[3]);
				HuntBannerList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocHuntBanner>(obj[4] as object[]);
				HuntHuntlogList = MsgPackHelper.ParseArrayList<ZALDENEX.Net.RocHuntHuntlog>(obj[5] as object[]);
			}
		}
	}
}
