/*
 * Unpacks a six-element response into a masked ClassCode and five arrays: cards, two RocValueInfo
 * lists, equipment and RocPlayerHp entries. Only ClassCode is XOR-masked in this class. The array
 * properties keep whatever MsgPackHelper.ParseArrayList returns for each slot.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCardScrap : IMsgPack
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

		/// <summary>あなたが所有するカードリスト</summary>
		public RocCard[] CardList { get; protected set; }
		
		public RocValueInfo[] ItemList { get; protected set; }
		
		public RocEquip[] EquipList { get; protected set; }
		
		public RocValueInfo[] ValueList { get; protected set; }
		
		public RocPlayerHp[] HpList { get; protected set; }
		
		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			CardList = MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
			// Slots 2 and 4 are both RocValueInfo, so only their index decides which list lands in
			// ItemList and which in ValueList.
			ItemList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[2] as object[]);
			EquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[3] as object[]);
			ValueList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[4] as object[]);
			HpList = MsgPackHelper.ParseArrayList<RocPlayerHp>(obj[5] as object[]);
		}
	}
}
