/*
 * Opens the treasure item-get text. It uses the component already on the prefab, initialises it
 * without an anchor camera, and starts every child Animation at once. animationForceEnd moves the
 * serialized animation's first enumerated clip to 10 seconds.
 */
using UnityEngine;

public class MUITextTreasure :
    ITextDirection
{
    public static MUITextTreasure   Open()
    {
        GameObject      obj  = GameObject.Instantiate( MCSceneAssets.Load( PrefabRoot.MissionTextDir + "UITreasureItemGet" ) ) as GameObject;
        MUITextTreasure com  = obj.GetComponent<MUITextTreasure>();
        com.Init(null);    // カメラを渡したくないから
        return com;
    }
    
    protected override void Init(Camera targetCamera)
    {
        base.Init(targetCamera);
        
        // Base Init has filled m_AnimList with the child Animations, so all of them are played
        // here.
        foreach(Animation anim in m_AnimList)
        {
            anim.Play();
        }
    }
    
    [SerializeField]
    private Animation m_ItemGetAnimation;
    /// <summary>
    /// Needs at least one clip; only the clip enumerated first is moved, to time 10.
    /// </summary>
    public void animationForceEnd()
    {
        int numAnim = m_ItemGetAnimation.GetClipCount();
        string[] array = new string[numAnim];
        int index = 0;
        foreach( AnimationState anim in m_ItemGetAnimation )
        {
            array[index++] = anim.name;
        }
        
        m_ItemGetAnimation[ array[ 0 ] ].time = 10f;
    }
}
