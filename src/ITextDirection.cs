/*
 * Base for text effects built from a prefab. After Init it polls every child Animation each frame,
 * and once none is playing it stops and clears the child particle systems and raises DidAnimEnd.
 * The two skip methods end the effect early in the same way but raise DidAnimEnd or DidTap
 * respectively. Dispose drops all subscribers and destroys the GameObject.
 */
using System;
using UnityEngine;

public abstract class ITextDirection:
    IEventUI,
    IDisposable
{
    public event Action DidAnimEnd;
    public event Action DidTap;

    protected Animation[]   m_AnimList;
    private ParticleSystem[] m_Particles;
    
    private bool            m_bAnim;
    public  bool    isAnim { get{return m_bAnim;} }

    /// <summary>
    /// Disposes only the instance FindObjectOfType returns, and does nothing when there is none.
    /// </summary>
    public static void Close()
    {
        ITextDirection com = FindObjectOfType(typeof(ITextDirection)) as ITextDirection;
        if(com == null) return ;
        
        com.Dispose();
    }
    
    public virtual void Dispose()
    {
        DidAnimEnd = null;
        DidTap = null;
        GameObject.Destroy(gameObject);
    }

    protected override void Init(Camera anchorTarget)
    {
        base.Init(anchorTarget);
        m_AnimList = gameObject.transform.GetComponentsInChildren<Animation>();
        m_Particles = transform.GetComponentsInChildren<ParticleSystem>();
        m_bAnim = true;
    }
    
    private void Update()
    {
        // m_bAnim is cleared once the end has been reported, so DidAnimEnd is raised once per Init
        // from this path.
        if(!isAnim) return ;
        
        if(m_AnimList != null)
        {
            foreach(Animation anim in m_AnimList)
            {
                if(!anim.isPlaying) continue ;
                return;
            }
        }
        StopPartcle();
        m_bAnim = false;

        if(DidAnimEnd != null)            DidAnimEnd();
    }
    
    void StopPartcle()
    {
        if (m_Particles == null || m_Particles.Length == 0)
            return;

        foreach (ParticleSystem particle in m_Particles)
        {
            particle.Stop();
            particle.Clear();
        }
    }

    public void SkipDirectionForTresure()
    {
        StopPartcle();
        m_bAnim = false;
        if(DidTap != null)  DidTap();
    }

    public void SkipDirection()
    {
        StopPartcle();
        m_bAnim = false;
        if(DidAnimEnd != null)  DidAnimEnd();
    }
}
