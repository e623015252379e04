/*
 * Binds each title button to a handler by name through UIButtonMessage, and every handler funnels
 * into Press, which keeps only the first press. Valid and Invalid switch the inherited
 * IsEnableButton for all buttons at once.
 */
using UnityEngine;

/// <summary>
/// タイトル画面のボタン(スタート・ヘルプ・キャッシュクリア). Buttons are hidden until DispBnt; a
/// press is held in PressBtn until ResetBtn, and no press is taken while the cache-clear
/// confirmation is pending.
/// </summary>
public class TUITitle : MCView
{
	public enum EPressBtn
	{
		eNone,
		eGameStart,
		eHelp,
		eCacheClear,
	}

	// ボタン名と押下時の関数(EPressBtnのeGameStart以降の順)
	private static readonly string[] s_BtnName = { "Button_Start", "Button_Help", "Button_CacheClear" };
	/// <summary>
	/// Same index as s_BtnName, so both arrays must stay the same length and in matching order;
	/// each entry must name a method on this GameObject, since UIButtonMessage calls it by name.
	/// </summary>
	private static readonly string[] s_BtnFunc = { "BtnGameStart", "BtnHelp", "BtnCacheClear" };

	public EPressBtn PressBtn { get; private set; }

	// キャッシュクリアの確認中(またはクリア実行待ち)
	public bool CacheClearPressed { get; set; }

	// ボタン表示
	public void DispBnt()
	{
		foreach( string btnName in s_BtnName )
		{
			transform.FindChild( btnName ).gameObject.SetActive( true );
		}
	}

	public void Valid()
	{
		IsEnableButton = true;
	}

	public void Invalid()
	{
		IsEnableButton = false;
	}

	public void ResetBtn()
	{
		PressBtn = EPressBtn.eNone;
	}

	private void Awake()
	{
		for( int i = 0; i < s_BtnName.Length; i++ )
		{
			GameObject btn = transform.FindChild( s_BtnName[ i ] ).gameObject;
			UIButtonMessage msg = btn.GetComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = s_BtnFunc[ i ];
			btn.SetActive( false );
		}
		PressBtn = EPressBtn.eNone;
	}

	private void Press( EPressBtn btn )
	{
		// A second press before ResetBtn is dropped; for example, Help tapped after Start leaves
		// PressBtn at eGameStart.
		if( CacheClearPressed || PressBtn != EPressBtn.eNone )
		{
			return;
		}
		PressBtn = btn;
	}

	private void BtnGameStart()
	{
		Press( EPressBtn.eGameStart );
	}

	private void BtnHelp()
	{
		Press( EPressBtn.eHelp );
	}

	private void BtnCacheClear()
	{
		Press( EPressBtn.eCacheClear );
	}
}
