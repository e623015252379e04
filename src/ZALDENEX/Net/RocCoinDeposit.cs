/*
 * Unpacks a five-element response into a masked ClassCode, two masked UInt64 timestamps and two
 * masked Int32 counts. Each setter stores the value XOR the constant of matching width, and each
 * getter applies the same XOR to restore it.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCoinDeposit : IMsgPack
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
		private UInt64 _IssuedDate;
		private UInt64 _AfterDate;
		private Int32 _RemainingCount;
		private Int32 _ConsumedCount;

		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{ 
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}

		/// <summary>購入日時</summary>
		public UInt64 IssuedDate
		{ 
			// IssuedDate uses the 64-bit constant because its field is UInt64, and AfterDate below
			// does the same.
			get
			{	return _IssuedDate ^ (ulong)XOR_BIT64; }
			set
			{	_IssuedDate = value ^ (ulong)XOR_BIT64; }
		}

		/// <summary>情報取得日時</summary>
		public UInt64 AfterDate
		{ 
			get
			{	return _AfterDate ^ (ulong)XOR_BIT64; }
			set
			{	_AfterDate = value ^ (ulong)XOR_BIT64; }
		}
		
		/// <summary>残り日数</summary>
		public Int32 RemainingCount
		{ 
			get
			{	return _RemainingCount ^ (int)XOR_BIT32; }
			set
			{	_RemainingCount = value ^ (int)XOR_BIT32; }
		}

		/// <summary>受取回数</summary>
		public Int32 ConsumedCount
		{ 
			get
			{	return _ConsumedCount ^ (int)XOR_BIT32; }
			set
			{	_ConsumedCount = value ^ (int)XOR_BIT32; }
		}
		
		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			// Slots 1 and 2 go through Convert.ToUInt64 and the rest through Convert.ToInt32. So a
			// negative timestamp throws OverflowException, while a negative count is accepted.
			ClassCode = Convert.ToInt32(obj[0]);
			IssuedDate = Convert.ToUInt64(obj[1]);
			AfterDate = Convert.ToUInt64(obj[2]);
			RemainingCount = Convert.ToInt32(obj[3]);
			ConsumedCount = Convert.ToInt32(obj[4]);
		}
	}
}
