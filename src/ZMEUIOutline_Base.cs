/*
 * Shows a card number and fills an experience gauge. Init caches labels, sets both values, then
 * hides the object until SetDispCard(true).
 */
using UnityEngine;

public class ZMEUIOutline_Base : MCView
{
	// カード用
	[SerializeField]
	private UISlider	m_UISlider_ExpGauge;	// 経験値ゲージ

	// 初期化
	//----------------------------------------------------
	public void Init(int cardIndex, float fExpRatio)
	{
		InitInternalLabel(false);

		// 初期化所
		OutlineSetCard(cardIndex, fExpRatio);

		// 非表示にする
		SetDispCard(false);
	}

	// カードの表示を行う
	//----------------------------------------------------
	public void SetDispCard(bool bDisp)
	{
		this.gameObject.SetActive(bDisp);
	}

	// カードの表示を行う
	//----------------------------------------------------
	public void OutlineSetCard(int cardIndex, float fExpRatio)
	{
		Labels["Num"].text = cardIndex.ToString();
		// The ratio is passed to the slider as given.
		m_UISlider_ExpGauge.sliderValue = fExpRatio;
	}
}
