/*
 * Unpacks a five-element response into a masked ClassCode and four arrays: card lists from slots 1
 * and 3 and RocEquip lists from slots 2 and 4. Only ClassCode goes through the XOR_BIT32 mask. The
 * array properties simply hold what MsgPackHelper.ParseArrayList returns.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCardEquip : IMsgPack
	{
		/// <summary>8bit演算初期値</summary>
		protected const byte XOR_BIT8 = 125;
		
		/// <summary>16bit演算初期値</summary>
		protected const ushort XOR_BIT16 = 32125;
		
		/// <summary>32bit演算初期値</summary>
		protected const uint XOR_BIT32 = 2105376125;

		/// <summary>64bit演算初期値</summary>
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private Int32 _ClassCode;

		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{ 
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}

		public RocCard[] CardList { get; protected set; }
		
		public RocEquip[] EquipList { get; protected set; }
		
		public RocCard[] AnotherCardList { get; protected set; }
		
		public RocEquip[] AnotherEquipList { get; protected set; }
		
		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			// Slots 1 and 3 have the same element type, and so do 2 and 4. Swapping either pair of
			// indices would still parse, but it would fill the wrong properties.
			ClassCode = Convert.ToInt32(obj[0]);
			CardList = MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
			EquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[2] as object[]);
			AnotherCardList = MsgPackHelper.ParseArrayList<RocCard>(obj[3] as object[]);
			AnotherEquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[4] as object[]);
		}
	}
}
