/*
 * Formats quest progress from the count and the target, clamping the count to the target. For
 * example, 12 of 10 shows "10/10".
 */
using UnityEngine;

/// <summary>
/// キャンペーンクエストの達成状況の文字列 ("達成数/目標数")
/// </summary>
public class CUIQuestProgressText
{
	private CampaignQuestInfo m_QuestInfo;

	public CUIQuestProgressText( CampaignQuestInfo questInfo )
	{
		m_QuestInfo = questInfo;
	}

	/// <summary>
	/// 個人キャンペーンなら自分の達成数、チームならチーム合計。目標数がマスターに無ければ達成数だけ。
	/// </summary>
	public string GetProgress( bool isSingle )
	{
		int count = m_QuestInfo.GetCount( !isSingle );
		int norma = m_QuestInfo.Norma;
		if( norma <= 0 )
		{
			return count.ToString();
		}
		return Mathf.Min( count, norma ) + "/" + norma;
	}
}
