/*
 * Shows the dog button glow by restarting its alpha and scale tweens. Init stops the tweens and
 * hides the object once, and PlayEffect reactivates the object and plays the tweens from the
 * start.
 */
using UnityEngine;


/// <summary>
/// 犬ボタンエフェクト演出.
/// </summary>
public class UIPrisonButtonEffect : MonoBehaviour
{
	[SerializeField] private TweenAlpha[]	m_Ta			= null;
	[SerializeField] private TweenScale[]	m_Ts			= null;
	private bool							m_Init			= false;

	// スタート初期化.
	public void Init()
	{
		if( m_Init == true ){
			return;
		}
		foreach( TweenAlpha ta in m_Ta ){
			ta.enabled = false;
		}
		foreach( TweenScale ts in m_Ts ){
			ts.enabled = false;
		}
		InVisible();
		m_Init = true;
	}

	//================================================================================
	//	操作系.
	//================================================================================
	/// <summary>犬ボタンエフェクトを再生する.</summary>
	public void	PlayEffect()
	{
		gameObject.SetActive( true );
		// ＴｗｅｎＡｌｐｈａ.
		foreach( TweenAlpha ta in m_Ta ){
			// Reset rewinds each tween so that every play starts from its first frame.
			ta.Reset();
			ta.enabled = true;
		}
		// ＴｗｅｎＳｃａｌｅ.
		foreach( TweenScale ts in m_Ts ){
			ts.Reset();
			ts.enabled = true;
		}
	}
	/// <summary>見えなくする.</summary>
	public void	InVisible()
	{
		gameObject.SetActive( false );
	}


	// スタート.
	void Start () {
	
	}
	
	// Update is called once per frame.
	void Update () {
	
	}
}
