/*
 * Keeps the normal quests as a list identified by template id and merges each server list into it.
 * Every construction stores itself in the static Inst, so Inst refers to the latest instance.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// 通常クエストの一覧(QUEST_GET_LIST の結果)
/// </summary>
public class QuestInfoMng
{
	public static QuestInfoMng Inst { get; private set; }

	private List<QuestInfo> m_List = new List<QuestInfo>();

	public QuestInfoMng()
	{
		Inst = this;
	}

	public QuestInfo GetQuestInfo( int id )
	{
		return m_List.Find( i => i.ID == id );
	}

	/// <summary>指定種類のクエスト(届いた順)</summary>
	public List<QuestInfo> GetQuestListByType( QuestDefine.EType type )
	{
		// FindAll returns a new list, so changing the result leaves m_List alone.
		return m_List.FindAll( i => i.Type == type );
	}

	/// <summary>受注中の指定種類のクエスト(無ければ null)</summary>
	public QuestInfo GetExecQuestByType( QuestDefine.EType type )
	{
		return m_List.Find( i => i.Type == type && i.QuestState == QuestDefine.EState.eExec );
	}

	public bool IsExistClearHuntQuest()
	{
		return IsExistClear( QuestDefine.EType.eHunt );
	}

	public bool IsExistClearMissionQuest()
	{
		return IsExistClear( QuestDefine.EType.eMission );
	}

	/// <summary>
	/// 届いたクエストは同じIDを置き換えて足し、破棄されたクエストは外す。
	/// </summary>
	public void UpdateFrom( RocQuestList roc )
	{
		if( roc.QuestList != null )
		{
			foreach( RocQuest quest in roc.QuestList )
			{
				// An existing entry is updated in place, so QuestInfo references held elsewhere
				// see the new state.
				QuestInfo info = GetQuestInfo( quest.QuestTemplateId );
				if( info != null )
				{
					info.UpdateFrom( quest );
				}
				else
				{
					m_List.Add( new QuestInfo( quest ) );
				}
			}
		}
		if( roc.DisposedList != null )
		{
			// Disposals run after additions, so a quest that appears in both lists of one reply
			// ends up removed.
			foreach( RocQuest quest in roc.DisposedList )
			{
				m_List.RemoveAll( i => i.ID == quest.QuestTemplateId );
			}
		}
	}

	private bool IsExistClear( QuestDefine.EType type )
	{
		return m_List.Exists( i => i.Type == type && i.QuestState == QuestDefine.EState.eClear );
	}
}
