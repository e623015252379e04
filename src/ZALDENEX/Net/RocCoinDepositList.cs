/*
 * Unpacks a four-element response into a masked ClassCode, two masked Int32 totals and a
 * RocCoinDeposit array built from slot 3. The totals are read from their own slots and are not
 * computed from the array here, so they need not match any sum over CoinDepositList.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCoinDepositList : IMsgPack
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
		private Int32 _RemainingCountTotal;
		private Int32 _DepositTotalCount;

		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{ 
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}
		
		/// <summary>残日数合計</summary>
		public Int32 RemainingCountTotal
		{ 
			get
			{	return _RemainingCountTotal ^ (int)XOR_BIT32; }
			set
			{	_RemainingCountTotal = value ^ (int)XOR_BIT32; }
		}

		/// <summary>Depositの合計日数</summary>
		public Int32 DepositTotalCount
		{ 
			get
			{	return _DepositTotalCount ^ (int)XOR_BIT32; }
			set
			{	_DepositTotalCount = value ^ (int)XOR_BIT32; }
		}

		/// <summary>Depositリスト</summary>
		public RocCoinDeposit[] CoinDepositList { get; protected set; }
		
		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			// The three scalar slots are set first and the nested array last. A failure while
			// building the array leaves the totals already assigned.
			ClassCode = Convert.ToInt32(obj[0]);
			RemainingCountTotal = Convert.ToInt32(obj[1]);
			DepositTotalCount = Convert.ToInt32(obj[2]);
			CoinDepositList = MsgPackHelper.ParseArrayList<RocCoinDeposit>(obj[3] as object[]);
		}
	}
}
