/*
 * Shows a sprite and its optional Animation for PLAY_TIME seconds, then hides both and reports
 * IsEnd. Init must run before Play, because it fetches the components and starts hidden. Play
 * restarts the timer even while already showing.
 */
using UnityEngine;

public class MUIDirectionPart : MonoBehaviour
{
    private const float PLAY_TIME = 2.0f;

    private UISprite m_UISprite;
    private Animation m_Anim;
    private Timer m_Timer = new Timer(PLAY_TIME);

    private enum EStep
    {
        eWait = 0,  //待機中
        eDisp,      //表示中
    }

    private EStep m_Step = EStep.eWait;

    public void Init()
    {
        m_UISprite = GetComponent<UISprite>();
        m_Anim = GetComponent<Animation>();
        Stop();
    }

    public void Play()
    {
        m_UISprite.enabled = true;
        if (m_Anim != null)
        {
            m_Anim.Play();
        }

        m_Timer.Reset();
        m_Step = EStep.eDisp;
    }

    public bool IsEnd()
    {
        return (m_Step == EStep.eWait);
    }

    void Start() { }

    void Update()
    {
        switch (m_Step)
        {
            case EStep.eWait:
                break;
            case EStep.eDisp:
                // Polled each frame while shown; the part hides once the timer reports done.
                if (m_Timer.Update())
                {
                    Stop();
                }
                break;
        }
    }

    /// <summary>
    /// Needs Init to have found a UISprite; m_Anim may be absent.
    /// </summary>
    void Stop()
    {
        m_UISprite.enabled = false;
        if (m_Anim != null)
        {
            m_Anim.Stop();
        }

        m_Step = EStep.eWait;
    }
}
