/*
 * Counts a UILabel's number from StartValue to EndValue. Play arms a delay timer and a duration
 * timer. After the delay, Update writes the interpolated value each frame. At the end it writes
 * EndValue, fires DidEnd and disables itself. The component's enabled flag serves as the playing
 * state (isAnim). With isLocalize, each write re-runs UILocalize and formats its text with the
 * number.
 */
using UnityEngine;

public class LabelCountAnim : MonoBehaviour
{
	public	System.Action	DidEnd;
	
	public	float			Delay = 0f;
	public	float			Duration = 0.5f;
	public	int				StartValue;
	public	int				EndValue;
	public	string			FormatKey = string.Empty;
	public	bool			isLocalize;
	
	UILabel					m_Label;
	UILocalize				m_Loc;
	Timer					m_Timer = new Timer( false );
	Timer					m_Delay = new Timer( false );

	
	public	bool	isAnim{ get { return enabled; }}
	
	
	//登録されてるラベルをアニメ
	public	void	Play()
	{
		//再生要求
		enabled = true;
		
		//まだスタートがいってなければ一回呼ぶ
		if( m_Label == null ){
			Start();
			if( !isAnim ) return;
		}
		
		//開始値と終了値が同じならもうやんない
		if( StartValue == EndValue ){
			SetText( StartValue );
			enabled = false;
			return;
		}
		
		//遅延とタイマーオーケー
		m_Delay.Set( Delay );
		m_Timer.Set( Duration ); 
		
		//開始値書く
		SetText( StartValue );
	}

	
	public	void	SetSatrtVal()
	{
		Start();
	}
	
//Private
	void Start()
	{
		if( m_Label != null ) return;
		
		//コンポーネント見つからなければ止める
		m_Label = GetComponent<UILabel>();
		if( m_Label == null ){
			enabled = false;
			return;
		}
		
		//開始値書き込んどく。
		SetText( StartValue ); 
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		//UILabelがなかったらきっと止めて良い
		if( m_Label == null ){
			enabled = false;
			return;
		}
		
		//まだ時間かかるんならまた今度
		if( !m_Delay.Update() ) return;
		
		//経過時間の式
		if( m_Timer.Update() ){
			
			//ラストに書いて終わり
			SetText( EndValue );
			
			if( DidEnd != null ){ DidEnd(); }
			
			enabled = false;
			return;
		}
		
		//線形補間
		float l = m_Timer.PastRate;
		// For example, counting 0 to 100 at PastRate 0.255 gives floor(25.5) = 25. Flooring rounds
		// every value down, so a decreasing count shows the lower whole number.
		SetText( Mathf.FloorToInt( StartValue * ( 1f- l ) + EndValue * l ) );
	}
	
	
	//テキストにセットする
	void	SetText( int val )
	{
		if (isLocalize)
		{
			InitLocalize();
			m_Label.text = string.Format(m_Label.text, val.ToString(FormatKey));
		}
		else
		{
			m_Label.text = val.ToString (FormatKey);
		}
	}
	
	void	InitLocalize()
	{
		if (m_Loc == null)
		{
			m_Loc = GetComponent<UILocalize>();
			if (m_Loc == null)
			{
				isLocalize = false;
				return;
			}
			// Disabled so that the localization runs only when SetText calls Localize.
			m_Loc.enabled = false;
		}
		m_Loc.Localize();
	}
}
