/*
 * Runs the dog-summon button. A press that passes the scene checks disables the button, asks the
 * prison gimmick to create a dog, then polls each frame until the dog and any card pickup are gone
 * before enabling it again. SetDogButtonSprite swaps the button art between the normal and special
 * variants.
 */
using UnityEngine;
using System.Collections;


// 犬ボタン.
public class UIPrisonButton : HuntButtonBase
{
	/// <summary>
	/// True while the button is switched off; onBtnExecDog ignores presses while it is set.
	/// </summary>
	private bool m_IsEnableButton;
	//================================================================================
	//	定数・変数.
	//================================================================================
	/// <summary>ギミック.</summary>
	private UIGimmickPrison m_Gimmick;
	private UIImageButton m_ImageButton;

	public void Init( UIGimmickPrison gimmick )
	{
		InitInternalButton( false );
		InitInternalSprite();
		InitBase();
		// 内部オブジェクトを指定する.
		m_Gimmick								= gimmick;
		// UIImageButton.
		m_ImageButton=this.gameObject.GetComponent<UIImageButton>();
	}

	//================================================================================
	//	操作系.
	//================================================================================
	/// <summary>表示できるかどうかの設定を行う.</summary>
	public void	SetDisplay( bool bDisp )
	{
		gameObject.SetActive( bDisp );
	}
	/// <summary>犬ボタンのスプライトを入れ替える.</summary>
	/// <param name="effectID">効果ID.</param>
	public void	SetDogButtonSprite( int effectID )
	{
		// Ids that match neither variant leave the current sprites in place.
		switch( ( HuntStageDefine.EPrisonEffect )effectID ){
		case HuntStageDefine.EPrisonEffect.eDogNormal:
			m_ImageButton.normalSprite = "Button_shoot_dog";
            m_ImageButton.hoverSprite = "Button_shoot_dog";
            m_ImageButton.pressedSprite = "Button_shoot_on_dog";
            m_ImageButton.disabledSprite = "Button_shoot_dog";
			break;
		case HuntStageDefine.EPrisonEffect.eDogSpecial:
			m_ImageButton.normalSprite = "Button_shoot_dog_z";
            m_ImageButton.hoverSprite = "Button_shoot_dog_z";
            m_ImageButton.pressedSprite = "Button_shoot_on_dog_z";
            m_ImageButton.disabledSprite = "Button_shoot_dog_z";
			break;
		default:
			break;
		}
	}
	/// <summary>ボタン用メンバーを更新する.</summary>
	public void	SetDogButton( bool on )
	{
		SetButtonColor( on );
		Buttons["Button"].enabled				= on;
		m_ImageBtn.enabled      = on;
		// The flag is the inverse of on, so SetDogButton(false) also blocks further presses.
		m_IsEnableButton						= !on;
	}

	//================================================================================
	//	イベント系.
	//================================================================================
	/// <summary>犬ボタン.</summary>
	private void	onBtnExecDog()
	{
		if( m_Scene.IsCardGet == true ){
			return;
		}
		if( m_Scene.IsDamage == true ){
			return;
		}
        if (m_Scene.UIManager.Timer.IsEnd(false) == true)
        {
			return;
		}
		if( m_IsEnableButton == true ){
			return;
		}
		// Disabling the button before CreateDog keeps a second press from creating another dog.
		SetDogButton( false );
		// 生成を行う.
		m_Gimmick.CreateDog();
		StartCoroutine( "CheckIsGame" );
	}
	private IEnumerator	CheckIsGame()
	{
		// Checked every frame; the button comes back only when no dog model is alive and no card
		// pickup is running.
		while( m_Gimmick.IsAliveDogModel || m_Scene.IsCardGet ){
			yield return null;
		}
		SetDogButton( true );
		// Shooting is unlocked only if the player is not taking damage at that moment.
		if( !m_Scene.IsDamage )
		{
			m_Scene.UIManager.BulletMng.Button.SetLockShoot( false );
		}
		yield return 0;
	}
}
