/*
 * Spawns the burn effect prefab, plays its particle system with a destruction sound, and raises
 * didEnd once the particles stop. Update clears m_Particles after reporting, so didEnd is raised
 * only once. Dispose removes the listeners and destroys the object. Open adds this component and
 * runs Init.
 */
using System;
using UnityEngine;

public class MUIEffectBurn :
    MCView,
    IDisposable
{
    public event Action   didEnd;

    private ParticleSystem  m_Particles;
    
    public static MUIEffectBurn  Open()
    {
        GameObject               obj = GameObject.Instantiate(MCSceneAssets.Load("Mission/Effect/MUI_EffBurn")) as GameObject;
        MUIEffectBurn            com = obj.AddComponent<MUIEffectBurn>();
        com.Init();
        return com;
    }
    
    public virtual void Dispose()
    {
        didEnd = null;
        
        GameObject.Destroy(gameObject);
    }

    public void Init()
    {
        m_Particles = transform.FindChild("Panel/Effect_Mission_Mine").GetComponent<ParticleSystem>();
        m_Particles.Play(true);

        // 破壊音(MCEventUnit.csから移植)
        AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND2006, false, false );
    }

    void Start() { }

    void Update()
    {
        // フェード中に触れるためにnullチェックを行う
        if(m_Particles == null)
        {
            return;
        }

        // パーティクル終了？
        if(m_Particles.isPlaying) return;
        
        if(didEnd != null) didEnd( );

        // Null marks the end as reported, so later frames return early.
        m_Particles = null;
    }
}
