/*
 * Unpacks a five-element response into a masked ClassCode, item template id and count, plus two
 * masked UInt64 dates. Int32 fields use XOR_BIT32 and the dates use XOR_BIT64, each reversed in
 * the getter.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCoinShop : IMsgPack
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
		private Int32 _ItemTemplateId;
		private Int32 _Count;
		private UInt64 _RegisterDate;
		private UInt64 _UpdateDate;

		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}

		public Int32 ItemTemplateId
		{
			get
			{	return _ItemTemplateId ^ (int)XOR_BIT32; }
			set
			{	_ItemTemplateId = value ^ (int)XOR_BIT32; }
		}

		/// <summary>交換数量</summary>
		public Int32 Count
		{
			get
			{	return _Count ^ (int)XOR_BIT32; }
			set
			{	_Count = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// RegisterDate and UpdateDate share the 64-bit mask, so each backing field holds its value
		/// XOR XOR_BIT64.
		/// </summary>
		public UInt64 RegisterDate
		{
			get
			{	return _RegisterDate ^ (ulong)XOR_BIT64; }
			set
			{	_RegisterDate = value ^ (ulong)XOR_BIT64; }
		}

		public UInt64 UpdateDate
		{
			get
			{	return _UpdateDate ^ (ulong)XOR_BIT64; }
			set
			{	_UpdateDate = value ^ (ulong)XOR_BIT64; }
		}

		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			// Slots 3 and 4 must be non-negative for Convert.ToUInt64. A negative date throws
			// OverflowException after the first three properties are set.
			ClassCode = Convert.ToInt32(obj[0]);
			ItemTemplateId = Convert.ToInt32(obj[1]);
			Count = Convert.ToInt32(obj[2]);
			RegisterDate = Convert.ToUInt64(obj[3]);
			UpdateDate = Convert.ToUInt64(obj[4]);
		}
	}
}
