using System;
using UnityEngine;

/// <summary>
/// Base of each level's scene object. It registers itself as GameMng.Scene when it wakes, and
/// holds the prefabs and UI root the scene's screens are built from.
/// </summary>
public class SceneBase : MonoBehaviour
{
	[SerializeField] private GameObject	m_InfoBarPrefab;	// 情報バー
	[SerializeField] private GameObject	m_EventStagePrefab;	// イベント表示
	[SerializeField] private GameObject	m_UIBase;			// UIのルート
	[SerializeField] private Camera		m_UICam;			// UIカメラ
	// trueなら画面側がAppMng.ManualFadeInAndLoadingL/Sを呼ぶまでフェードインしない
	[SerializeField] private bool		m_IsManualFadeIn = false;

	public GameObject INFO_BAR		{ get { return m_InfoBarPrefab; } }
	public GameObject EVENT_STAGE	{ get { return m_EventStagePrefab; } }
	public bool IsManualFadeIn		{ get { return m_IsManualFadeIn; } }

	public GameObject UIBase
	{
		get { return m_UIBase; }
		set { m_UIBase = value; }
	}

	// UIカメラ. Without one set, the first camera under the UI root.
	public Camera UICam
	{
		get
		{
			if( m_UICam == null && m_UIBase != null )
			{
				m_UICam = m_UIBase.GetComponentInChildren<Camera>();
			}
			return m_UICam;
		}
	}

	protected virtual void Awake()
	{
		GameMng.Inst.Scene = this;
	}

	/// <summary>
	/// Loads a UI atlas that the next scene uses and keeps it in the item-icon UI cache after this
	/// scene is gone; didEnd runs when the load has ended, loaded or not.
	/// </summary>
	public void SaveAtlasLoader( string fileName, Action didEnd )
	{
		AtlasLoader loader = gameObject.AddComponent<AtlasLoader>();
		loader._isClearOnDestroy = false;
		loader.Load( fileName, ( bool success ) =>
		{
			if( didEnd != null )
			{
				didEnd();
			}
		} );
	}
}
