/*
 * Narrows AtlasLoader so the atlas loads only during the tutorial, optionally only for listed
 * tutorial revisions.
 */
using System;
using UnityEngine;

public class TutorialAtlasLoader : AtlasLoader
{
    [SerializeField]
    private bool _isTutorialOnly = true;
    [SerializeField]
    private bool _isMatchRevision = true;
    [SerializeField]
    private TutorialDefine.ETutorialRivision[] _Revisoin = new TutorialDefine.ETutorialRivision[1];

    public override bool IsTutorial()
    {
        return true;
    }

    /// <summary>
    /// Checks in order. Before the app is ready, or when not tutorial-only, it defers to the base
    /// load. A finished tutorial disables the component without loading. With revision matching off
    /// it loads. Otherwise it loads on the first listed revision that matches and disables the
    /// component when none does.
    /// </summary>
    public override void Load(string fileName, Action<bool> didLoad=null)
    {
        // A reserved base load is retried from Update through this virtual method, so the tutorial
        // checks still run once the app is ready.
        if ( !ZALDENEXApp.IsReady ){
            base.Load(fileName, didLoad);
            return;
        }
        if ( !_isTutorialOnly ){
            base.Load(fileName, didLoad);
            return;
        }

        if ( GameMng.Inst.TutorialMng.IsEnd ){
            enabled = false;
            return;
        }
        if ( !_isMatchRevision ){
            base.Load(fileName, didLoad);
            return;
        }
        foreach ( var rev in _Revisoin ){
            if ( GameMng.Inst.TutorialMng.IsRevision(rev) ){
                base.Load(fileName, success =>
                    {
                        if ( didLoad != null ){
                            didLoad(success);
                        }
                        // After this load finishes, the item icon store's memory cache is cleared,
                        // whatever the load type.
                        ZALDENEXApp.SharedInstance.ItemIconAssets.ClearMemCache(false);
                    });
                return;
            }
        }
        enabled = false;
    }
}
