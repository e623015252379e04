/*
 * Shows the selected card's position as a count and toggles its own game object. Init caches
 * labels, writes the text, then hides the object.
 */
using UnityEngine;

public class ZMEUIOutline_Select : MCView
{
	// 初期化
	// cardIndex	: カードのIndex
	//----------------------------------------------------
	public void Init(int cardIndex, int cardMax)
	{
		// ラベルのパラメータ初期化
		InitInternalLabel(false);
		
		// 初期化所
		SetCard(cardIndex, cardMax);
		
		// 非表示にする
		SetDispCard(false);
	}
	
	// カードの表示を行う
	//----------------------------------------------------
	public void SetDispCard(bool bDisp)
	{
		this.gameObject.SetActive(bDisp);
	}
	
	// カードのセット
	//----------------------------------------------------
	public void SetCard(int cardIndex, int cardMax)
	{
		if( cardMax != 0 )
		{
			// The index is shown one-based, so index 0 of 5 reads "1/5". With cardMax 0 both sides
			// show cardMax, giving "0/0".
			cardIndex++;
			Labels["LabelSelect"].text = cardIndex.ToString() + "/" + cardMax.ToString();
		}
		else
		{
			Labels["LabelSelect"].text = cardMax.ToString() + "/" + cardMax.ToString();
		}
	}
}
