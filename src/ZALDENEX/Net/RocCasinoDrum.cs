/*
 * Unpacks a six-element response into six masked Int32 values: ClassCode, EffectId, Type, Value0,
 * Value1 and Value2. Each property XORs with XOR_BIT32 on both set and get, so the backing fields
 * never hold the plain numbers.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCasinoDrum : IMsgPack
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
		private Int32 _EffectId;
		private Int32 _Type;
		private Int32 _Value0;
		private Int32 _Value1;
		private Int32 _Value2;

		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{
			// An instance that has not been parsed returns the mask constant from every getter,
			// not zero, because the backing fields start at zero.
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}

		/// <summary>演出内容Id</summary>
		public Int32 EffectId
		{
			get
			{	return _EffectId ^ (int)XOR_BIT32; }
			set
			{	_EffectId = value ^ (int)XOR_BIT32; }
		}

		/// <summary>報酬種別ID</summary>
		public Int32 Type
		{
			get
			{	return _Type ^ (int)XOR_BIT32; }
			set
			{	_Type = value ^ (int)XOR_BIT32; }
		}

		/// <summary>指定IDの値Id</summary>
		public Int32 Value0
		{
			get
			{	return _Value0 ^ (int)XOR_BIT32; }
			set
			{	_Value0 = value ^ (int)XOR_BIT32; }
		}

		/// <summary>指定IDの値(equipIndex)</summary>
		public Int32 Value1
		{
			get
			{	return _Value1 ^ (int)XOR_BIT32; }
			set
			{	_Value1 = value ^ (int)XOR_BIT32; }
		}

		/// <summary>指定IDの値2</summary>
		public Int32 Value2
		{
			get
			{	return _Value2 ^ (int)XOR_BIT32; }
			set
			{	_Value2 = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			// Slots 0 through 5 map one to one onto the properties in declaration order. Every
			// slot goes through Convert.ToInt32, so a null slot becomes 0 and is then masked like
			// any other value.
			ClassCode = Convert.ToInt32(obj[0]);
			EffectId = Convert.ToInt32(obj[1]);
			Type = Convert.ToInt32(obj[2]);
			Value0 = Convert.ToInt32(obj[3]);
			Value1 = Convert.ToInt32(obj[4]);
			Value2 = Convert.ToInt32(obj[5]);
		}
	}
}
