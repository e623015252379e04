/*
 * Sequences one coin toss on an MUIDirection3D. StartAnim plays the toss at COIN_TOSS_POS. Update,
 * called each frame, waits for that animation and then a DIR_TIME pause. It then moves the coin to
 * COIN_TOSS_FALL and plays "l" or "r" on success, or "miss" otherwise. A successful landing waits
 * for a tap or the Triangle button before ending, and a miss ends as soon as its animation stops.
 * isWait and isEnd expose the current step.
 */
using System;
using UnityEngine;

public class MUIDirection3DCoin
{
    private enum EStep
    {
        eWait = 0,
        eToss,
        eFall,
        eMissing,
        eEnd,
    }
    
    const float     DIR_TIME = 0.5f;
    /// <summary>
    /// Both positions are applied to the coin's parent through SetPosition.
    /// </summary>
    private Vector3 COIN_TOSS_POS = new Vector3(0, 0, 2.0f);
    private Vector3 COIN_TOSS_FALL = new Vector3(0, 2, 2.0f);

    private EStep   m_Step;
    
    private Timer   m_DirTimer = new Timer();
    
    System.Action   m_DidEnd;
    
    public MUIDirection3D   Direction3D { get; private set; }
    public bool             isSuccess { get; private set; }
    public bool             isWait { get { return m_Step == EStep.eWait; } private set { } }
    public bool             isEnd { get { return (m_Step == EStep.eEnd); } private set { } }
    
    private bool            isCoinLeft { get; set; }
    
    public MUIDirection3DCoin(MUIDirection3D direction, bool isLeft)
    {
        Direction3D = direction;
        isCoinLeft = isLeft;
        // The pause length is set once, here, for this instance.
        m_DirTimer.Set(DIR_TIME);
    }
    
    public void Update()
    {
        switch (m_Step)
        {
            case EStep.eToss:
                // Checks the "coin_lr" child when it exists, and otherwise the coin object itself.
                if(Direction3D.IsPlayAnim(MUIDirection3D.EEffectObj.eCoinToss,"coin_lr")) break;
                // The timer is advanced only after the toss animation has stopped, so the 0.5 s
                // pause follows the toss.
                m_DirTimer.Update();
                if (!m_DirTimer.End)  break;
                // StopAnim must come before PlayCoin, because PlayCoin is ignored while an effect
                // is still marked active.
                Direction3D.StopAnim();
                Direction3D.SetPosition( MUIDirection3D.EEffectObj.eCoinToss, COIN_TOSS_FALL );
                if (isSuccess)
                {
                    Direction3D.PlayCoin(isCoinLeft ? "l" : "r");
                    m_Step = EStep.eFall;
                }
                else
                {
                    Direction3D.PlayCoin("miss");
                    m_Step = EStep.eMissing;
                }
                break;
            case EStep.eFall:
                if (Direction3D.IsPlayAnim(MUIDirection3D.EEffectObj.eCoinToss,"coin_lr"))  break ;
                // Runs on every frame of this step until the input arrives, so the callback may be
                // called many times.
                if(m_DidEnd != null)  m_DidEnd();
                if ( InputMng.Inst.IsUp() || PSP2KeyInput.GetKeyButtonTrigger( PSP2KeyInput.ButtonName.Triangle ) )                
                {
                    Direction3D.StopAnim();
                    m_Step = EStep.eEnd;
                }
                break;
            case EStep.eMissing:
                if(Direction3D.IsPlayAnim(MUIDirection3D.EEffectObj.eCoinToss,"coin_lr"))   break;
                Direction3D.StopAnim();
                m_Step = EStep.eEnd;
                break;
        }
    }
    
    public void    StartAnim(bool coinTossSuccess)
    {
        // The only way out of eWait; Update does nothing in that step until this is called.
        m_Step = EStep.eToss;
        isSuccess = coinTossSuccess;
        Direction3D.PlayCoin("toss");
        Direction3D.SetPosition( MUIDirection3D.EEffectObj.eCoinToss, COIN_TOSS_POS );
    }
    
    public void    setDidEnd(Action didEnd)
    {
        m_DidEnd = didEnd;
    }
}
