/*
 * Holds one decoded quest record. Parse reads 28 positional values from an unpacked MessagePack
 * array: ints and 64-bit times go through masking setters, and two nested lists are kept as given.
 * Every Int32 and UInt64 property stores its value XOR-masked with XOR_BIT32 or XOR_BIT64, and the
 * getter applies the same mask again, so callers see plain values. SetRocQuestWithoutProgress
 * refreshes part of an existing record from another one, and it leaves the state alone while this
 * record is in the break state.
 */
using System;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0026 [RocQuest]クエスト情報
	/// </summary>
	public class RocQuest : IMsgPack
	{

		protected const byte XOR_BIT8 = 125;
		protected const UInt16 XOR_BIT16 = 32125;
		/// <summary>
		/// Shared by every Int32 accessor below. Each getter must use the same constant as its
		/// setter for the stored bits to round-trip.
		/// </summary>
		protected const UInt32 XOR_BIT32 = 2105376125;
		/// <summary>
		/// Mask for the UInt64 time values. No casts are needed, since both the fields and the mask
		/// are ulong.
		/// </summary>
		protected const UInt64 XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		private int _ClassCode;
		
		/// <summary>
		/// クエストマスターID
		/// </summary>
		private int _QuestTemplateId;

		/// <summary>
		/// 開始した日時UTC
		/// </summary>
		private ulong _StartDate;

		/// <summary>
		/// ステートが変更されてからの最小継続時間
		/// </summary>
		private ulong _LeastTime;

		/// <summary>
		/// ステート
		/// </summary>
		private int _State;

		/// <summary>
		/// クリア条件となっている母艦レベル（RocArchiveが更新されたらnullをクリアする）
		/// </summary>
		private int _LevelLocked;

		/// <summary>
		/// ハントクエスト
		/// </summary>
		public RocHuntQuest[] Hunt { get; protected set; }

		/// <summary>
		/// ミッションクエスト
		/// </summary>
		public RocMission[] Mission { get; protected set; }

		/// <summary>
		/// クリア回数
		/// </summary>
		private int _ClearCount;

		/// <summary>
		/// ARCHIVE更新
		/// </summary>
		private int _ArchiveCount;

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		private int _ClearEventCount0;

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		private int _ClearEventCount1;

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		private int _ClearEventCount2;

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		private int _ClearEventCount3;

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		private int _ClearEventCount4;

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		private int _ClearEventCount5;

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		private int _ClearEventCount6;

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		private int _ClearEventCount7;

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		private int _ClearEnemyCount0;

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		private int _ClearEnemyCount1;

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		private int _ClearEnemyCount2;

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		private int _ClearEnemyCount3;

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		private int _ClearEnemyCount4;

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		private int _ClearEnemyCount5;

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		private int _ClearEnemyCount6;

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		private int _ClearEnemyCount7;

		/// <summary>
		/// 開始日時
		/// </summary>
		private ulong _DatetimeOpen;
		
		/// <summary>
		/// 終了日時
		/// </summary>
		private ulong _DatetimeClose;

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			// Each value goes through its property setter, not the backing field, so it is stored
			// masked. Writing _ClassCode directly would make the getter return the value XORed
			// with the mask.
			ClassCode = Convert.ToInt32(obj[0]);
			QuestTemplateId = Convert.ToInt32(obj[1]);
			// Convert.ToUInt64 throws OverflowException on a negative packed number, and
			// Convert.ToInt32 does the same for values outside the int range.
			StartDate = Convert.ToUInt64(obj[2]);
			LeastTime = Convert.ToUInt64(obj[3]);
			State = Convert.ToInt32(obj[4]);
			LevelLocked = Convert.ToInt32(obj[5]);
			// Both nested lists are stored as the helper returns them, without masking.
			Hunt = MsgPackHelper.ParseArrayList<RocHuntQuest>(obj[6] as object[]);
			Mission = MsgPackHelper.ParseArrayList<RocMission>(obj[7] as object[]);
			ClearCount = Convert.ToInt32(obj[8]);
			ArchiveCount = Convert.ToInt32(obj[9]);
			// Eight event counters occupy obj[10] to obj[17], then eight enemy counters occupy
			// obj[18] to obj[25]. These positions must match the packed layout exactly.
			ClearEventCount0 = Convert.ToInt32(obj[10]);
			ClearEventCount1 = Convert.ToInt32(obj[11]);
			ClearEventCount2 = Convert.ToInt32(obj[12]);
			ClearEventCount3 = Convert.ToInt32(obj[13]);
			ClearEventCount4 = Convert.ToInt32(obj[14]);
			ClearEventCount5 = Convert.ToInt32(obj[15]);
			ClearEventCount6 = Convert.ToInt32(obj[16]);
			ClearEventCount7 = Convert.ToInt32(obj[17]);
			ClearEnemyCount0 = Convert.ToInt32(obj[18]);
			ClearEnemyCount1 = Convert.ToInt32(obj[19]);
			ClearEnemyCount2 = Convert.ToInt32(obj[20]);
			ClearEnemyCount3 = Convert.ToInt32(obj[21]);
			ClearEnemyCount4 = Convert.ToInt32(obj[22]);
			ClearEnemyCount5 = Convert.ToInt32(obj[23]);
			ClearEnemyCount6 = Convert.ToInt32(obj[24]);
			ClearEnemyCount7 = Convert.ToInt32(obj[25]);
			// Needs obj to hold at least 28 elements. A shorter array throws
			// IndexOutOfRangeException here, after the earlier fields have already been
			// overwritten.
			DatetimeOpen = Convert.ToUInt64(obj[26]);
			DatetimeClose = Convert.ToUInt64(obj[27]);

		}

		/// <summary>
		/// 構造体の値を変更する
		/// 中断データ以外を新しい値に変更固定の場合はメモリへ
		/// </summary>
		/// <param name="inputRQ">変更したい値</param>
		public void SetRocQuestWithoutProgress(RocQuest inputRQ)
		{
			// Copies only the class code, template id, the two times, the level lock, the clear
			// count and the archive count. Hunt, Mission, the event and enemy counters and the
			// open and close times keep their current values. A null inputRQ throws
			// NullReferenceException.
			ClassCode = inputRQ.ClassCode;
			QuestTemplateId = inputRQ.QuestTemplateId;
			// Reading inputRQ's getter unmasks the value and this setter masks it again, so the
			// stored bits end up identical to inputRQ's.
			StartDate = inputRQ.StartDate;
			LeastTime = inputRQ.LeastTime;
			LevelLocked = inputRQ.LevelLocked;
			ClearCount = inputRQ.ClearCount;
			ArchiveCount = inputRQ.ArchiveCount;

			// 中断データはサーバー側のデータも保持
			if (State != (int)RocQuestState.STATE_BREAK)
			{
				// The check reads this record's own State, not inputRQ's. A record already at
				// STATE_BREAK stays there even if inputRQ carries another state, while any other
				// state is replaced.
				State = inputRQ.State;
			}
		}


		#region override property accessor

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		public Int32 ClassCode
		{
			// In the default unchecked context the casts only reinterpret the 32 bits, so negative
			// values round-trip. For example, -1 becomes uint.MaxValue, is masked, and the getter
			// reverses both steps.
			set { _ClassCode = (int)((UInt32)value ^ XOR_BIT32); }
			// Before any set the field is 0, so this getter returns (Int32)XOR_BIT32 rather than
			// 0. A freshly constructed instance therefore reads non-zero until Parse fills it.
			get { return (Int32)((UInt32)_ClassCode ^ XOR_BIT32); }
		}
		
		/// <summary>
		/// クエストマスターID
		/// </summary>
		public Int32 QuestTemplateId
		{
			set { _QuestTemplateId = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_QuestTemplateId ^ XOR_BIT32); }
		}

		/// <summary>
		/// 開始した日時UTC
		/// </summary>
		public UInt64 StartDate
		{
			set { _StartDate = value ^ XOR_BIT64; }
			get { return _StartDate ^ XOR_BIT64; }
		}

		/// <summary>
		/// ステートが変更されてからの最小継続時間
		/// </summary>
		public UInt64 LeastTime
		{
			set { _LeastTime = value ^ XOR_BIT64; }
			get { return _LeastTime ^ XOR_BIT64; }
		}

		/// <summary>
		/// ステート
		/// </summary>
		public Int32 State
		{
			// SetRocQuestWithoutProgress compares this getter against RocQuestState.STATE_BREAK,
			// so State must be written through this setter for that comparison to see the real
			// value.
			set { _State = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_State ^ XOR_BIT32); }
		}

		/// <summary>
		/// クリア条件となっている母艦レベル（RocArchiveが更新されたらnullをクリアする）
		/// </summary>
		public Int32 LevelLocked
		{
			set { _LevelLocked = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_LevelLocked ^ XOR_BIT32); }
		}

		/// <summary>
		/// クリア回数
		/// </summary>
		public Int32 ClearCount
		{
			set { _ClearCount = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearCount ^ XOR_BIT32); }
		}

		/// <summary>
		/// ARCHIVE更新
		/// </summary>
		public Int32 ArchiveCount
		{
			set { _ArchiveCount = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ArchiveCount ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		public Int32 ClearEventCount0
		{
			// The event counters are separate fields rather than an array, so each one is parsed
			// and masked on its own. Adding another counter needs a new field, a new property and
			// a new Parse position.
			set { _ClearEventCount0 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEventCount0 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		public Int32 ClearEventCount1
		{
			set { _ClearEventCount1 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEventCount1 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		public Int32 ClearEventCount2
		{
			set { _ClearEventCount2 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEventCount2 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		public Int32 ClearEventCount3
		{
			set { _ClearEventCount3 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEventCount3 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		public Int32 ClearEventCount4
		{
			set { _ClearEventCount4 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEventCount4 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		public Int32 ClearEventCount5
		{
			set { _ClearEventCount5 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEventCount5 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		public Int32 ClearEventCount6
		{
			set { _ClearEventCount6 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEventCount6 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベントフラグを立てた回数
		/// </summary>
		public Int32 ClearEventCount7
		{
			set { _ClearEventCount7 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEventCount7 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		public Int32 ClearEnemyCount0
		{
			// The enemy counters mirror the event counters and are read from obj[18] to obj[25].
			// SetRocQuestWithoutProgress leaves them untouched.
			set { _ClearEnemyCount0 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEnemyCount0 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		public Int32 ClearEnemyCount1
		{
			set { _ClearEnemyCount1 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEnemyCount1 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		public Int32 ClearEnemyCount2
		{
			set { _ClearEnemyCount2 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEnemyCount2 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		public Int32 ClearEnemyCount3
		{
			set { _ClearEnemyCount3 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEnemyCount3 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		public Int32 ClearEnemyCount4
		{
			set { _ClearEnemyCount4 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEnemyCount4 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		public Int32 ClearEnemyCount5
		{
			set { _ClearEnemyCount5 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEnemyCount5 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		public Int32 ClearEnemyCount6
		{
			set { _ClearEnemyCount6 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEnemyCount6 ^ XOR_BIT32); }
		}

		/// <summary>
		/// イベント敵撃破数
		/// </summary>
		public Int32 ClearEnemyCount7
		{
			set { _ClearEnemyCount7 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClearEnemyCount7 ^ XOR_BIT32); }
		}

		/// <summary>
		/// 開始日時
		/// </summary>
		public UInt64 DatetimeOpen
		{
			// The open and close times use the 64-bit mask like StartDate, and
			// SetRocQuestWithoutProgress does not copy them.
			set { _DatetimeOpen = value ^ XOR_BIT64; }
			get { return _DatetimeOpen ^ XOR_BIT64; }
		}

		/// <summary>
		/// 終了日時
		/// </summary>
		public UInt64 DatetimeClose
		{
			set { _DatetimeClose = value ^ XOR_BIT64; }
			get { return _DatetimeClose ^ XOR_BIT64; }
		}

		#endregion

	}
}
