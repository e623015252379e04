/*
 * Keeps one current campaign page in m_Page and swaps pages through Change, which closes the old
 * page before storing the new one. The team info scroll values live here so they outlast the pages
 * that use them.
 */
using UnityEngine;

/// <summary>
/// キャンペーン画面のUIルート。ページ(クエストリスト、チーム情報、クエスト詳細)を切り替え、
/// チーム情報のスクロール位置をページをまたいで覚えておく。
/// </summary>
public class CUIMng : MonoBehaviour
{
	// チーム情報のスクロール位置. 負なら保存なし(先頭から)
	public float TeamInfoScrollPosition			{ get; set; }
	public float TeamInfoScrollDefaultClip		{ get; set; }
	public float TeamInfoScrollDefaultPosition	{ get; set; }

	private CUIBase m_Page;

	void Awake()
	{
		TeamInfoScrollPosition = -1f;
	}

	// クエストリスト. 開いているリストはモードだけ切り替える
	public void OpenQuestList( CUIQuestList.EMode mode )
	{
		// If the current page is already a quest list, it is reused and only its mode changes.
		CUIQuestList list = m_Page as CUIQuestList;
		if( list != null )
		{
			list.SetMode( mode );
			return;
		}
		Change( CUIQuestList.Open( gameObject, mode ) );
	}

	public void OpenTeamInfo( CampaignQuestInfo quest )
	{
		Change( CUITeamInfo.Open( this, quest ) );
	}

	// クエスト詳細(報酬)
	public void OpenQuestInfo( CampaignQuestInfo quest )
	{
		GameObject obj = Instantiate( MCSceneAssets.Load( "Campaign/New/UI/Campaign_Quest_Info" ) ) as GameObject;
		ParentChild.MakeParentChild( gameObject, obj );
		obj.GetComponent<CUIRewardLabels>().Init( quest );
		UtilBtn.AttachBtnMes( obj.transform.FindChild( "Button_Close" ).gameObject, gameObject, "BtnQuestInfoClose" );
		Change( obj.AddComponent<CUIBase>() );
	}

	/// <summary>
	/// Works when no page is open yet. The new page is stored even if it is null.
	/// </summary>
	private void Change( CUIBase page )
	{
		if( m_Page != null )
		{
			m_Page.Close();
		}
		m_Page = page;
	}

	/// <summary>
	/// Wired by name through AttachBtnMes to the close button of the quest info page.
	/// </summary>
	private void BtnQuestInfoClose()
	{
		GameMng.Inst.ThisScene<SceneCampaign>().SetQuestList();
	}
}
