/*
 * Throw button and count label for one side of the screen. Init builds the base parts, chooses its
 * button and label by the side suffix, and starts with a count of zero and the button off. Update
 * turns the button on only while the camera is near level, grenades remain and no damage flag is
 * set. Pressing the button decrements the count and has UIGimmickMetroEx throw. A coroutine then
 * waits until the grenade is gone and no card is being taken, and re-enables the button and the
 * shot button.
 */
using UnityEngine;
using System.Collections;

//======================================================================
// ゲージの色が変わるボタン
//		ゲージの表示
//		グレネード数のカウント
//======================================================================
public class UIMetroExButton : HuntButtonBase 
{
	private readonly Color NOT_PRESS_COLOR = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	
	// 方向名
	private string	m_DirName = string.Empty;
	private Color	m_TextColor = new Color();

	private bool	m_Init = false;			// 初期化済フラグ
	private bool	m_IsDamage = false;
	private bool	m_IsDisableButton;
	private int		m_Count = 0;			// グレネード数

	private Camera				m_MainCamera;	// メインカメラ
	private UIGimmickMetroEx	m_Gimmick;		// 地下鉄クラス

	#region PublicMethod
	public void Init(UIGimmickMetroEx gimmick, Camera mainCamera, string dirName)
	{
		if (m_Init) {
			return;
		}
		
		InitBase();
		InitInternalButton(false);
		InitInternalSprite();
		InitInternalLabel(false);
		
		m_Gimmick = gimmick;
		m_MainCamera = mainCamera;
		m_DirName = dirName;		// 左右を入れる

		// Keeps the label's original colour so it can be restored after being greyed out.
		m_TextColor = Labels["Label" + m_DirName].color;

		// 初期化設定
		SetIncrementCount(0);
		SetGrenadeButton(false);
		
		m_Init = true;
	}
	
	// 表示非表示の設定
	public void SetDisplay(bool bDisp)
	{
		gameObject.SetActive(bDisp);
	}

	// グレネードボタンを有効・無効にする
	public void SetGrenadeButton(bool on, bool isDamage = false)
	{
		// Forced off during a card get, during a pickup effect, or when no grenades remain,
		// whatever the caller asked for.
		if (m_Scene.IsCardGet || m_Gimmick.IsPlayEffect || IsEnd()) {
			on = false;
		}
		SetButtonColor(on);
		Buttons["Button" + m_DirName].enabled = on;
		m_ImageBtn.enabled = on;
		m_IsDisableButton = !on;
		m_IsDamage = isDamage;

		// The label shows its normal colour only when the button is on and grenades remain.
		// Otherwise it is black.
		if (on && m_Count > 0) {
			Labels["Label" + m_DirName].color = m_TextColor;
		} else {
			Labels["Label" + m_DirName].color = NOT_PRESS_COLOR;
		}
	}
	
	// ゲージ管理
	public bool IsEnd()
	{
		return (m_Count <= 0);
	}
	
	// 残り発射数の設定
	public void SetIncrementCount(int count)
	{
		// Adds rather than sets. Init's call with 0 only refreshes the label, and a negative value
		// lowers the count.
		m_Count += count;
		Labels["Label" + m_DirName].text = m_Count.ToString();
	}
	#endregion
	
	#region UnityMonoBehaviour methods
	private void Start()
	{
	}
	
	private void Update()
	{
		if (!m_Init) {
			return;
		}

		// Passing isDamage = true to SetGrenadeButton stops this loop from switching the button
		// back on.
		if (null != m_MainCamera && !IsEnd() && !m_IsDamage) {
			float xValue = m_MainCamera.transform.localEulerAngles.x;
			// localEulerAngles.x runs from 0 to 360, so level ±10 degrees means 0–10 or 350–360.
			// For example, 355 enables the button and 20 disables it.
			if ((xValue <= 10) || (xValue >= 350)) {
				SetGrenadeButton(true);
			} else {
				SetGrenadeButton(false);
			}
		}
	}
	#endregion
	
	#region UI Event Handlers
	private void onBtnThrowGrenade()
	{
		if (m_Scene.IsCardGet) {
			return;
		}
		// ダメージ受けてたら発射しない
		if (m_Scene.IsDamage) {
			return;
		}
		// タイマーが0になったら発射しない
		if (m_Scene.UIManager.Timer.IsEnd(false)) {
			return;
		}
		// 使えないボタンだったら何も発生させない
		if ( m_Gimmick.IsAliveModel || m_IsDisableButton) {
			return;
		}
		// ボタンを押せないように
		SetGrenadeButton(false);
		// グレネード回数を減らす
		m_Count--;
		Labels["Label" + m_DirName].text = m_Count.ToString();
		// グレネード発行
		m_Gimmick.CreateGrenade();
		// The coroutine is started by name.
		StartCoroutine("CheckIsGame");
	}
	#endregion
	#region CoroutineMethod
	private IEnumerator CheckIsGame()
	{
		// Polls once per frame until the grenade object is destroyed and no card get is in
		// progress.
		while(m_Gimmick.IsAliveModel || m_Scene.IsCardGet) {
			yield return null;
		}
		if (!IsEnd()) {
			SetGrenadeButton(true);
		}
		if (!m_Scene.IsDamage) {
			// The bullet shot lock is released only when no damage state is active.
			m_Scene.UIManager.BulletMng.Button.SetLockShoot(false);
		}
		yield return 0;
	}
	#endregion
}
