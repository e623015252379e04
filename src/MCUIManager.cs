/*
 * Keeps one persistent UI manager that blocks touch input on every UICamera, either through a lock
 * or for a timed period, and offers helpers for parenting, instantiating and destroying
 * GameObjects. The lock created in Awake owns the blocked state: its callback writes BlockInput,
 * which turns touch off on all cameras, and cameras created later copy the current LockInput
 * value. UnlockBlockBegin and UnlockBlockEnd form a bracket that re-enables touch and makes
 * LockInput report false until the bracket closes. Timed locks run as a coroutine started by name,
 * which lets ForceUnlockInput stop them.
 */
using UnityEngine;
using System.Collections;

public class MCUIManager : MonoBehaviour
{
	public static MCUIManager SharedInstance { get; private set; }

	MeldavelMC.Unity.MCCountingLock m_blockInputLock;
	public bool LockInput {
		get {
			// Inside an unlock bracket this reports false even while the lock is held, so callers
			// treat input as open.
			if( m_bInUnlockBlock ) return false;
			return m_blockInputLock.IsLock;
		}
		set { m_blockInputLock.IsLock = value; }
	}

	private bool BlockInput {
		get {
			// Reads the state from the first camera only and reports unblocked when no camera
			// exists; the setter keeps all cameras alike.
			System.Collections.ObjectModel.ReadOnlyCollection<UICamera> cams = UICamera.InstanceList;
			if( cams.Count <= 0 ) return false;
			return ! cams[0].useTouch;
		}
		set {
			foreach( UICamera cam in UICamera.InstanceList ) {
				cam.useTouch = ! value;
				// Mouse input is turned off on every camera whether blocking or not; only touch is
				// toggled.
				cam.useMouse = false;
			}
		}
	}

	public bool IsEnteredUnlockBlock { get { return m_bInUnlockBlock; } }
	bool m_bInUnlockBlock = false;
	bool m_bPrevBlockInput = false;

	public void LockInputFor( float time ) {
		// Timed locks are ignored while an unlock bracket is open.
		if( m_bInUnlockBlock ) return;
		// Started by string name so that StopCoroutine("LockInputProc") in ForceUnlockInput can
		// find it.
		StartCoroutine( "LockInputProc", time );
	}
	private IEnumerator LockInputProc( float time ) {
		LockInput = true;
		// Uses real time, so the wait is not affected by Time.timeScale; for example time = 0.5
		// unlocks half a real second later.
		float unlockTime = Time.realtimeSinceStartup + time;
		while( unlockTime > Time.realtimeSinceStartup ) {
			yield return 0;
		}
		// If an unlock bracket opened during the wait, the lock is not released here.
		if( m_bInUnlockBlock == false ) {
			LockInput = false;
		}
	}
	public void ForceUnlockInput() {
		// Clears the lock first, then stops any pending timed lock so it cannot release again
		// later.
		m_blockInputLock.Reset();
		StopCoroutine( "LockInputProc" );
	}

	public void UnlockBlockBegin() {
		m_bInUnlockBlock = true;
		// Saves the current camera state for UnlockBlockEnd; calls do not nest, so a second Begin
		// overwrites the saved value.
		m_bPrevBlockInput = BlockInput;
		BlockInput = false;
	}
	public void UnlockBlockEnd() {
		BlockInput = m_bPrevBlockInput;
		m_bInUnlockBlock = false;
	}

	void Awake() {
		// Only the first instance registers; later instances keep their GameObject but never
		// become SharedInstance.
		if( SharedInstance != null ) return;
		DontDestroyOnLoad( this.gameObject );
		SharedInstance = this;
		m_blockInputLock = new MeldavelMC.Unity.MCCountingLock( (bool bLock)=>{
			BlockInput = bLock;
		} );
		UICamera.DidCreateInstanceEvent += (UICamera cam) => {
			// New cameras take the touch state from LockInput, so an open unlock bracket gives
			// them touch.
			cam.useTouch = ! LockInput;
		};
	}

    public static GameObject AddChild(GameObject parent, GameObject go)
    {
		// Assigning transform.parent keeps the world position, so the local position, rotation and
		// scale are saved here and written back after reparenting; a null parent moves the object
		// to the scene root.
		Vector3 pos = go.transform.localPosition;
		Quaternion rot = go.transform.localRotation;
		Vector3 scl = go.transform.localScale;
		go.transform.parent = (parent != null) ? parent.transform : null;
		go.transform.localPosition = pos;
		go.transform.localRotation = rot;
		go.transform.localScale = scl;
        return go;
    }

    public static GameObject CreateChild(GameObject parent, GameObject prefab) {
        return AddChild( parent, (GameObject)Object.Instantiate( prefab ) );
    }
    
    public static GameObject CreateChildFromResources(GameObject parent, string assetPath, System.Type assetType) {
        // The `as` cast gives null when the loaded asset is not a GameObject.
        return CreateChild( parent, Resources.Load(assetPath, assetType) as GameObject );
    }

    public static void SafeDestroy(ref GameObject go) {
        if( go != null ) {
            // Destroy takes effect at the end of the frame; the caller's reference is cleared
            // through ref at once.
            Object.Destroy( go );
            go = null;
        }
    }
}
