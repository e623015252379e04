/*
 * A count picker for registering a cocktail: Open instantiates the prefab, attaches this component
 * and shows the name and a "num/max" label. Plus and minus keep the count between min(1, max) and
 * max. Enter turns the count into an AttachmentInfo in Info and raises DidEnter, leaving closing
 * to the caller. Cancel drops the listeners and destroys the window.
 */
using UnityEngine;
using System;

/// <summary>
/// カクテルを何個登録するかを選ぶ窓。1 から max まで。決定で Info(カクテルと個数)ができて DidEnter が呼ばれる。
/// 閉じるのは呼び出し側。
/// </summary>
public class AJUIItemNumWnd : MonoBehaviour
{
	public event Action DidEnter;

	private CocktailInfo m_Cocktail;
	private int m_Max;
	private int m_Num;
	private UILabel m_NumLabel;

	public AttachmentInfo Info { get; private set; }

	public static AJUIItemNumWnd Open( CocktailInfo info, int max )
	{
		GameObject gobj = Instantiate( MCSceneAssets.Load( "Azito/Cocktail/UIItemNum" ) ) as GameObject;
		AJUIItemNumWnd wnd = gobj.AddComponent<AJUIItemNumWnd>();
		wnd.Init( info, max );
		return wnd;
	}

	private void Init( CocktailInfo info, int max )
	{
		m_Cocktail = info;
		m_Max = max;
		// With max 0 the count starts at 0, so Enter does nothing.
		m_Num = Mathf.Min( 1, max );
		transform.FindChild( "Name" ).GetComponent<UILabel>().text = info.Name;
		m_NumLabel = transform.FindChild( "Num" ).GetComponent<UILabel>();
		UpdateNum();
	}

	private void UpdateNum()
	{
		m_NumLabel.text = m_Num.ToString() + "/" + m_Max.ToString();
	}

	void BtnPlus()
	{
		m_Num = Mathf.Min( m_Num + 1, m_Max );
		UpdateNum();
	}

	void BtnMinus()
	{
		// The floor is also min(1, max), so minus stops at 1 unless max is 0.
		m_Num = Mathf.Max( m_Num - 1, Mathf.Min( 1, m_Max ) );
		UpdateNum();
	}

	// 0個は登録できない
	void BtnEnter()
	{
		if( m_Num <= 0 )
		{
			return;
		}
		Info = new AttachmentInfo( m_Cocktail, m_Num );
		if( DidEnter != null )
		{
			DidEnter();
		}
	}

	void BtnCancel()
	{
		DidEnter = null;
		Destroy( gameObject );
	}
}
