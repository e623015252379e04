/*
 * Holds 3D effect objects found by child path under this transform and plays at most one of them
 * at a time. Init must run first: it resolves each path in EffectObjName into m_Obj and hides that
 * object. m_PlayType records the active effect, with eMax meaning none. Every PlayAnim overload is
 * ignored while an effect is active, and StopAnim hides it and returns to eMax. Update copies the
 * active object's Animation state into isPlaying, and a model manager is initialised alongside and
 * exposed through EnmAnimMng.
 */
using UnityEngine;

public class MUIDirection3D :
    MonoBehaviour
{
    public enum EEffectObj
    {
        eCoinToss = 0,
        eMax,
    }
    
    /// <summary>
    /// Child paths indexed by EEffectObj; Init writes one m_Obj slot per entry, so this list must
    /// not be longer than m_Obj.
    /// </summary>
    private string[]            EffectObjName = { "coin/coin_lr" };
    
    private GameObject[]        m_Obj = new GameObject[1];
    private EEffectObj          m_PlayType = EEffectObj.eMax;
    
    private M3DDirectionMng     m_MdlMng = new M3DDirectionMng();
    
    /// <summary>
    /// The setter is empty, so any assignment has no effect.
    /// </summary>
    public bool isAnim { get { return (m_PlayType != EEffectObj.eMax); } private set { } }
    
    public bool isPlaying { get; private set; }
    
    public MEnemyAnimMng EnmAnimMng { get { return m_MdlMng.EnmAnimMng; } private set { } }
    
    private void Start()
    {
    }

    private void Update()
    {
        if (!isAnim)    return ;

        // Only the effect object's own Animation is read; if it has none, isPlaying keeps its last
        // value.
        Animation   anim = m_Obj[(int)m_PlayType].GetComponent<Animation>();
        if (anim)   isPlaying = anim.isPlaying;
    }
        
    public void Init()
    {
        gameObject.SetActive(true);
        transform.localPosition = Vector3.zero;
        int     cnt = 0;
        foreach (string s in EffectObjName)
        {
            m_Obj[cnt] = transform.FindChild(s).gameObject;
            m_Obj[cnt++].SetActive(false);
        }

        m_MdlMng.Init();
    }
    
    public void StopAnim()
    {
        if (!isAnim)    return ;

        isPlaying = false;
        m_Obj[(int)m_PlayType].SetActive(false);
        m_PlayType = EEffectObj.eMax;
    }
    
    /// <summary>
    /// Reads the named child's Animation when that child exists, and otherwise the effect object's
    /// own.
    /// </summary>
    public bool IsPlayAnim(EEffectObj type, string objName)
    {
        if (m_Obj[(int)type].transform.FindChild(objName) != null)  return m_Obj[(int)type].transform.FindChild( objName ).gameObject.GetComponent<Animation>().isPlaying;
        return m_Obj[(int)type].GetComponent<Animation>().isPlaying;
    }
    
    public void PlayCoin(string animName)
    {
        PlayAnim( EEffectObj.eCoinToss, animName);
    }
    
    public void SetPosition(EEffectObj type, Vector3 pos)
    {
        switch (type)
        {
        case EEffectObj.eCoinToss:
            // For the coin, the parent is moved, so the coin keeps its local offset inside that
            // parent.
            m_Obj[(int)type].transform.parent.localPosition = pos;
            break;
        default:
            m_Obj[(int)type].transform.localPosition = pos;
            break;
        }
    }
    
    
    private void PlayAnim(EEffectObj type)
    {
        // Ignored while any effect is active, so callers must call StopAnim before switching to
        // another clip.
        if (isAnim || type == EEffectObj.eMax)  return ;
        
        isPlaying = true;
        
        GameObject  anim = m_Obj[(int)type];
        anim.SetActive(true);
        anim.GetComponent<Animation>().Play();
        m_PlayType = type;
    }
    
    private void PlayAnim(EEffectObj type, string animName)
    {
        if (isAnim || type == EEffectObj.eMax)  return ;
        
        isPlaying = true;
        
        GameObject  anim = m_Obj[(int)type];
        anim.SetActive(true);
        anim.GetComponent<Animation>().Play(animName);
        m_PlayType = type;
    }
    
    private void PlayAnim(EEffectObj type, string childName, string animName)
    {
        if (isAnim || type == EEffectObj.eMax)  return ;
        
        isPlaying = true;
        
        GameObject  anim = m_Obj[(int)type].transform.FindChild(childName).gameObject;
        anim.SetActive(true);
        anim.GetComponent<Animation>().Play(animName);
        m_PlayType = type;
    }
}
