using UnityEngine;
using System;

public class UIEventAction_00 : MonoBehaviour, IDisposable {

	public Action	DidTapButton;
	public Action	DidEnd;

	// GameObject
    [SerializeField]
    private GameObject     _ActionBtn;
    [SerializeField]
    private GameObject     _TriggerBtn;
	[SerializeField]
	private UIEventAction_Gage	_Gage;

	[SerializeField]
	private ParticleSystem[] _Effect;

    [SerializeField]
    private UIPanel _Panel;


	/// <summary>
	/// This is the fade-out length in seconds after the gauge ends; the panel alpha follows the
	/// remaining rate.
	/// </summary>
	private Timer	m_EndTime	= new Timer( 0.075f );
    private Timer   m_Delay     = new Timer( 0.0f );

    /// <summary>
    /// 0 shows the action button only, 1 is touch then action with sound and particles at the end,
    /// 2 shows the trigger button, and -1 once the end of the fade has been acted on.
    /// </summary>
    private int     m_type      = 0;        // 0:アクションのみ、 1:タッチ:アクション、 2:トリガー

	/// <summary>
	/// 生成
	/// </summary>
	public static UIEventAction_00 Open( int type, int time ) { 
		var obj		= GameObject.Instantiate(MCSceneAssets.Load("Common/UIEventAction00")) as GameObject;
		var script	= obj.GetComponent< UIEventAction_00 >();
		script.Init( type, time );

		return script;
	}

	public void Dispose()
	{
		DidEnd = null;
		Destroy( this.gameObject );
        // Pops the key guide layer that Init pushed; every Open needs exactly one Dispose to keep
        // the stack balanced.
        PSP2KeyInput.PopCurrentLayerGuideObject();
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

        // This is set every frame so the input layer stays 105 while the prompt is alive.
        PSP2KeyInput.SetCurrentLayerID( 105 );

		// ゲージの演出終了で演出開始
		if( _Gage.isEnd == false )	return;

		// 終了時間に達したらエフェクトを再生を開始する
		m_EndTime.Update();
		_Panel.alpha	= m_EndTime.RestRate;
		if( m_EndTime.End == false )	return;

        switch( m_type ) {
            // m_Delay keeps counting toward the longest particle wait; in the default case it is
            // ended at once so nothing waits.
            case 1: SoundMng.Inst.SE.Play( SoundDefine.SE.SND1017 ); foreach( ParticleSystem prt in _Effect ) { prt.Play(true); }  break;
            case -1: break;
            default:
                m_Delay.forceEnd();
                break;
        }

        // Resetting to -1 makes the sound and particle start happen only on the first frame after
        // the fade.
        m_type = -1;

        // Disposal waits until the delay has run out and no non-looping particle is alive.
        if( IsPlayEff() )       return;

		// 演出終了イベントを実行
		if( DidEnd != null ) {
			DidEnd();
		}

		Dispose();
	}


    /// <summary>
    /// time is in milliseconds; the gauge converts it to seconds.
    /// </summary>
    private void Init( int type, int time ) { 
        m_type       = type;

		// ボタンを生成
        PSP2KeyInput.PushCurrentLayerGuideObject();
        SetActiveButton(true);
		_Gage.Init( time );

        // パーティクル
        foreach( ParticleSystem prt in _Effect ) {
            prt.playOnAwake = false;
            prt.Stop( true ); 
            float waitTime  = ParticleWaitTime( prt );

            // 長いのをキャッシュ
            if( m_Delay.Max < waitTime ) { m_Delay.Set( waitTime ); }
        }
    }

    /// <summary>
    /// ボタンの表示を設定する
    /// </summary>
    private void SetActiveButton( bool isActive )
    {
        if( isActive == false ) {
            _ActionBtn.SetActive(false);
            _TriggerBtn.SetActive(false);
            return;
        }

        switch( m_type ) {
            case 0:     // アクションのみ
            case 1:     // タッチ:アクション
                _ActionBtn.SetActive(true);
                _TriggerBtn.SetActive(false);
                break;

            case 2:     // トリガー
                _ActionBtn.SetActive(false);
                _TriggerBtn.SetActive(true);
                break;

        }
    }

    /// <summary>
    /// パーティクルの終了時間を返す
    /// </summary>
    private float ParticleWaitTime( ParticleSystem part ) {
        // For example, a startDelay of 0.5 with a duration of 2 gives 0.5 + 1.75 = 2.25 seconds.
        return  part.startDelay + ( part.duration * 0.875f );
    }       

    private bool IsPlayEff() {

        // ループするパーティクルは除外して数える
        int cnt = 0;
        foreach( ParticleSystem prt in _Effect ) {
            // Looping systems never drop to zero particles, so counting them would stop the prompt
            // from ever closing.
            if( prt.loop == true )      continue;

            cnt += prt.particleCount;
        }
        
        return (( (m_Delay.Update()  == false ) || (cnt > 0) ) ? true : false );
    }

    private void onPush() {
        // 押されたよ
        if( DidTapButton != null ) { DidTapButton(); }

        // 切り替え
        SetActiveButton( false );       
		// The gauge only starts once the button is pressed; until then Update returns early,
		// because the gauge was made inactive in Init.
		_Gage.Open();

        if( m_type == 2 ) { SoundMng.Inst.SE.Play( SoundDefine.SE.SND1021); } 
    }





}
