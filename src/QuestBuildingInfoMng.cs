/*
 * Groups the master's sub quests by the character that offers them, so each one can be found by
 * that key. Load clears the groups, rebuilds them and then sets isLoad.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// ホームの建物に出すクエストの情報。Load はタイトルでの先読み: マスターのサブクエストを依頼者(occur_char)ごとにまとめる。
/// </summary>
public class QuestBuildingInfoMng
{
	private Dictionary<int, List<Tm_quest_list>> m_QuestByChar = new Dictionary<int, List<Tm_quest_list>>();

	/// <summary>読み込み済みか</summary>
	public bool isLoad { get; private set; }

	public void Load()
	{
		m_QuestByChar.Clear();
		foreach( Tm_quest_list quest in ZALDENEXApp.SharedInstance.ParamManager.GetTmSubQuestAllList() ) {
			if( !m_QuestByChar.ContainsKey( quest.occur_char ) ) {
				m_QuestByChar.Add( quest.occur_char, new List<Tm_quest_list>() );
			}
			m_QuestByChar[ quest.occur_char ].Add( quest );
		}
		isLoad = true;
	}
}
