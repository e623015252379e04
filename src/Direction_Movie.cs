/*
 * Instantiates the "Common/Dialog_SystemYesNo" asset and attaches this component, whose Init is
 * empty; Dispose clears AnimEnd and destroys the instantiated object.
 */
using UnityEngine;
using System;

/// <summary>
/// Direction_Movie
/// </summary>
public class Direction_Movie : MCView, IDisposable {
    public event Action AnimEnd;

    /// <summary>
    /// ダイアログを生成
    /// </summary>
    /// <returns></returns>
    public static Direction_Movie Open() {

        var obj = GameObject.Instantiate(MCSceneAssets.Load("Common/Dialog_SystemYesNo")) as GameObject;
        var script = obj.AddComponent<Direction_Movie>();
        script.Init();

        return script;
    }

    // 破棄
    public virtual void Dispose() {
        AnimEnd = null;
        Destroy(this.gameObject);
    }

    public void Init() {
    }
}
