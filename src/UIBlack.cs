/*
 * Fades a dimming overlay through one TweenAlpha component. Init adds that component to this
 * object, and Disp, FadeIn and FadeOut each rewrite its from, to and duration, reset it and play
 * it forward. m_Step is eFade from any of those calls until the tween's finish callback sets it
 * back to eWait, and IsFade reports that state. Init must run first, because every other call uses
 * m_Ta.
 */
using UnityEngine;


public class UIBlack : MonoBehaviour
{
	const float DISPLAY_ALPHA		= 0.5f;				// 表示アルファ値
	const float FADE_OUT_TIME		= 0.5f;				// フェードアウトタイム
	const float FADE_IN_TIME		= 0.5f;				// フェードインタイム

	enum EStep
	{
		eWait,
		eFade,
	}
	TweenAlpha		m_Ta;
	EStep			m_Step;

	/// <summary>
	/// Holds the last FadeIn target, which FadeOut starts from. It stays 0.5 until FadeIn is first
	/// called.
	/// </summary>
	float	m_Alpha = DISPLAY_ALPHA;


	public void Init()
	{
		// 前面に描画するためＺ値はビルボードに設定されている値を使用する
		float zpos = this.transform.localPosition.z;
		this.transform.localPosition = new Vector3(0, 0, zpos);

		m_Ta = gameObject.AddComponent<TweenAlpha>();
		m_Ta.from = 0;
		m_Ta.to = 0;
		m_Ta.duration = FADE_OUT_TIME;
		m_Ta.enabled = false;
		m_Ta.eventReceiver = gameObject;
		// The tween calls this method on this object by its name, so renaming CallbackFinished
		// stops m_Step from returning to eWait.
		m_Ta.callWhenFinished = "CallbackFinished";
		m_Ta.Reset();
	}

	public void Disp(bool disp)
	{
		float target = 0;
		if( disp == true ){
			target = DISPLAY_ALPHA;
		}

		// from equals to, so the 0.1 s tween jumps straight to the target instead of fading; for
		// example, Disp(true) holds the overlay at 0.5.
		m_Ta.from = target;
		m_Ta.to = target;
		m_Ta.duration = 0.1f;
		m_Ta.enabled = true;
		m_Ta.Reset();
		m_Ta.Play(true);

		m_Step = EStep.eFade;

	
	}

	public void FadeOut()
	{
		// 中途で終了しても遷移前の状態で行われるよう処置
		m_Ta.from = m_Alpha;
		m_Ta.to = 0;
		m_Ta.duration = FADE_OUT_TIME;
		m_Ta.enabled = true;
		m_Ta.Reset();
		m_Ta.Play(true);

		m_Step = EStep.eFade;
	}

	public void FadeIn()
	{
		// Fades to full opacity (1), not to DISPLAY_ALPHA.
		FadeIn(1);
	}

	public void FadeIn(float alpha)
	{
		m_Ta.from = 0;
		m_Ta.to = alpha;
		m_Alpha = alpha;
		m_Ta.enabled = true;
		m_Ta.duration = FADE_IN_TIME;
		m_Ta.Reset();
		m_Ta.Play(true);

		m_Step = EStep.eFade;
	}

	public bool IsFade()
	{
		if (m_Step == EStep.eFade) 
		{
			return true;
		}
		return false;
	}

	void Start () 
	{
	
	}                      	

	void Update () 
	{
	
	}

	void CallbackFinished()
	{
		m_Step = EStep.eWait;
	}
}
