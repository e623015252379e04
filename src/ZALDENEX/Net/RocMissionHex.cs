#pragma warning disable 0282
using System;
using ZALDENEX.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// A single map hex with its event data and rooms.
	/// </summary>
	public class RocMissionHex : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMissionHex(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID	</summary>
		/// <summary>
		/// 引当先のクラスID	
		/// </summary>
		/// <value>The type of the class.</value>
		public Int32 ClassCode
		{
			get { return _ClassCode ^ (Int32)0x7D7D7D7D; }
			set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _HexIndex;				///<summary>ヘキサインデックス	</summary>
		/// <summary>
		/// ヘキサインデックス	
		/// </summary>
		/// <value>The index of the hex.</value>
		public Int32 HexIndex
		{
			get { return _HexIndex ^ (Int32)0x7D7D7D7D; }
			set { this._HexIndex = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Event;				///<summary>イベント	</summary>
		/// <summary>
		/// イベント	
		/// </summary>
		/// <value>The event.</value>
		public Int32 Event
		{
			get { return _Event ^ (Int32)0x7D7D7D7D; }
			set { this._Event = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// Masked like the other numbers. A hex that has never been parsed reads back the mask
		/// value.
		/// </summary>
		private Int32 _EventCount;				///<summary>イベント残り回数</summary>
		/// <summary>
		/// イベント残り回数
		/// </summary>
		/// <value>The event count.</value>
		public Int32 EventCount
		{
			get { return _EventCount ^ (Int32)0x7D7D7D7D; }
			set { this._EventCount = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _EventValue;				///<summary>イベント値	</summary>
		/// <summary>
		/// イベント値	
		/// </summary>
		/// <value>The event value.</value>
		public Int32 EventValue
		{
			get { return _EventValue ^ (Int32)0x7D7D7D7D; }
			set { this._EventValue = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// The rooms are RocMissionRoom objects, which mask their own values and arrays.
		/// </summary>
		public RocMissionRoom[] RoomList{ get; protected set; }		///<summary>ルーム情報リスト	</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.HexIndex = Convert.ToInt32(obj[1]);			//HexIndex;			//ヘキサインデックス
			this.Event = Convert.ToInt32(obj[2]);			//Event;			//イベント
			this.EventCount = Convert.ToInt32(obj[3]);			//EventCount;			//イベント残り回数
			this.EventValue = Convert.ToInt32(obj[4]);			//EventValue;			//イベント値
			// If slot 5 is not an object array, the helper receives null.
			this.RoomList = MsgPackHelper.ParseArrayList<RocMissionRoom>(obj[5] as object[]);			//RoomList;			//ルーム情報リスト
		}	
	}
}
#pragma warning restore 0169,0282
