/*
 * Unpacks a four-element response into three masked Int32 values and one masked UInt64 end time.
 * The Int32 fields use XOR_BIT32 and EndDatetime uses XOR_BIT64. The mask is applied on set and
 * reversed on get, so each value round-trips unchanged.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCoinBonusEventCoin : IMsgPack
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
		private Int32 _BonusCoinEventTemplateId;
		private UInt64 _EndDatetime;
		private Int32 _RemainingNum;

		/// <summary>
		/// クラスコード
		/// </summary>
		public Int32 ClassCode
		{
			get
			{
				return _ClassCode ^ (int)XOR_BIT32;
			}
			set
			{
				_ClassCode = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// コインボーナスイベント
		/// </summary>
		public Int32 BonusCoinEventTemplateId
		{
			get
			{
				return _BonusCoinEventTemplateId ^ (int)XOR_BIT32;
			}
			set
			{
				_BonusCoinEventTemplateId = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// コインボーナスイベント
		/// </summary>
		public UInt64 EndDatetime
		{
			get
			{
				// The 64-bit constant masks all 64 bits of the stored time. The 32-bit constant
				// widened to ulong would leave the upper half plain.
				return _EndDatetime ^ (ulong)XOR_BIT64;
			}
			set
			{
				_EndDatetime = value ^ (ulong)XOR_BIT64;
			}
		}

		/// <summary>
		/// コインボーナスイベント
		/// </summary>
		public Int32 RemainingNum
		{
			get
			{
				return _RemainingNum ^ (int)XOR_BIT32;
			}
			set
			{
				_RemainingNum = value ^ (int)XOR_BIT32;
			}
		}


		/// <summary>
		/// レスポンス結果に対する処理を行う。
		/// </summary>
		/// <param name='obj'>
		/// レスポンス
		/// </param>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			BonusCoinEventTemplateId = Convert.ToInt32(obj[1]);
			// Slot 2 is read as UInt64, and Convert.ToUInt64 throws OverflowException if the
			// element is negative.
			EndDatetime = Convert.ToUInt64(obj[2]);
			RemainingNum = Convert.ToInt32(obj[3]);
		}
	}
}
