using UnityEngine;

/// <summary>
/// 同じ GameObject の UISprite に属性アイコンを付ける。ATTR(マスターの attribute)を入れると、
/// 次の Update で属性アイコンのアトラスを読んで貼る。
/// </summary>
public class AttrIconLoadApply : MonoBehaviour
{
	private int		m_Attr;
	private bool	m_IsApplying;

	public int ATTR
	{
		get { return m_Attr; }
		set { m_Attr = value; m_IsApplying = true; }
	}

	private void Update()
	{
		if( !m_IsApplying )
		{
			return;
		}
		m_IsApplying = false;
		UISprite sprite = GetComponent<UISprite>();
		if( sprite != null )
		{
			ZALDENEXApp.SharedInstance.AttributeIconAsset.LoadAtlas( sprite, m_Attr );
		}
	}
}
