/*
 * Cursor node for key-driven navigation over UI buttons. Each cursor links to neighbours in four
 * directions, and moving focus walks those links until it reaches a valid button. A cursor is
 * focused by activating its own GameObject, so Focus is also its visibility. Links can be filled
 * in at move time by a PSP2CursorDynamicLinker on the same object. When a PSP2CursorLinkFallback
 * is present, it overrides the plain links for an invalid cursor.
 */
using System;
using System.Collections;
using ZALDENEX.PSP2;
using UnityEngine;

public class PSP2CursorBase : PSP2ObjectBase, IPSP2LayerControllable
{
public event Action<PSP2CursorBase> OnInputLeftKeyEvent;
public event Action<PSP2CursorBase> OnInputRightKeyEvent;
public event Action<PSP2CursorBase> OnInputUpKeyEvent;
public event Action<PSP2CursorBase> OnInputDownKeyEvent;
public event Action<PSP2CursorBase> OnInputSelectEvent;
public event Func<PSP2CursorBase, PSP2KeyInput.ButtonName, bool> OnInputAnyEvent;
public event Func<PSP2CursorBase, PSP2KeyInput.ButtonName, bool> OnInputForceAnyEvent;
public event Action<PSP2CursorBase> OnFocus;
public event Action<PSP2CursorBase> OnBlur;
public event Action<PSP2CursorBase> OnStart;

[SerializeField]
public GameObject targetButton;
public PSP2CursorBase LinkObjectLeft;
public PSP2CursorBase LinkObjectRight;
public PSP2CursorBase LinkObjectUp;
public PSP2CursorBase LinkObjectDown;
public PSP2CursorBase.KeyRepeatType KeyRepeat;
public int Index;
public int LayerID;
public PSP2CheckLayerIDType CheckLayerIDType;
public bool IsStartCursor;
public bool IsForceFocus;
public bool IsCheckValidCollider;
public bool IsTrigger = true;
public float KeyRepeatInterval = 0.08F;
public bool IsPlayButtonSound = true;
public bool IsCheckValidUIButton = true;
private UISprite sprite;
[SerializeField]
private PSP2KeyInput.ButtonName watchKeyName = PSP2KeyInput.ButtonName.Circle;
public float WaitTimeAfterSelected = 99.9F;

/// <summary>
/// All is the sum of LeftRight and UpDown (320 + 640 = 960).
/// </summary>
public enum KeyRepeatType
{
None = 0,
LeftRight = 320,
UpDown = 640,
All = 960,
}

public GameObject Target
{
	get
	{
		return targetButton;
	}
}

/// <summary>
/// True while the parent is active in the hierarchy. With an inactive parent, the cursor still
/// counts only when it carries a fallback component that can redirect the move.
/// </summary>
public bool IsValidAsDestination
{
	get
	{
		if (transform.parent.gameObject.activeInHierarchy)
		{
			return true;
		}
		return Fallback != null;
	}
}

/// <summary>
/// Looked up with GetComponent on every access, not cached; the linker property below works the
/// same way.
/// </summary>
public PSP2CursorLinkFallback Fallback
{
	get
	{
		return gameObject.GetComponent<PSP2CursorLinkFallback>();
	}
}

public PSP2KeyInput.ButtonName WatchKeyName
{
	get
	{
		return watchKeyName;
	}
}

private PSP2CursorDynamicLinker linker
{
	get
	{
		return gameObject.GetComponent<PSP2CursorDynamicLinker>();
	}
}

/// <summary>
/// Reads and writes the GameObject's active state; the setter changes it first, then raises OnFocus
/// for true or OnBlur for false.
/// </summary>
public bool Focus
{
	get
	{
		return gameObject.activeInHierarchy;
	}
	set
	{
		gameObject.SetActive(value);
		if (value && OnFocus != null)
		{
			OnFocus(this);
		}
		else if (!value && OnBlur != null)
		{
			OnBlur(this);
		}
	}
}

/// <summary>
/// A linker that is present but not yet initialized may still add links, so the cursor counts as
/// movable until Init succeeds. Any direct link or direction handler also makes this false.
/// </summary>
public bool IsButtonWaitOnly
{
	get
	{
		if (linker != null && !linker.IsInitialized)
		{
			return false;
		}
		if (LinkObjectLeft != null || LinkObjectRight != null || LinkObjectUp != null || LinkObjectDown != null)
		{
			return false;
		}
		if (OnInputLeftKeyEvent != null || OnInputRightKeyEvent != null || OnInputUpKeyEvent != null || OnInputDownKeyEvent != null)
		{
			return false;
		}
		return true;
	}
}

public bool IsDestroyed { get; private set; }

/// <summary>
/// Sets the listed events to null; OnInputForceAnyEvent keeps its handlers.
/// </summary>
public void DeleteAllEventDelegate()
{
	OnInputLeftKeyEvent = null;
	OnInputRightKeyEvent = null;
	OnInputUpKeyEvent = null;
	OnInputDownKeyEvent = null;
	OnInputSelectEvent = null;
	OnInputAnyEvent = null;
	OnFocus = null;
	OnBlur = null;
	OnStart = null;
}

public virtual PSP2CursorBase CheckResponse(PSP2KeyInput.ButtonName button, int layerID)
{
	return this;
}

/// <summary>
/// Locks UI input for 0.2 seconds and blocks key input for WaitTimeAfterSelected, which defaults to
/// 99.9 seconds.
/// </summary>
private void DidSelectProc()
{
	MCUIManager.SharedInstance.LockInputFor(0.2F);
	PSP2KeyInput.BlockInputFor(WaitTimeAfterSelected, false);
}

/// <summary>
/// Walks along the links for direction while the current cursor is invalid and not force-focused,
/// then focuses wherever it stopped. A fallback component takes priority over the plain links.
/// Example: A is invalid and links Right to B, which is valid; the walk moves to B, the loop test
/// fails, and B is focused and returned. If a missing link ends the walk, the last cursor reached
/// is focused even if it is invalid.
/// </summary>
private PSP2CursorBase MoveFocus(PSP2CursorBase target, PSP2KeyInput.ButtonName direction)
{
	PSP2CursorBase origin = target;
	while (!target.IsValid() && !target.IsForceFocus)
	{
		PSP2CursorLinkFallback fallback = target.Fallback;
		if (fallback != null)
		{
			PSP2CursorBase fallbackCursor = fallback.GetFallbackCursor(direction);
			if (fallbackCursor == null)
			{
				break;
			}
			target = fallbackCursor;
		}
		else
		{
			if (target.linker != null && !target.linker.IsInitialized)
			{
				target.linker.Init();
			}
			if (direction == PSP2KeyInput.ButtonName.Left)
			{
				if (target.LinkObjectLeft == null)
				{
					break;
				}
				target = target.LinkObjectLeft;
			}
			else if (direction == PSP2KeyInput.ButtonName.Right)
			{
				if (target.LinkObjectRight == null)
				{
					break;
				}
				target = target.LinkObjectRight;
			}
			else if (direction == PSP2KeyInput.ButtonName.Up)
			{
				if (target.LinkObjectUp == null)
				{
					break;
				}
				target = target.LinkObjectUp;
			}
			else if (direction == PSP2KeyInput.ButtonName.Down)
			{
				if (target.LinkObjectDown == null)
				{
					break;
				}
				target = target.LinkObjectDown;
			}
		}
		// A chain that leads back to the starting cursor returns it without changing focus.
		if (origin == target)
		{
			return origin;
		}
	}
	target.Focus = true;
	return target;
}

protected virtual bool Select()
{
	return false;
}

/// <summary>
/// Coroutine that mimics a tap: press, wait 0.1 s, release, then click with this cursor's
/// GameObject as argument. UIButtonScale is disabled during the tap and its earlier enabled state
/// is restored.
/// </summary>
private IEnumerator TapEventProc(UIButtonMessage buttonMsg)
{
	if (buttonMsg != null)
	{
		bool scaleOrg = false;
		UIButtonScale btnScale = buttonMsg.GetComponent<UIButtonScale>();
		if (btnScale != null)
		{
			scaleOrg = btnScale.enabled;
			btnScale.enabled = false;
		}
		buttonMsg.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1F);
		buttonMsg.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		buttonMsg.SendMessage("OnClick", gameObject, SendMessageOptions.DontRequireReceiver);
		if (btnScale != null)
		{
			btnScale.enabled = scaleOrg;
		}
		yield return null;
	}
}

