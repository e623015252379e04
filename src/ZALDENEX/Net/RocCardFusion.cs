/*
 * Unpacks a five-element response into a masked ClassCode, a RocCard array, a masked Int32 index
 * array and two masked counters. The index array is masked entry by entry: the setter XORs each
 * element in place, and the getter builds an unmasked copy on every read.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCardFusion : IMsgPack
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
		private Int32[] _SacrificeCardIndexList;
		private Int32 _NowCard;
		private Int32 _NowGp;

		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{ 
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}

		public RocCard[] BaseCard { get; protected set; }
		
		public Int32[] SacrificeCardIndexList
		{
			get
			{
				// Each read allocates a new array, so changing the returned copy leaves the stored
				// masked values untouched.
				var aryData = new Int32[_SacrificeCardIndexList.Length];
				for(var i = 0; i < _SacrificeCardIndexList.Length; i++)
				{
					aryData[i] = _SacrificeCardIndexList[i] ^ (int)XOR_BIT32;
				}
				return aryData;
			}
			set
			{
				// The setter keeps the array it is given and masks it in place, so afterwards the
				// caller's array holds XOR-ed entries. The value must be non-null, because the
				// loop reads its Length.
				_SacrificeCardIndexList = value;
				for(var i = 0; i < value.Length; i++)
				{
					_SacrificeCardIndexList[i] = _SacrificeCardIndexList[i] ^ (int)XOR_BIT32;
				}
			}
		}
		
		public Int32 NowCard
		{ 
			get
			{	return _NowCard ^ (int)XOR_BIT32; }
			set
			{	_NowCard = value ^ (int)XOR_BIT32; }
		}
		
		/// <summary>所有Gp</summary>
		public Int32 NowGp
		{ 
			get
			{	return _NowGp ^ (int)XOR_BIT32; }
			set
			{	_NowGp = value ^ (int)XOR_BIT32; }
		}
		
		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			BaseCard = MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
			// ParseToPrimitiveArray turns slot 2 into Int32 values. The SacrificeCardIndexList
			// setter then masks that same array in place.
			SacrificeCardIndexList = MsgPackHelper.ParseToPrimitiveArray<Int32>(obj[2] as object[]);
			NowCard = Convert.ToInt32(obj[3]);
			NowGp = Convert.ToInt32(obj[4]);
		}
	}
}
