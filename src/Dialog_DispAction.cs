/*
 * Plays a dialog's open and close animation: a TweenScale on a chosen child grows from a quarter
 * size to full size, or shrinks back, while every child UIPanel fades in or out over the same
 * AnimTime. Init must run before Open, Close or FadeOut. It finds or adds the scale tween, makes
 * this object the tween's event receiver and collects the panels. When the scale tween ends, it
 * calls onEnd_DialogOpenAnim or onEnd_DialogCloseAnim by name, and these raise DidOpen or
 * DidClose.
 */
using System;
using UnityEngine;

public class Dialog_DispAction : MonoBehaviour
{
    public Action DidOpen;
    public Action DidClose;
    public float AnimTime = 0.15f;
    readonly Vector3 MinScale = new Vector3(0.25f, 0.25f, 0.25f);

    UIPanel[] m_Panel;
    [SerializeField]
    TweenScale m_Scale;

    private enum EStep
    {     // 状態.
        eOpen, eClose, eWait,
    }

    public void Init()
    {
        if (m_Scale == null)
            return;

        Init(m_Scale.gameObject);
    }

    public void Init(GameObject scaleTop)
    {
        // Once Init(GameObject) runs, this overwrites any AnimTime set in the inspector with the
        // shared dialog setting.
        AnimTime = AppMng.DialogControl.AnimTime;

        m_Scale = scaleTop.GetComponent<TweenScale>();
        if (m_Scale == null)
            m_Scale = scaleTop.AddComponent<TweenScale>();
        m_Scale.duration = AnimTime;
        m_Scale.Reset();
        m_Scale.enabled = false;
        // The tween uses this object to look up the callWhenFinished method name, so the onEnd_
        // methods must stay on this component.
        m_Scale.eventReceiver = this.gameObject;

        m_Panel = this.GetComponentsInChildren<UIPanel>();

        // All panels are set to alpha 0 with their tweens disabled, so the dialog stays invisible
        // until Open fades it in.
        PlayAlpha(0,0, false);
    }

    public void Open()
    {
        m_Scale.from = MinScale;
        m_Scale.to = new Vector3(1f, 1f, 1f);
        m_Scale.duration = AnimTime;
        m_Scale.enabled = true;
        m_Scale.Reset();
        m_Scale.Play(true);
        // Open, Close and FadeOut share one tween, so each call rewrites the finish callback that
        // decides whether DidOpen or DidClose fires.
        m_Scale.callWhenFinished = "onEnd_DialogOpenAnim";    

        PlayAlpha(0, 1);
    }

    public void Close()
    {
        m_Scale.from = new Vector3(1f, 1f, 1f);
        m_Scale.to = MinScale;
        m_Scale.duration = AnimTime;
        m_Scale.enabled = true;
        m_Scale.Reset();
        m_Scale.Play(true);
        m_Scale.callWhenFinished = "onEnd_DialogCloseAnim";    

        PlayAlpha(1, 0);
    }

    public void FadeOut()
    {
        m_Scale.from = new Vector3(1f, 1f, 1f);
        // From and to are both full size, so nothing visibly scales; the tween only times the
        // close callback while the panels fade out.
        m_Scale.to = new Vector3(1f, 1f, 1f);
        m_Scale.duration = AnimTime;
        m_Scale.enabled = true;
        m_Scale.Reset();
        m_Scale.Play(true);
        m_Scale.callWhenFinished = "onEnd_DialogCloseAnim";    

        PlayAlpha(1, 0);
    }

    void PlayAlpha(float startAlp, float endAlp, bool isPlay = true)
    {
        // 無駄な command log 出ぬように
        if( this == null || gameObject == null )
        {
	        return;
        }

		if (m_Panel == null)
			return;

		foreach (UIPanel pnl in m_Panel)
		{
			if (pnl == null)
				continue;

			// A TweenAlpha is added to a panel on first use and reused on later calls.
			if (pnl.GetComponent<TweenAlpha>() == null)
				pnl.gameObject.AddComponent<TweenAlpha>();

			TweenAlpha alpha = pnl.GetComponent<TweenAlpha>();
			alpha.from = startAlp;
			alpha.to = endAlp;
			alpha.duration = AnimTime;
			alpha.Reset();
			alpha.enabled = isPlay;
			alpha.Play(true);
		}
    }

    void onEnd_DialogOpenAnim()
    {
        if(DidOpen != null)
            DidOpen();
    }
    void onEnd_DialogCloseAnim()
    {
        if(DidClose != null)
            DidClose();
    }
}
