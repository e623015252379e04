/*
 * Starts mission text effects (failed, clear, item get) anchored to the nearest Camera among this
 * object's ancestors, and tells callers when the current effect is over. Init must run first.
 * PlayInit marks an effect as running; when its animation ends, DidEnd is invoked and cleared and
 * the effect is disposed. IsEnd is false while an effect runs and then depends on m_Timer, which
 * MissionFailed sets to 1.5 s.
 */
using System;
using UnityEngine;

public class MUIDirectionMng :
    MonoBehaviour
{
    private const float FAILED_DISP_TIME = 1.5f;
    public MissionUIManager  UIMng { get; private set; }
    private Camera      m_Camera;
    private bool        m_Direction;
    
    private Timer   m_Timer = new Timer(0.0f);
    
    

    public Action   DidEnd;
    
    public  void    Init(MissionUIManager uiMng)
    {
        Camera  camera = null;
        // Walks up from the parent; if no ancestor has a Camera, m_Camera stays null.
        for(Transform work = transform.parent; work != null; work = work.parent)
        {
            camera = work.GetComponent<Camera>();
            if(camera != null)
                break;
        }
        m_Camera = camera;
        UIMng = uiMng;
    }
    
    public void MissionFailed( Action didEnd = null)
    {
        SetEnableFooter( false );
        PlayInit(MUITextFailed.Open(m_Camera));
        m_Timer.Set(FAILED_DISP_TIME);
        // PlayInit's handler invokes DidEnd once and then clears it, so this wrapper runs once per
        // failure effect.
        DidEnd += () =>
        {
            SetEnableFooter( true );
            if(didEnd != null)  didEnd();
        };
    }
    
    public  void    EventClear()
    {
        SoundMng.Inst.SE.Play( SoundDefine.SE.SND1008, false, false );
        PlayInit(MUITextClear.Open(m_Camera));
    }

    public  void    ItemGet()
    {
        PlayInit(MUITextItemGet.Open(m_Camera));
    }

    public  bool    IsEnd()
    {
        if(m_Direction)   return false;
        
        // Reached only after the effect's end; the timer set by PlayInit or MissionFailed decides
        // any extra hold.
        return m_Timer.Update();
        
    }

    void Start() { }

    void Update() { }

    private void    PlayInit(ITextDirection com)
    {
        // A null effect leaves the running flag and the timer untouched.
        if(com == null) return;
        
        com.DidAnimEnd += () => {
            m_Direction = false;
            if(DidEnd != null) DidEnd();
            DidEnd = null;
            com.Dispose();
        };
        m_Timer.Set(0.0f);
        m_Direction = true;
    }

    /// <summary>
    /// Has no body, so the calls in MissionFailed have no effect.
    /// </summary>
    public void    SetEnableFooter( bool bEnable )
    {
    }
}
