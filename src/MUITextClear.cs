/*
 * Instantiates the clear-text prefab and initialises the MUITextClear component already on it,
 * returning it for MUIDirectionMng to watch.
 */
using UnityEngine;

public class MUITextClear :
    ITextDirection
{
    public static ITextDirection   Open(Camera anchorTarget)
    {
        GameObject      obj = GameObject.Instantiate(MCSceneAssets.Load(PrefabRoot.MissionTextDir + "UIEventClear")) as GameObject;
        MUITextClear    com = obj.GetComponent<MUITextClear>();
        com.Init(anchorTarget);
        return com;
    }
}
