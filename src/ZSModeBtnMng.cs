/*
 * Points each mode button's UIButtonMessage at OnModeButton on this object, which finds the
 * pressed button's index and raises DidSelect. SetBtnEnable combined with the tutorial index
 * decides which buttons are enabled. Dragging is off after Init until EnableDrag.
 */
using System;
using UnityEngine;

/// <summary>
/// デッドマン画面のモードボタン(ZombieMergeDefine.EMode の順)。ドラッグで横に流せるパネルに並ぶ。
/// ボタンの UIButtonMessage が OnModeButton を呼び、押されたボタンの番号を DidSelect で知らせる。
/// </summary>
public class ZSModeBtnMng : MonoBehaviour
{
	[SerializeField] private UIButton[]			m_Buttons;
	[SerializeField] private UIDraggablePanel	m_DragPanel;

	public event Action<int> DidSelect;

	private int m_TutorialBtn = -1;	// チュートリアルで押せるボタン(-1 は全部)

	public void Init()
	{
		// 指定が無ければ子のボタンを並び順で使う
		if( m_Buttons == null || m_Buttons.Length == 0 )
		{
			m_Buttons = GetComponentsInChildren<UIButton>( true );
		}
		for( int i = 0; i < m_Buttons.Length; ++i )
		{
			UIButtonMessage msg = m_Buttons[i].GetComponent<UIButtonMessage>();
			if( msg == null )
			{
				msg = m_Buttons[i].gameObject.AddComponent<UIButtonMessage>();
			}
			msg.target = gameObject;
			msg.functionName = "OnModeButton";
		}
		// ボタンの出現演出が終わるまでドラッグさせない
		m_DragPanel.enabled = false;
	}

	public void EnableDrag()
	{
		m_DragPanel.enabled = true;
	}

	// チュートリアル中はパネルを動かさない
	public void LockTutorialDragPanel()
	{
		m_DragPanel.enabled = false;
	}

	public void SetBtnEnable( bool isEnable )
	{
		for( int i = 0; i < m_Buttons.Length; ++i )
		{
			// A button is enabled only when isEnable is true and either no tutorial button is set
			// or it is that button. With m_TutorialBtn 2, only button 2 turns on.
			m_Buttons[i].isEnabled = isEnable && ( m_TutorialBtn < 0 || m_TutorialBtn == i );
		}
	}

	// チュートリアルで押させるボタンだけを有効にする
	public void SetTutorialBtn( int idx )
	{
		m_TutorialBtn = idx;
		SetBtnEnable( true );
	}

	private void OnModeButton( GameObject button )
	{
		for( int i = 0; i < m_Buttons.Length; ++i )
		{
			// A disabled button raises nothing, and nothing happens when no listener is attached.
			if( m_Buttons[i].gameObject == button && m_Buttons[i].isEnabled && DidSelect != null )
			{
				DidSelect( i );
				return;
			}
		}
	}
}
