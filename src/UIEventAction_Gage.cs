using UnityEngine;

public class UIEventAction_Gage : MonoBehaviour {
	[SerializeField]
	private UISlider	m_Slider;

	private bool m_isEnd	= false;

	private Timer	m_Timer		= new Timer();
	private Timer	m_Wait		= new Timer( 0.25f );

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer.Update();
		// The slider fills from 0 to 1 as the timer runs.
		m_Slider.sliderValue	= m_Timer.PastRate;

		if( m_Timer.End == false )	return;

		// After the timer ends there is a further 0.25 second pause before isEnd turns true.
		m_isEnd					= m_Wait.Update();
	}

	public bool isEnd { get { return m_isEnd;} }

	/// <summary>
	/// Init the specified time.
	/// </summary>
	/// <param name="time">Time.</param>
	public void Init( float time ) {
		// Converts milliseconds to seconds, so 1500 becomes 1.5.
		float sec = time * 0.001f;
		m_Timer.Set( sec );
		m_Slider.sliderValue = 0.0f;
		// The gauge is hidden, so it does not run its Update until Open is called.
		gameObject.SetActive( false );
	}

	/// <summary>
	/// 公開する
	/// </summary>
	public void Open() {
		gameObject.SetActive( true );
	}

}
