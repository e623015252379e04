/*
 * Disposing destroys this view's game object, then reboots the whole app.
 */
using UnityEngine;

/// <summary>
/// ゲームビュー.
/// </summary>
public class IDebugScene : MCView, System.IDisposable
{
    public IDebugScene() { }
    public void Dispose()
    {
        UnityEngine.Object.Destroy(this.gameObject);
        ZALDENEXApp.SharedInstance.Reboot();
    }
}
