using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Android の戻るキー. A press runs DidBack like the screen's own return button, unless that
/// button is hidden or disabled, a registered popup is open, input is locked or a fade runs.
/// </summary>
public class AndroidHardButton : MonoBehaviour
{
	public event Action DidBack;

	// 連動する画面上の戻るボタン
	public GameObject Back_LinkObject { get; set; }

	// これらの名前のオブジェクトがある間は無視する
	private List<string> m_CancelNames = new List<string>();

	public void AddCancelName( string objName )
	{
		m_CancelNames.Add( objName );
	}

	private void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			Back();
		}
	}

	private void Back()
	{
		if( DidBack == null || MCUIManager.SharedInstance.LockInput || !GraphicsMng.Inst.Fade.End )
		{
			return;
		}
		foreach( string objName in m_CancelNames )
		{
			if( GameObject.Find( objName ) != null )
			{
				return;
			}
		}
		if( Back_LinkObject != null )
		{
			UIButton button = Back_LinkObject.GetComponent<UIButton>();
			if( !Back_LinkObject.activeInHierarchy || ( button != null && !button.isEnabled ) )
			{
				return;
			}
		}
		DidBack();
	}
}