public int GetLayerID()
{
	return LayerID;
}

public bool IsValid()
{
	// The local gameObject shadows the property and holds the resolved button, so the checks below
	// read the button while base.enabled reads this component.
	GameObject gameObject = GetTargetButton();
	if (gameObject == null)
	{
		return false;
	}
	if (IsCheckValidUIButton)
	{
		UIButton component = gameObject.GetComponent<UIButton>();
		// A disabled UIButton makes the cursor invalid only when the button also has a
		// UIButtonMessage.
		if (component != null && component.GetComponent<UIButtonMessage>() != null && !component.enabled)
		{
			return false;
		}
	}
	bool flag = base.enabled && gameObject.gameObject.activeSelf;
	// The collider test runs only on an otherwise valid cursor; a missing collider does not
	// invalidate it.
	if (IsCheckValidCollider)
	{
		if (!flag)
		{
			return false;
		}
		Collider component2 = gameObject.GetComponent<Collider>();
		if (component2 != null && !component2.enabled)
		{
			return false;
		}
	}
	return flag;
}

public void SetValid(bool bValid)
{
	base.enabled = bValid;
}

protected override void Awake()
{
	base.Awake();
}

protected override void Start()
{
	base.Start();
	if (OnStart != null)
	{
		OnStart(this);
	}
}

/// <summary>
/// Search order is: a UIButton on this object, then on the parent, then in the parent's children;
/// only if none is found does it try the same places for UIImageButton. The result is cached, but a
/// failed search leaves the field null and repeats on the next call.
/// </summary>
private GameObject GetTargetButton()
{
	if (targetButton == null)
	{
		UIButton uIButton = gameObject.GetComponent<UIButton>();
		if (uIButton == null && transform.parent != null)
		{
			uIButton = transform.parent.gameObject.GetComponent<UIButton>();
			if (uIButton == null)
			{
				uIButton = transform.parent.gameObject.GetComponentInChildren<UIButton>();
			}
		}
		if (uIButton != null)
		{
			targetButton = uIButton.gameObject;
		}
		else
		{
			UIImageButton uIImageButton = gameObject.GetComponent<UIImageButton>();
			if (uIImageButton == null && transform.parent != null)
			{
				uIImageButton = transform.parent.gameObject.GetComponent<UIImageButton>();
				if (uIImageButton == null)
				{
					uIImageButton = transform.parent.gameObject.GetComponentInChildren<UIImageButton>();
				}
			}
			if (uIImageButton != null)
			{
				targetButton = uIImageButton.gameObject;
			}
		}
	}
	return targetButton;
}
}
