/*
 * Drives the boot download screen, a slider with a chick that walks along it, a percent label and
 * a remaining-file count. Init finds the child objects, hides them and sets up two jump tweens,
 * then DispProgressBar subscribes UpdateProgressBar to the data's DidChangeEvent so each change
 * redraws the bar, moves the chick and sets its walk animation speed. EndProgressBar shows the
 * death and blood objects at the right end, but only if the bar was ever drawn. Tapping the chick
 * plays the jump-in tween; jumpInEnd starts jump-out, and jumpOutEnd clears m_isJumping so another
 * tap can start a new jump.
 */
using UnityEngine;

public class BootProgress : MCView
{
	private UISlider		m_progressBar;
	private ZALDENEX.Net.DownloadingProgessData	m_data;
	
	const float JUMP_HEIGHT = 40.0f;
	private Transform	m_chickWalkObject;
	private Transform	m_chickDeathObject;
	private Transform	m_chickBloodObject;
	private ParticleSystem	m_chickAnimeSystem;
	private float		m_progressBarWidth;
	private Vector3		m_chickStartPosition;
	private bool		m_isChickDisped;
	
	const string LEFT_FILE_TEXT = "残りファイル数　";
	
	/// <summary>
	/// Progress value and time of the previous update, used to measure how fast progress moves; the
	/// percent starts at 0 and the time is set in Init.
	/// </summary>
	private float		m_delayPercent;
	private float		m_delayTime;
	private float		m_animeSpeedBase;
	
	private TweenPosition m_jumpInTween;
	private TweenPosition m_jumpOutTween;
	private bool m_isJumping = false;

	public void Init()
	{
		InitInternalLabel(/*p_useBB=*/false);
		InitInternalSprite();
        RemoveSprite("Sprite_Black");
		
		m_progressBar = base.transform.FindChild("Progress Bar").gameObject.GetComponent<UISlider>();
		m_progressBar.sliderValue = 0;
		
		m_chickWalkObject = base.transform.FindChild("Tick_Walk_Anime");
		m_chickDeathObject = base.transform.FindChild("Tick_Death_Anime");
		m_chickBloodObject = base.transform.FindChild("Tick_Death_Blood");
		m_progressBarWidth = base.transform.FindChild("Progress Bar/Background").transform.localScale.x;
		m_chickStartPosition = m_chickWalkObject.localPosition;
		m_chickAnimeSystem = m_chickWalkObject.transform.FindChild("Tick_Walk").GetComponent<ParticleSystem>();
		m_animeSpeedBase = m_chickAnimeSystem.startLifetime;
		
		m_chickWalkObject.gameObject.SetActive(false);
		m_chickDeathObject.gameObject.SetActive(false);
		m_chickBloodObject.gameObject.SetActive(false);
		
		Labels["Text_Download"].text	= Localization.instance.Get("COMMON_DOWNLOADING");
		Labels["Text_WiFi"].text		= Localization.Localize("COMMON_DOWNLOADING_02");
		
		// Expects two TweenPosition components on the chick; the one whose from.x is 0 becomes
		// jump-in. Only the y values are fixed here, while the x values follow the chick in
		// UpdateProgressBar.
		TweenPosition[] tweenPos		= m_chickWalkObject.GetComponents<TweenPosition>();
		if( tweenPos[0].from.x == 0 ) {
			m_jumpInTween  = tweenPos[0];
			m_jumpOutTween = tweenPos[1];
		} else {
			m_jumpInTween  = tweenPos[1];
			m_jumpOutTween = tweenPos[0];
		}
		m_jumpInTween.from.y	= m_chickStartPosition.y;
		m_jumpInTween.to.y		= m_chickStartPosition.y + JUMP_HEIGHT;
		m_jumpOutTween.from.y	= m_chickStartPosition.y + JUMP_HEIGHT;
		m_jumpOutTween.to.y		= m_chickStartPosition.y;
		m_jumpInTween.enabled	= false;
		m_jumpOutTween.enabled	= false;
		
		base.gameObject.SetActive(false);
		
		m_delayTime	= Time.time;
	}
	
	/// <summary>
	/// Shows no error and calls didRetry immediately.
	/// </summary>
	public static void SetDispError(System.Action didRetry) {
        didRetry();
	}
	
	public void DispProgressBar(ZALDENEX.Net.DownloadingProgessData data)
	{
		m_data = data;
		m_data.DidChangeEvent += UpdateProgressBar;
		// Draws at once only when downloading is needed; otherwise the bar waits for the first
		// change event.
		if( m_data.IsNeedDownlaoding ) UpdateProgressBar(m_data);
	}
	
    void Start()
    {
    }

    void Update()
    {
    }
	
