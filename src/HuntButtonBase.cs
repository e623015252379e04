/*
 * Base for hunt gimmick buttons. InitBase caches the scene and the first image button, including
 * an inactive one. SetButtonColor tints every sprite of the view white when usable and mid-grey
 * when not.
 */
using UnityEngine;

/// <summary>
/// ハント画面のギミックボタン (グレネード・犬) の基底。押せない時はボタンを暗くする。
/// </summary>
public class HuntButtonBase : MCView
{
	private static readonly Color ENABLE_COLOR = Color.white;
	private static readonly Color DISABLE_COLOR = new Color( 0.5f, 0.5f, 0.5f, 1.0f );

	protected SceneHunt m_Scene = null;
	protected UIImageButton m_ImageBtn = null;

	protected void InitBase()
	{
		m_Scene = SceneHunt.SharedInstance;
		m_ImageBtn = GetComponentInChildren<UIImageButton>( true );
	}

	protected void SetButtonColor( bool on )
	{
		if( Sprites == null ) return;
		foreach( UISprite sprite in Sprites.Values ) {
			sprite.color = on ? ENABLE_COLOR : DISABLE_COLOR;
		}
	}
}
