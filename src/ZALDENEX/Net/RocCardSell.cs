/*
 * Unpacks a three-element response into a masked ClassCode and two masked money amounts, NewMoney
 * from slot 1 and OldMoney from slot 2. Each setter stores the value XOR XOR_BIT32, and each
 * getter undoes that XOR.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCardSell : IMsgPack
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
		private Int32 _NewMoney;
		private Int32 _OldMoney;
		
		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{ 
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}

		/// <summary>現在の所持金</summary>
		public Int32 NewMoney
		{ 
			get
			{	return _NewMoney ^ (int)XOR_BIT32; }
			set
			{	_NewMoney = value ^ (int)XOR_BIT32; }
		}

		/// <summary>前回の所持金</summary>
		public Int32 OldMoney
		{ 
			get
			{	return _OldMoney ^ (int)XOR_BIT32; }
			set
			{	_OldMoney = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// Reads slots 0 to 2 in order. A missing slot throws IndexOutOfRangeException after the
		/// earlier properties are already set. A value outside the Int32 range makes
		/// Convert.ToInt32 throw OverflowException.
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			NewMoney = Convert.ToInt32(obj[1]);
			OldMoney = Convert.ToInt32(obj[2]);
		}
	}
}
