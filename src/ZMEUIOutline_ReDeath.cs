/*
 * Shows a reincarnation ratio as a percentage split across two labels, plus a gauge. Init fills
 * them, then hides the object.
 */
using UnityEngine;

public class ZMEUIOutline_ReDeath : MCView
{
	// カード用
	[SerializeField]
	private UISlider	m_UISlider_ExpGauge;	// 経験値ゲージ

	// 初期化
	public void Init(float fPointRatio) {
		InitInternalLabel(false);
		OutlineSetCard(fPointRatio);
		
		SetDispCard(false);
	}
	
	public void SetDispCard(bool bDisp) {
		this.gameObject.SetActive(bDisp);
	}
	
	public void OutlineSetCard(float fPointRatio) {
		// The ratio is scaled to percent with three decimals. If formatting gives "12.345", the
		// labels read "12." and "345".
		string[] splitAry = PercentFormat.FormatToString(fPointRatio * 100, 3, "0.000").Split('.');
		Labels["LabelReDeathNum"].text = splitAry[0] + ".";
		Labels["LabelReDeathPer"].text = splitAry[1];
		m_UISlider_ExpGauge.sliderValue = fPointRatio;
	}
}
