/*
 * Instantiates the item-get prefab, adds this component, and initialises it against the given
 * camera with no setup beyond the base.
 */
using UnityEngine;

public class MUITextItemGet :
    ITextDirection
{
    public static ITextDirection   Open(Camera anchorTarget)
    {
        GameObject      obj = GameObject.Instantiate(MCSceneAssets.Load(PrefabRoot.MissionTextDir + "CommonItemGet")) as GameObject;
        MUITextItemGet  com = obj.AddComponent<MUITextItemGet>();
        com.Init(anchorTarget);
        
        return com;
    }
}
