/*
 * Hides or removes a GameObject by platform. With SmartPhone it is destroyed on Android, iOS and
 * in the editor. With PSP2 it stays on those platforms and is moved 100000 units along its local
 * negative x everywhere else.
 */
using UnityEngine;

public class GameObjectDestroyer : MonoBehaviour {

    [SerializeField]
    TargetPlatform destroyWhen;

	protected virtual void Start () {

        bool isSmartPhone = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);
        bool isDebug = (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor);

        if (isDebug)
        {
            // The editor counts as a smartphone for both choices.
            isSmartPhone = true;
        }

        if (destroyWhen == TargetPlatform.PSP2)
        {
            if (isSmartPhone)
            { return; }
            this.transform.Translate(-1000 * 100, 0, 0);
        }
        else
        {
            if (!isSmartPhone)
            { return; }
            Destroy(this.gameObject);
        }
	}

	public enum TargetPlatform {
		SmartPhone,
		PSP2,
	}
}
