/*
 * Unpacks a six-element response into masked Int32 ids and counters, a masked UInt64 end time and
 * one string. CoinBonusImg is the only plain auto-property in this class and is decoded from a raw
 * byte array as UTF-8. Every numeric field goes through XOR_BIT32 or XOR_BIT64 in its accessors.
 */
using System;
using MiniJSON;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	public class RocCoinBonusEventItem : IMsgPack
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
		private Int32 _BonusItemEventTemplateId;
		private UInt64 _EndDatetime;
		private Int32 _NextIndex;
		private Int32 _NextPurchase;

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
		public Int32 BonusItemEventTemplateId
		{
			get
			{
				return _BonusItemEventTemplateId ^ (int)XOR_BIT32;
			}
			set
			{
				_BonusItemEventTemplateId = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// コインボーナスイベント
		/// </summary>
		public UInt64 EndDatetime
		{
			get
			{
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
		public String CoinBonusImg { get; protected set; }

		/// <summary>
		/// コインボーナスイベント / 次のボーナスIndex
		/// </summary>
		public Int32 NextIndex
		{
			get
			{
				return _NextIndex ^ (int)XOR_BIT32;
			}
			set
			{
				_NextIndex = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// コインボーナスイベント / 購買数量
		/// </summary>
		public Int32 NextPurchase
		{
			get
			{
				return _NextPurchase ^ (int)XOR_BIT32;
			}
			set
			{
				_NextPurchase = value ^ (int)XOR_BIT32;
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
			// Slots are assigned in order. If one fails, the properties set before it keep their
			// new values and the later ones keep their earlier state.
			ClassCode = Convert.ToInt32(obj[0]);
			BonusItemEventTemplateId = Convert.ToInt32(obj[1]);
			EndDatetime = Convert.ToUInt64(obj[2]);
			// Slot 3 must arrive as a byte[]. For any other type, the as cast yields null and
			// Encoding.UTF8.GetString throws ArgumentNullException, which leaves NextIndex and
			// NextPurchase unset.
			CoinBonusImg = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);
			NextIndex = Convert.ToInt32(obj[4]);
			NextPurchase = Convert.ToInt32(obj[5]);
		}
	}
}
