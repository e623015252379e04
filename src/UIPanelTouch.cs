/*
 * A full-screen collider that forwards clicks to SceneHunt.BtnPanelTouch while Valid has enabled
 * it; Init starts it disabled.
 */
using UnityEngine;

/// <summary>
/// 画面全体のタッチ受け。有効な間、タップで SceneHunt.BtnPanelTouch を呼ぶ (開始待ち・リザルト)。
/// </summary>
public class UIPanelTouch : MonoBehaviour
{
	private Collider m_Collider;

	public void Init()
	{
		m_Collider = GetComponent<Collider>();
		Valid( false );
	}

	public void Valid( bool valid )
	{
		if( m_Collider != null ) m_Collider.enabled = valid;
	}

	private void OnClick()
	{
		if( SceneHunt.SharedInstance != null ) SceneHunt.SharedInstance.BtnPanelTouch();
	}
}
