/*
 * Holds four outline displays set in the Inspector and drives them together. Init gives each
 * display the values it uses: card number, card count, experience ratio and reincarnation ratio.
 * SetDispAll shows or hides all four at once.
 */
using UnityEngine;

public class ZMEUIOutlineMng : MonoBehaviour
{
	// Inspectorボタン設定
	// 全カード数表示
	[SerializeField]
	private ZMEUIOutline_All	m_Outline_All;

	// 選択カード表示
	[SerializeField]
	private ZMEUIOutline_Select	m_Outline_Select;
	
	// カードText(数字)通常用
	[SerializeField]
	private ZMEUIOutline_Base	m_Outline_Base;

	// パーセントテキスト
	[SerializeField]
	private ZMEUIOutline_ReDeath m_Outline_ReDeath;
	
	// 表示物取得
	//----------------------------------------------------
	public ZMEUIOutline_All Outline_All{
		get{ return m_Outline_All; }
	}
	public ZMEUIOutline_Select Outline_Select {
		get { return m_Outline_Select; }
	}
	public ZMEUIOutline_Base Outline_Base {
		get { return m_Outline_Base; }
	}
	public ZMEUIOutline_ReDeath Outline_ReDeath {
		get { return m_Outline_ReDeath; }
	}
	
	// 初期化
	public void Init(int cardNum, int cardMax, float fExpRatio, float fPointRatio){
		// Each display hides itself in its own Init, so SetDispAll(true) is needed afterwards to
		// show them.
		m_Outline_All.Init(cardNum, cardMax);
		m_Outline_Select.Init(cardNum, cardMax);
		m_Outline_Base.Init(cardNum, fExpRatio);
		m_Outline_ReDeath.Init(fPointRatio);
		
	}
	
	// 表示有無設定
	//----------------------------------------------------
	public void SetDispAll(bool disp) {
		m_Outline_All.SetDispCard(disp);
		m_Outline_Select.SetDispCard(disp);
		m_Outline_Base.SetDispCard(disp);
		m_Outline_ReDeath.SetDispCard(disp);
	}
}
