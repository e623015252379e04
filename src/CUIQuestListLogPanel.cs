/*
 * Sets a log line's single-line text and names it by counting down from its index, so sorted grids
 * place higher indices first.
 */
using UnityEngine;

public class CUIQuestListLogPanel : MonoBehaviour
{
	public void Init( int idx, string text )
	{
		name = ( CampaignDefine.TEAM_LOGO_COUNT_MAX * 4 - idx ).ToString ("000");
		GetComponent<UILabel>().text = text;
		GetComponent<UILabel>().maxLineCount = 1;
	}
}
