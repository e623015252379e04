/*
 * Decodes a set of quest counters from a nine-entry MessagePack array, covering zombies, gimmicks,
 * three silhouette slots, cards, rarity and attribute. Each counter is stored XORed with
 * 0x7D7D7D7D and its property reverses the mask, so only the property values are meaningful.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntQuest : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			/// <summary>
			/// A raw backing value is never the count itself: a stored 0x7D7D7D7D means a count of
			/// 0, and 0x7D7D7D7C means 1.
			/// </summary>
			private int _ClassCode;
			private int _CountZombie;
			private int _CountGimmick;
			private int _CountSilhouette0;
			private int _CountSilhouette1;
			private int _CountSilhouette2;
			private int _CountCard;
			private int _CountRarity;
			private int _CountAttribute;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int CountZombie { get { return _CountZombie ^ 0x7D7D7D7D; } set { _CountZombie = value ^ 0x7D7D7D7D; } }
			public int CountGimmick { get { return _CountGimmick ^ 0x7D7D7D7D; } set { _CountGimmick = value ^ 0x7D7D7D7D; } }
			public int CountSilhouette0 { get { return _CountSilhouette0 ^ 0x7D7D7D7D; } set { _CountSilhouette0 = value ^ 0x7D7D7D7D; } }
			public int CountSilhouette1 { get { return _CountSilhouette1 ^ 0x7D7D7D7D; } set { _CountSilhouette1 = value ^ 0x7D7D7D7D; } }
			public int CountSilhouette2 { get { return _CountSilhouette2 ^ 0x7D7D7D7D; } set { _CountSilhouette2 = value ^ 0x7D7D7D7D; } }
			public int CountCard { get { return _CountCard ^ 0x7D7D7D7D; } set { _CountCard = value ^ 0x7D7D7D7D; } }
			public int CountRarity { get { return _CountRarity ^ 0x7D7D7D7D; } set { _CountRarity = value ^ 0x7D7D7D7D; } }
			public int CountAttribute { get { return _CountAttribute ^ 0x7D7D7D7D; } set { _CountAttribute = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// Index 0 is the class code, and indexes 1 to 8 follow the property order above. A
			/// shorter array throws once indexing passes its end, and the setters that ran before
			/// that keep their new values.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				CountZombie = System.Convert.ToInt32(obj[1]);
				CountGimmick = System.Convert.ToInt32(obj[2]);
				CountSilhouette0 = System.Convert.ToInt32(obj[3]);
				CountSilhouette1 = System.Convert.ToInt32(obj[4]);
				CountSilhouette2 = System.Convert.ToInt32(obj[5]);
				CountCard = System.Convert.ToInt32(obj[6]);
				CountRarity = System.Convert.ToInt32(obj[7]);
				CountAttribute = System.Convert.ToInt32(obj[8]);
			}
		}
	}
}
