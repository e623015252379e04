/*
 * Shows a grenade count as a two-digit label. Init runs once, setting the count to zero. The
 * increment and decrement methods change the count and refresh the label.
 */
using UnityEngine;

//======================================================================
// グレネード数のカウント
//======================================================================
public class UIMetroExCounter : MCView 
{
	private bool	m_Init = false;			// 初期化済フラグ
	private int		m_Count = 0;			// グレネード数

	#region PublicMethod
	public void Init()
	{
		if (m_Init) {
			return;
		}
		
		InitInternalLabel(false);
		
		m_Count = 0;
		
		m_Init = true;
	}
	
	// 表示非表示の設定
	public void SetDisplay(bool bDisp)
	{
		gameObject.SetActive(bDisp);
	}

	// 残り発射数の設定
	public void SetIncrementCount(int count)
	{
		m_Count += count;
		// The "00" format pads to at least two digits; for example, 5 shows as "05".
		Labels["GrenadeCountL"].text = m_Count.ToString("00");
	}
	
	// 残り発射数の設定
	public void SetDecrementCount()
	{
		// There is no lower bound here, so repeated calls can take the count below zero.
		m_Count--;
		Labels["GrenadeCountL"].text = m_Count.ToString("00");
	}

	public bool IsEnd()
	{
		// Zero or a negative count both count as empty.
		return (m_Count <= 0);
	}
	#endregion

	#region UnityMonoBehaviour methods
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	#endregion
}
