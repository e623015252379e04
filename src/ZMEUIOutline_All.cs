/*
 * Shows the card position as a text count and toggles its own game object. Init caches labels,
 * writes the text, then hides the object.
 */
using UnityEngine;

public class ZMEUIOutline_All : MCView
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
			// A zero-based index is shown one-based, so index 2 of 10 reads "3/10". With cardMax 0
			// the index is shown unchanged.
			cardIndex++;
			Labels["LabelAllCard"].text = cardIndex.ToString() + "/" + cardMax.ToString();
		}
		else
		{
			Labels["LabelAllCard"].text = cardIndex.ToString() + "/" + cardMax.ToString();
		}

	}
}
