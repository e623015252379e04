/*
 * Instantiates the title bar prefab through Open, which runs Init to set the label. The text comes
 * from a localization key in tutorial mode, or from the colosseum text table row that matches the
 * current colosseum template id. SetPlayerList later overwrites the label.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// コロシアム画面上部のタイトルバー: the colosseum's title on the league list, the joined
/// league's player list heading on the rival list.
/// </summary>
public class UIColosseumTitleBar : MonoBehaviour
{
	public static UIColosseumTitleBar Open( bool isTutorial )
	{
		GameObject obj = Object.Instantiate( MCSceneAssets.Load( "Colosseum/UIColTitleBar" ) ) as GameObject;
		UIColosseumTitleBar bar = obj.GetComponent<UIColosseumTitleBar>();
		bar.Init( isTutorial );
		return bar;
	}

	private void Init( bool isTutorial )
	{
		m_Title = transform.FindChild( "Label_Title" ).GetComponent<UILabel>();
		if( isTutorial )
		{
			m_Title.text = Localization.Localize( "COLOSSEUM_TUTORIAL_TITLE" );
			return;
		}
		int templateId = GameMng.Inst.ColosseumMng.TemplateID;
		Tm_colosseum_text tm = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_colosseum_text>();
		// A missing table or row leaves the title blank instead of throwing.
		Tm_colosseum_text_list text = ( tm == null ) ? null : System.Array.Find( tm.items, i => i.colosseum_template_id == templateId );
		m_Title.text = ( text != null ) ? text.title : string.Empty;
	}

	/// <summary>ライバルリスト表示に切り替え</summary>
	public void SetPlayerList()
	{
		m_Title.text = Localization.Localize( "COLOSSEUM_RIVAL_LIST_TITLE" );
	}

	private UILabel m_Title;
}
