/*
 * Runs a one-shot transition as a step machine advanced by repeated Update calls. The steps are an
 * init hook, then a per-frame hook until it reports done, a fade-out, the DidEnd callback, a
 * fade-in and a final hook. Every step first waits until the shared screen fade reports End, so
 * the callback runs only after the fade-out has finished. Subclasses supply the three virtual
 * hooks, and m_Fade picks between a plain fade and a white fade with a camera twist.
 */
using System;
using UnityEngine;

public class IMEDirection
{
    protected enum EFadeEff
    {
        eBlackOut = 0,
        eTwist,
    }

    /// <summary>
    /// Set by subclasses; eTwist makes both the fade-out and the fade-in white and adds a matching
    /// camera twist, while eBlackOut leaves the fade colour as it is.
    /// </summary>
    protected EFadeEff          m_Fade = EFadeEff.eBlackOut;
    private MissionUIManager    m_UIMng;
    private const float FADE_TIME = 1.0f;

    public Action   DidEnd;

    protected MissionUIManager UIMng { get { return m_UIMng; } }

    private enum EStep
    {
        eInit = 0,
        eUpdate,
        eSetNext,
        eEndDir,
        eEnd,
    }
    
    private EStep   m_Step;
    
    public IMEDirection(MissionUIManager uiMng)
    {
        m_UIMng = uiMng;
    }
    
    /// <summary>
    /// Returns true while the sequence still needs calls and false once eEnd is reached; while a
    /// fade is still running it returns true without moving to another step.
    /// </summary>
    public bool Update()
    {
        if(!AppMng.Inst.GraphicsMng.Fade.End)
        {
            return true;
        }

        switch (m_Step )
        {
            case EStep.eInit:
                Init();
                ++m_Step;
                break;
            case EStep.eUpdate:
                // A true result from the hook keeps the machine in this step for another call.
                if (InnerUpdate()) break;
                AppMng.Inst.GraphicsMng.Fade.Out(FADE_TIME);
                if (m_Fade == EFadeEff.eTwist)
                {
                    AppMng.Inst.GraphicsMng.Fade.Col = Color.white;
                    AppMng.Inst.GraphicsMng.CameraEffect.Twist(1f, 0f, 240f);
                }
                ++m_Step;
                break;
            case EStep.eSetNext:
                // Reached only on a call after the fade-out has ended, so whatever DidEnd changes
                // happens while the screen is covered.
                if(DidEnd != null)  DidEnd();
                AppMng.Inst.GraphicsMng.Fade.In(FADE_TIME);
                if (m_Fade == EFadeEff.eTwist)
                {
                    AppMng.Inst.GraphicsMng.Fade.Col = Color.white;
                    // The twist runs from 240 back to 0 here, the reverse of the fade-out's 0 to
                    // 240.
                    AppMng.Inst.GraphicsMng.CameraEffect.Twist(1f, 240f, 0f);
                }
                ++m_Step;
                break;
            case EStep.eEndDir:
                if(FinalUpdate()) break;
                ++m_Step;
                break;
            case EStep.eEnd:
            default:
                return false;
        }

        return true;
    }
    
    protected virtual void  Init() { }
    
    protected virtual bool  InnerUpdate() { return false; }
    
    protected virtual bool  FinalUpdate() { return false; }
}