	void UpdateProgressBar(ZALDENEX.Net.DownloadingProgessData data)
	{
		// A hidden screen is not shown when progress is already complete, so finished or empty
		// downloads never flash the bar.
		if( ! base.gameObject.activeSelf && data.ProgressValue == 1.0f )
			return;
		
		base.gameObject.SetActive(true);
		m_chickWalkObject.gameObject.SetActive(true);
		
		// ダウンロード量をパーセンテージに変換
        float persent = data.ProgressValue;
		
        // リトライしていたら、前回何％だったかを表示
        if(AppMng.Inst.KeepedRadLeftFileNum < data.LeftFileNum ) {
            // A larger remaining count than the kept one means a new download, so that count is
            // kept and the raw progress is used. Otherwise progress is measured against the kept
            // count, so after a retry the bar continues from the earlier percent instead of
            // restarting.
            AppMng.Inst.KeepedRadLeftFileNum    = data.LeftFileNum;
        } else {
            persent = data.ProgressValueRetryed(AppMng.Inst.KeepedRadLeftFileNum);
        }
        
		m_progressBar.sliderValue = persent;
        persent *= 100.0f;
		
		// パーセンテージ表記
        int integ = (int)persent;
        // Two decimals from the scaled value, e.g. 0.4567 gives 45.67, integ 45 and dec (int)4567
        // % 100 = 67, which prints "45.67".
        int dec = (int)(persent*100) % 100;
        string persentStr = integ.ToString() + "." + dec.ToString("00");
		Labels["Label_Persent"].text = persentStr;
        
		// 残りファイル数
		Labels["Text_Download"].text	= Localization.Localize("COMMON_DOWNLOADING_01", data.LeftFileNum.ToString() );
		
		// チック移動
		Vector3 pos = m_chickWalkObject.localPosition;
		m_chickWalkObject.localPosition = new Vector3( m_chickStartPosition.x + m_progressBarWidth * (persent/100.0f), pos.y, pos.z );
		
		// アニメスピード調整
		float deltaTime = Time.time - m_delayTime;
		float deltaPos	= (data.ProgressValue - m_delayPercent) * 100.0f;
		// deltaPos is in percent points and deltaTime in seconds. For example 0.1 points in 0.5 s
		// gives 0.2 * 4 = 0.8, so the particle lifetime becomes base / 0.8. The clamp to 0.5 to 1
		// keeps the lifetime between base and twice base, so slow progress walks slower.
		float newSpeedRate = (deltaPos/deltaTime) * 4.0f;
		if( newSpeedRate < 0.5f )
			newSpeedRate = 0.5f;
		if( newSpeedRate > 1.0f )
			newSpeedRate = 1.0f;
		
		m_chickAnimeSystem.startLifetime = m_animeSpeedBase / newSpeedRate;
		m_delayTime = Time.time;
		m_delayPercent = data.ProgressValue;
		
		
		// ジャンプ処理
		m_jumpInTween.from.x  = m_chickStartPosition.x + m_progressBarWidth * (persent/100.0f);
		m_jumpInTween.to.x    = m_chickStartPosition.x + m_progressBarWidth * (persent/100.0f);
		m_jumpOutTween.from.x = m_chickStartPosition.x + m_progressBarWidth * (persent/100.0f);
		m_jumpOutTween.to.x   = m_chickStartPosition.x + m_progressBarWidth * (persent/100.0f);
		
		m_isChickDisped = true;
	}
	
	public void EndProgressBar()
	{
		// ダウンロード中に一度表示されていたら，終了処理を行う
		if( m_isChickDisped )
		{
			m_progressBar.sliderValue = 1.0f;
	        Labels["Label_Persent"].text = "100.00";
	        Labels["Text_Download"].text = Localization.Localize("COMMON_DOWNLOADING_01", "0");
			m_chickDeathObject.gameObject.SetActive(true);
			m_chickBloodObject.gameObject.SetActive(true);
			m_chickWalkObject.gameObject.SetActive(false);
			// Places the death object at the bar's right end, at the start height of the walking
			// chick.
			m_chickDeathObject.localPosition = new Vector3( m_chickStartPosition.x + m_progressBarWidth, m_chickStartPosition.y, m_chickStartPosition.z );
			m_chickBloodObject.localPosition = m_chickDeathObject.localPosition;
			
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2001 );
		}
	}
	
	public void tapChick()
	{
		// Ignored while a jump is running; m_isJumping is only cleared in jumpOutEnd.
		if( ! m_isJumping ) {
			m_jumpInTween.enabled = true;
			m_jumpInTween.Reset();
			m_jumpInTween.Play(true);
			m_isJumping = true;
		}
	}
	public void jumpInEnd()
	{
		m_jumpInTween.enabled = false;
		
		m_jumpOutTween.enabled = true;
		m_jumpOutTween.Reset();
		m_jumpOutTween.Play(true);
	}
	public void jumpOutEnd()
	{
		m_jumpOutTween.enabled = false;
		m_isJumping = false;
	}
}
