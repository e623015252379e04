/*
 * Unpacks a three-element response into a masked ClassCode, a RocCoinBonusEventCoin array from
 * slot 1 and a RocCoinBonusEventItem array from slot 2. Both arrays are built through
 * MsgPackHelper.ParseArrayList.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCoinBonusEvent : IMsgPack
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

		/// <summary>コインボーナスイベント</summary>
		public RocCoinBonusEventCoin[] BonusEventCoin { get; protected set; }
		
		/// <summary>アイテムボーナスイベント</summary>
		public RocCoinBonusEventItem[] BonusEventItem { get; protected set; }
		
		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			// If its slot is not an object[], each as cast yields null instead of throwing.
			BonusEventCoin = MsgPackHelper.ParseArrayList<RocCoinBonusEventCoin>(obj[1] as object[]);
			BonusEventItem = MsgPackHelper.ParseArrayList<RocCoinBonusEventItem>(obj[2] as object[]);
		}
	}
}
