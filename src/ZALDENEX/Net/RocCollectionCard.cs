/*
 * Unpacks a three-element response into a masked ClassCode, a masked Int32 card template id and a
 * masked UInt64 registration time. Each setter applies the XOR constant of its field's width, and
 * each getter applies it again to restore the value.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCollectionCard : IMsgPack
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
		private Int32 _CardTemplateId;
		private UInt64 _RegisterDate;

		/// <summary>クラスコード</summary>
		public Int32 ClassCode
		{
			get
			{	return _ClassCode ^ (int)XOR_BIT32; }
			set
			{	_ClassCode = value ^ (int)XOR_BIT32; }
		}
		
		/// <summary>カードのID</summary>
		public Int32 CardTemplateId
		{
			get
			{	return _CardTemplateId ^ (int)XOR_BIT32; }
			set
			{	_CardTemplateId = value ^ (int)XOR_BIT32; }
		}
		
		/// <summary>収集日時</summary>
		public UInt64 RegisterDate
		{
			get
			{	return _RegisterDate ^ (ulong)XOR_BIT64; }
			set
			{	_RegisterDate = value ^ (ulong)XOR_BIT64; }
		}

		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>レスポンス</param>
		public void Parse(object[] obj)
		{
			// Slot 2 is read with Convert.ToUInt64, so a negative value throws OverflowException
			// after ClassCode and CardTemplateId are already set.
			ClassCode = Convert.ToInt32(obj[0]);
			CardTemplateId = Convert.ToInt32(obj[1]);
			RegisterDate = Convert.ToUInt64(obj[2]);
		}
	}
}
