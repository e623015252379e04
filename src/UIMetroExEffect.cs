/*
 * Pickup and flash effects for the grenade UI, laid out for the side set in the config. Init takes
 * the button, effect and button effect from the configured side and the counter from the opposite
 * side, then hides the unused parts. It also sets up a 0.2 s ease-in flash. Play shows the effect,
 * starts the button effect, and starts a coroutine. After 1.5 s the coroutine adds grenades to the
 * button, resumes the timer unless a card is being taken, unlocks scrolling and hides the effect.
 * IsPlay reports true meanwhile.
 */
using UnityEngine;
using System.Collections;

public class UIMetroExEffect : MonoBehaviour 
{
	[SerializeField] TweenAlpha			m_TaFlash;
	[SerializeField] UIAnchor			m_AnchorL;
	[SerializeField] UIAnchor			m_AnchorR;
	[SerializeField] UIMetroExCounter	m_CounterL;
	[SerializeField] UIMetroExCounter	m_CounterR;
	[SerializeField] UIMetroExButton	m_ButtonL;
	[SerializeField] UIMetroExButton	m_ButtonR;
	[SerializeField] GameObject			m_EffectL;
	[SerializeField] GameObject			m_EffectR;
	[SerializeField] UIMetroExButtonEffect	m_ButtonEffectL;
	[SerializeField] UIMetroExButtonEffect	m_ButtonEffectR;
	

	private bool				m_Init = false;
	/// <summary>
	/// True for the whole coroutine. Read through IsPlay, so the button stays off during the
	/// pickup.
	/// </summary>
	private bool				m_Play = false;
	private int					m_AddCount = 0;
	private UIMng				m_UIMng;
	private	UIMetroExCounter	m_Counter;
	private UIMetroExButton		m_Button;
	private GameObject			m_Effect;
	private UIMetroExButtonEffect	m_ButtonEffect;
	private SceneHunt			m_Scene;

	#region PublicProperty
	public UIMetroExCounter Counter {
		get {
			return m_Counter;
		}
	}

	public UIMetroExButton Button {
		get {
			return m_Button;
		}
	}
	#endregion
	#region PublicMethod
	public void Init(UIMng uimng, UIGimmickMetroEx gimmick, Camera mainCamera)
	{
		if (m_Init) {
			return;
		}
		m_UIMng = uimng;
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();

		string dirName = string.Empty;
		// ボタンの位置を設定する
		if (ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eLeft) {
			// The counter comes from the side opposite the button.
			m_Counter = m_CounterR;
			m_Button = m_ButtonL;
			m_Effect = m_EffectL;
			m_ButtonEffect = m_ButtonEffectL;
			dirName = "L";
			// 左側を有効にしようとしたら右を無効にしておく
			m_CounterL.SetDisplay(false);
			m_ButtonR.SetDisplay(false);
			m_EffectR.SetActive(false);
			m_ButtonEffectR.InVisible();
		} else {
			m_Counter = m_CounterL;
			m_Button = m_ButtonR;
			m_Effect = m_EffectR;
			m_ButtonEffect = m_ButtonEffectR;
			dirName = "R";
			// 右側を有効にしようとしたら左を無効にしておく
			m_CounterR.SetDisplay(false);
			m_ButtonL.SetDisplay(false);
			m_EffectL.SetActive(false);
			m_ButtonEffectL.InVisible();
		}
		
		// Both anchors receive the UI camera, including the hidden side's.
		m_AnchorL.uiCamera = m_UIMng.UICamera;
		m_AnchorR.uiCamera = m_UIMng.UICamera;
		m_Counter.Init();
		m_Counter.SetDisplay(false);
		m_Button.Init(gimmick, mainCamera, dirName);
		m_Effect.SetActive(false);
		m_ButtonEffect.Init();
		
		// The flash fades from opaque to transparent in 0.2 s and stays disabled until
		// FlashEffect.
		m_TaFlash.method = UITweener.Method.EaseIn;
		m_TaFlash.from = 1.0f;
		m_TaFlash.to = 0.0f;
		m_TaFlash.duration = 0.2f;
		m_TaFlash.enabled = false;
		m_Init = true;
	}
	
	public void Play(int addCount)
	{
		m_AddCount = addCount;
		m_Effect.SetActive(true);
		m_ButtonEffect.PlayEffect();
		StartCoroutine("ExecGetEffect");
	}
	
	public bool IsPlay()
	{
		return m_Play;
	}

	public void FlashEffect()
	{
		m_TaFlash.enabled = true;
		// Reset rewinds the tween so each flash starts from full alpha.
		m_TaFlash.Reset();
		m_TaFlash.Play (true);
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
		#region CoroutineMethod
	private IEnumerator ExecGetEffect()
	{
		m_Play = true;
		yield return new WaitForSeconds (1.5f);
		// The pickup amount goes to the button's count, which is what IsEnableButton and the throw
		// checks read.
		Button.SetIncrementCount(m_AddCount);
		if (!m_Scene.IsCardGet) {
			// During a card get the timer stays stopped, but the scroll lock is released
			// regardless.
			m_UIMng.Timer.Resume();
		}
		m_UIMng.Locked = false;
		m_Play = false;
		m_Effect.SetActive(false);

		yield return 0;
	}
	#endregion
}
