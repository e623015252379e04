/*
 * Keeps a small snapshot of quest progress for saving. Update copies the running hunt quest id and
 * the two cleared flags from QuestInfoMng. Pack and Unpack turn them into, and back from, a
 * three-element array in the fixed order id, hunt flag, mission flag. A missing manager or a short
 * array leaves the current values unchanged.
 */
using System;
using UnityEngine;

namespace ZALDENEX
{
	/// <summary>
	/// クエスト進行状態のローカルセーブ。Update で現在の進行状態を取り込み、LocalData.WriteToQuestData で保存する。
	/// </summary>
	public class QuestData : IMsgPackSerializable
	{
		public QuestData()
		{
			ExecHuntQuestID = 0;
			IsClearHunt = false;
			IsClearMission = false;
		}

		/// <summary>ファイルを読んだ(読み込みを試みた)か。false の間は保存しない。</summary>
		public bool FileReaded { get; set; }

		/// <summary>実行中のハントクエストのID(なければ0)</summary>
		public int ExecHuntQuestID { get; private set; }

		/// <summary>クリア済み(報酬未受取)のハントクエストがあるか</summary>
		public bool IsClearHunt { get; private set; }

		/// <summary>クリア済み(報酬未受取)のミッションクエストがあるか</summary>
		public bool IsClearMission { get; private set; }

		/// <summary>
		/// 現在のクエスト進行状態を取り込む。クエスト情報がまだ無いときは前の値を残す。
		/// </summary>
		public void Update()
		{
			QuestInfoMng mng = QuestInfoMng.Inst;
			if( mng == null )
			{
				return;
			}

			QuestInfo exec = mng.GetExecQuestByType( QuestDefine.EType.eHunt );
			ExecHuntQuestID = exec != null ? exec.ID : 0;
			IsClearHunt = mng.IsExistClearHuntQuest();
			IsClearMission = mng.IsExistClearMissionQuest();
		}

		public void Dump()
		{
			Debug.Log( "QuestData : ExecHuntQuestID=" + ExecHuntQuestID + ", IsClearHunt=" + IsClearHunt + ", IsClearMission=" + IsClearMission );
		}

		public object[] Pack()
		{
			return new object[] { ExecHuntQuestID, IsClearHunt, IsClearMission };
		}

		public void Unpack( object[] list )
		{
			if( list == null || list.Length < 3 )
			{
				return;
			}

			// Convert accepts whatever numeric or boolean type the deserializer produced, for
			// example a small id stored as a byte.
			ExecHuntQuestID = Convert.ToInt32( list[0] );
			IsClearHunt = Convert.ToBoolean( list[1] );
			IsClearMission = Convert.ToBoolean( list[2] );
		}
	}
}
