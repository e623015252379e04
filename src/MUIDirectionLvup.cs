/*
 * Shows the level-up panel. StartAnim activates it, plays a jingle and every child Animation, and
 * fills the level, friend limit, card limit, next-level and AP rows, stacking the visible ones
 * from the top. Update holds animation states that reach FIRST_ANIM_TIME, and after the timer
 * slides the rows in from the right with staggered tweens. The last row's tween calls OnAnimEnd,
 * which shows the buttons. BtnCloseLvup reverses the tweens to slide the rows out, and the next
 * OnAnimEnd resumes the animations and fades the parent. Init runs once and Set comes before
 * StartAnim.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MUIDirectionLvup : MCView
{
    /// <summary>
    /// Each animation state is held once its time reaches this 4-second mark; see UpdateLvUpAnim.
    /// </summary>
    static readonly float   FIRST_ANIM_TIME    = 3.0f + 1.0f;
    static readonly float   TEXT_START_TIME    = 2.0f;
    const float             _DelaySlideTime  = 0.2f;
    const float             _DurationSlideTime = 0.5f;
    const string            NUM_FORMAT = "000";

    /// <summary>
    /// Y position for each row slot, indexed by the slot counter in SetStatus, so at most five rows
    /// can be placed.
    /// </summary>
    private int[] m_TextPosY = { 21, -35, -91, -147, -200 };
    /// <summary>
    /// Row object names; each gets a TweenPosition in Init and is started in this order in Update.
    /// </summary>
    private string[]        m_TweenObjName = { "level", "friends_limit", "guardian_limit",
                                               "next_LV", "AP_recovery" };
    /// <summary>
    /// Row tweens in slot order; SetStatus rebuilds the list on each StartAnim and BtnCloseLvup
    /// reverses them.
    /// </summary>
    private List<TweenPosition>     m_TPList = new List<TweenPosition>();
    
    private LvupDefine.PlayerLvState  m_prev;
    private LvupDefine.PlayerLvState  m_new;
    private int                       m_Next;
    
    private bool                      m_TextAnim;
    private bool                      m_StartAnim;
    
    /// <summary>
    /// Reset in StartAnim and polled through IsLvEffect to delay the rows' entry.
    /// </summary>
    private Timer                   m_Timer = new Timer(false, TEXT_START_TIME);

    /// <summary>
    /// The panel counts as animating for as long as its GameObject is active, which includes the
    /// closing fade.
    /// </summary>
    public bool isAnim { get { return gameObject.activeSelf; } }
    private bool isClose { get; set; }

    void Start() { Init(); }

    void Update()
    {
        // 拡大アニメーション
        UpdateLvUpAnim();

        // Runs once per opening: the rows start only when the delay is over, and m_TextAnim then
        // blocks a restart until the close completes.
        if(!m_TextAnim)
        {
            // レベル拡大エフェクト開始
            if(IsLvEffect())    return ;
            
            // テキストアニメーション開始
            for (int i = 0; i < m_TweenObjName.Length; i++)
            {
                StartTween(m_TweenObjName[i]);
            }
            
            m_TextAnim = true;
        }
        
        // After BtnCloseLvup, the panel is deactivated on the first frame in which no child
        // Animation is playing.
        if(!isClose)    return ;
        
        // テキストアニメーション終わったらフェードアウト
        if(IsEndEffect())   return ;
        
        isClose = false;
        
        m_TextAnim = false;
        
        gameObject.SetActive(false);
    }
    
    private void UpdateLvUpAnim()
    {
        if(!m_StartAnim)    return ;
        
        Animation[]     anims = transform.GetComponentsInChildren<Animation>();
        
        // Becomes true when any state is still below FIRST_ANIM_TIME.
        bool        allAnimEnd = false;
        
        foreach (Animation anim in anims)
        {
            foreach (AnimationState state in anim)
            {
                if (state.time < FIRST_ANIM_TIME)
                {
                    allAnimEnd |= true;
                }
                else
                {
                    // A state that reaches 4 s is frozen at time 7.8 with speed 0, and keeps that
                    // pose until OnAnimEnd sets the speed back to 1.
                    state.speed = 0.0f;
                    state.time = 7.8f;
                }
            }
        }

        // Once every state is frozen, or there are no animations, the scan stops running each
        // frame.
        if(!allAnimEnd) m_StartAnim = false;
    }
    
    public void Init(GameObject target = null, string funcName ="")
    {
        // Skipped once Buttons exists, so the parameterless call from Start leaves an earlier Init
        // with a target in place.
        if(Buttons != null)   return;
        InitInternalButton(false);
        
        foreach( UIButtonMessage button in Buttons.Values)
        {
            if(target == null)
            {
                button.target = gameObject;
                // With no target, the buttons call BtnCloseLvup on this object; with a target,
                // they call the caller's handler instead.
                button.functionName = "BtnCloseLvup";
            }
            else
            {
                button.target = target;
                button.functionName = funcName;             
            }
            
            // The buttons stay disabled until OnAnimEnd enables them at the end of the slide-in.
            button.enabled = false; 
        }
        
        Animation[] anims = transform.GetComponentsInChildren<Animation>();
        foreach (Animation anim in anims)
        {
            // Stopped so that nothing plays before StartAnim.
            anim.playAutomatically = false;
            anim.Stop();
        }

        // AddComponent runs on each pass, so this must happen only once, which the Buttons check
        // above ensures.
        for (int i = 0; i < m_TweenObjName.Length; i++)
        {
            InitTween(m_TweenObjName[i]);
        }

        gameObject.SetActive(false);
            
        isClose = false;
    }

    public void Set(LvupDefine.PlayerLvState prevLv, LvupDefine.PlayerLvState newLv, int next)
    {
        m_prev = prevLv;
        m_new = newLv;
        m_Next = next;
    }
    
    public void StartAnim()
    {
        gameObject.SetActive(true);
        
        SoundMng.Inst.JINGLE.Play( SoundDefine.JINGLE.SND0001 );

        Animation[] anims = transform.GetComponentsInChildren<Animation>();
        foreach (Animation anim in anims)
        {
            anim.Play();
        }
        
        m_StartAnim = true;
        
        m_Timer.Reset();

        SetStatus();
        
        
        // Hidden so that OnAnimEnd can tell the end of the slide-in (button hidden) from the end
        // of the slide-out (button shown).
        Buttons["Button"].gameObject.SetActive(false);
    }

    private void SetLabel(string objectName, string text)
    {
        transform.FindChild(objectName).GetComponent<UILabel>().text = text;
    }

    void SetStatus()
    {
        int     pos = 0;
        m_TPList.Clear();
        
        // Both level numbers come from the current player level, not from Set. For example, level
        // 12 shows 012 after and 011 before.
        int     tmpLv = GameMng.Inst.PlayerInfo.Level;

        SetLabel("level/number_after", tmpLv.ToString(NUM_FORMAT));
        tmpLv -- ;
        SetLabel("level/number_before", tmpLv.ToString(NUM_FORMAT));
        SetPosY("level", pos++);

        // Without both states, only the level, next-level and AP rows are shown, in slots 0 to 2,
        // and the next value is printed even when it is zero.
        if (m_prev == null || m_new == null)
        {
            transform.FindChild( "friends_limit" ).gameObject.SetActive(false);
            transform.FindChild( "guardian_limit" ).gameObject.SetActive(false);
            SetLabel("next_LV/number", m_Next.ToString(NUM_FORMAT));
            SetPosY("next_LV", pos++);
            SetPosY("AP_recovery", pos++);
            return;

        }

        // A limit row appears only when its value changed, and the rows below move up. For
        // example, an unchanged friend limit and a changed card limit give level 0, card limit 1,
        // next level 2 and AP 3.
        if (m_prev.FriendMax != m_new.FriendMax)
        {
            transform.FindChild( "friends_limit" ).gameObject.SetActive(true);
            SetLabel("friends_limit/number_before", m_prev.FriendMax.ToString(NUM_FORMAT));
            SetLabel("friends_limit/number_after", m_new.FriendMax.ToString(NUM_FORMAT));
            SetPosY("friends_limit", pos++);
        }
        else
        {
            transform.FindChild( "friends_limit" ).gameObject.SetActive(false);            
        }

        if (m_prev.CardMax != m_new.CardMax)
        {
            transform.FindChild( "guardian_limit" ).gameObject.SetActive(true);
            SetLabel("guardian_limit/number_before", m_prev.CardMax.ToString(NUM_FORMAT));
            SetLabel("guardian_limit/number_after", m_new.CardMax.ToString(NUM_FORMAT));
            SetPosY("guardian_limit", pos++);
        }
        else
        {
            transform.FindChild( "guardian_limit" ).gameObject.SetActive(false);            
        }


        // A next-level value of zero or less shows a dash instead of a number.
        if (m_Next > 0)
        {
            SetLabel("next_LV/number", m_Next.ToString(NUM_FORMAT));            
        }
        else
        {
            SetLabel("next_LV/number", "–");
        }
        
        SetPosY("next_LV", pos++);
        SetPosY("AP_recovery", pos++);
    }

    public void SetPosY(string objName, int line)
    {
        TweenPosition   pos = transform.FindChild( objName ).gameObject.GetComponent<TweenPosition>();
        pos.enabled = true;
        // Rows start 900 units to the right at their slot's Y and slide to x 0. Each slot waits
        // 0.2 s longer than the one above, so slot 3 starts after 0.6 s.
        pos.from = new Vector3(900.0f, m_TextPosY[line], 0.0f);
        pos.to = new Vector3(0.0f, m_TextPosY[line], 0.0f);
        pos.delay = line * _DelaySlideTime;
        pos.Reset();
        // Left disabled; StartTween enables and plays it.
        pos.enabled = false;
        
        // Lines are added on every SetStatus call; SetStatus clears the list first, so each opening
        // holds each line once.
        m_TPList.Add(pos);
    }

    public bool IsLvEffect()
    {
        // Update starts the row slide once this returns false.
        return !m_Timer.Update();
    }
    
    private bool IsEndEffect()
    {
        // Ends up true if any child Animation is still playing, and Update waits while it is.
        bool            allAnimEnd = false;
        
        Animation[]     anims = transform.GetComponentsInChildren<Animation>();
        
        foreach (Animation anim in anims)
        {
            allAnimEnd |= anim.isPlaying;
        }
        return allAnimEnd;
    }

    public void InitTween(string objName)
    {
        TweenPosition   pos = transform.FindChild(objName).gameObject.AddComponent<TweenPosition>();
        pos.delay = 0.0f;
        pos.ignoreTimeScale = false;
        pos.duration = _DurationSlideTime;
        pos.style = UITweener.Style.Once;
        
        // Only the AP row, always in the last slot with the largest delay, reports its end through
        // OnAnimEnd.
        if (objName.CompareTo("AP_recovery") == 0)
        {
            pos.eventReceiver = gameObject;
            pos.callWhenFinished = "OnAnimEnd";
        }

        pos.enabled = false;
    }

    public void StartTween(string objName)
    {
        GameObject      obj = transform.FindChild(objName).gameObject;
        
        // Inactive rows, such as unchanged limits, are skipped and their tweens are not started.
        if(!obj.activeInHierarchy)  return ;
        TweenPosition   pos = obj.GetComponent<TweenPosition>();
        pos.enabled = true;
        pos.Reset();
        pos.Play(true);
    }

    public void BtnCloseLvup()
    {
        // Ignores repeated presses while the panel is closing.
        if(isClose) return ;
        isClose = true;
        
        // ボタン無効化
        foreach(UIButtonMessage button in Buttons.Values)
        {
            UIButtonExtension.SetEnable(button, false);
        }
        
        
        TweenPosition d = null;
        for (int i = 0; i < m_TPList.Count; i++)
        {
            d = m_TPList[i];
            Vector3 vec = d.from;
            d.from = d.to;
            // The row now slides from x 0 to x -900; for example, (900, 21) to (0, 21) becomes (0,
            // 21) to (-900, 21). SetStatus restores the entry values on the next opening.
            d.to = new Vector3(-vec.x, vec.y, vec.z);
            // Uses the same 0.2 s stagger as the entry, keyed by list index.
            d.delay = i * _DelaySlideTime;
            d.Reset();
            d.enabled = true;
        }
    }

    public void OnAnimEnd()
    {
        // The button is still hidden only at the end of the slide-in; that case enables the
        // buttons and returns.
        if(!Buttons["Button"].gameObject.activeSelf)
        {
            foreach(UIButtonMessage button in Buttons.Values)
            {
                button.gameObject.SetActive( true );
                button.enabled = true;
            }
            return;
        }
        
        // Otherwise this is the end of the slide-out: freezing stops, every state runs on from 7.8
        // at normal speed, and the parent fades out.
        m_StartAnim = false;
        
         Animation[] anims = transform.GetComponentsInChildren<Animation>();
         foreach (Animation anim in anims)
        {
            foreach (AnimationState state in anim)
            {
                state.speed = 1.0f;
                state.time = 7.8f;
            }
        }
        
        // Fades from the parent's current target alpha to 0 after 0.25 s, so the parent must carry
        // a TweenAlpha.
        TweenAlpha  alpha = transform.parent.GetComponent<TweenAlpha>();
        alpha.from = alpha.to;
        alpha.to = 0;
        alpha.delay = 0.25f;
        alpha.ignoreTimeScale = false;
        alpha.Reset();
        alpha.enabled = true;
    }
}
