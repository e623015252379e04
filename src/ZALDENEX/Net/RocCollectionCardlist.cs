/*
 * Unpacks a four-element response into a masked ClassCode, a RocCollectionCard array, a masked
 * Int32 BonusIssued flag and a RocPresentInfo array. Only the two scalar values go through the
 * XOR_BIT32 mask. The arrays come straight from MsgPackHelper.ParseArrayList.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	/// <summary>図鑑報酬配布の可否</summary>
	public class RocCollectionCardlist : IMsgPack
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
		private Int32 _BonusIssued;

		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}

		/// <summary>カードリスト</summary>
		public RocCollectionCard[] CardList { get; protected set; }
		
		/// <summary>報酬プレゼントの配布可否</summary>
		public Int32 BonusIssued
		{
			get
			{	return _BonusIssued ^ (int)XOR_BIT32; }
			set
			{	_BonusIssued = value ^ (int)XOR_BIT32; }
		}

		/// <summary>プレゼント内容</summary>
		public RocPresentInfo[] PresentInfoList { get; protected set; }
		
		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			// Scalars and arrays alternate in the slots: 0 and 2 are numbers, 1 and 3 are nested
			// arrays. Reordering them would send an object[] into Convert.ToInt32, which throws
			// InvalidCastException.
			ClassCode = Convert.ToInt32(obj[0]);
			CardList = MsgPackHelper.ParseArrayList<RocCollectionCard>(obj[1] as object[]);
			BonusIssued = Convert.ToInt32(obj[2]);
			PresentInfoList = MsgPackHelper.ParseArrayList<RocPresentInfo>(obj[3] as object[]);
		}
	}
}
