#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Room state with per-enemy damage and MP arrays, stored masked element by element.
	/// </summary>
	public class RocMissionRoom : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMissionRoom(){}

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
		private Int32 _RoomIndex;				///<summary>ルームインデックス	</summary>
		/// <summary>
		/// ルームインデックス	
		/// </summary>
		/// <value>The index of the room.</value>
		public Int32 RoomIndex
		{
			get { return _RoomIndex ^ (Int32)0x7D7D7D7D; }
			set { this._RoomIndex = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Count;				///<summary>エンカウント回数	</summary>
		/// <summary>
		/// エンカウント回数	
		/// </summary>
		/// <value>The count.</value>
		public Int32 Count
		{
			get { return _Count ^ (Int32)0x7D7D7D7D; }
			set { this._Count = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _State;				///<summary>状態		</summary>
		/// <summary>
		/// 状態		
		/// </summary>
		/// <value>The state.</value>
		public Int32 State
		{
			get { return _State ^ (Int32)0x7D7D7D7D; }
			set { this._State = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32[] _DamageList;				///<summary>0.敵０		</summary>
		/// <summary>
		/// 0.敵０		
		/// </summary>
		/// <value>The damage list.</value>
		public Int32[] DamageList
		{
			// Each read builds a new unmasked copy, so changing the returned array does not change
			// the stored values.
			get
			{
				// Reading before the setter has run dereferences a null field and throws.
				Int32[] result = new Int32[_DamageList.Length];
				for (var i = 0; i < _DamageList.Length; i++)
					result[i] = _DamageList[i] ^ (Int32)0x7D7D7D7D;
				return result;
			}
			// The setter keeps the given array and masks it in place. The caller's array then
			// holds masked numbers.
			set
			{
				this._DamageList = value;
				// A null value throws here. An empty array stores an empty list.
				for (var i = 0; i < value.Length; i++)
					this._DamageList[i] = this._DamageList[i] ^ (Int32)0x7D7D7D7D;
			}
		}
		private Int32[] _MpList;				///<summary>0.敵		</summary>
		/// <summary>
		/// 0.敵		
		/// </summary>
		/// <value>The mp list.</value>
		public Int32[] MpList
		{
			// Like DamageList, every read allocates a fresh unmasked copy.
			get
			{
				Int32[] result = new Int32[_MpList.Length];
				for (var i = 0; i < _MpList.Length; i++)
					result[i] = _MpList[i] ^ (Int32)0x7D7D7D7D;
				return result;
			}
			// The array passed in is masked in place and kept, not copied.
			set
			{
				this._MpList = value;
				for (var i = 0; i < value.Length; i++)
					this._MpList[i] = this._MpList[i] ^ (Int32)0x7D7D7D7D;
			}
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.RoomIndex = Convert.ToInt32(obj[1]);			//RoomIndex;			//ルームインデックス
			this.Count = Convert.ToInt32(obj[2]);			//Count;			//エンカウント回数
			this.State = Convert.ToInt32(obj[3]);			//State;			//状態
			// The helper's result goes straight into the setter, which masks that array in place.
			this.DamageList = MsgPackHelper.ParseToPrimitiveArray<Int32>(obj[4] as object[]);			//DamageList;			//0.敵０
			this.MpList = MsgPackHelper.ParseToPrimitiveArray<Int32>(obj[5] as object[]);			//MpList;			//0.敵
		}	
	}
}
#pragma warning restore 0169,0282
