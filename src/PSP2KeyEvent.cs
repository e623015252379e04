/*
 * Maps buttons to named messages sent to a target object, checked on behalf of the cursor on the
 * same GameObject.
 */
using UnityEngine;

public class PSP2KeyEvent : MonoBehaviour
{
[System.Serializable]
private class EventInfo
{
	public PSP2KeyInput.ButtonName ButtonName;
	public GameObject Target;
	public string FunctionName;

	public EventInfo(GameObject target, string functionName, PSP2KeyInput.ButtonName buttonName)
	{
		ButtonName = buttonName;
		Target = target;
		FunctionName = functionName;
	}

	public void Execute(object param)
	{
		Target.SendMessage(FunctionName, param);
	}
}

public bool IsIndependentlyCheck;
[SerializeField]
private EventInfo[] List;

/// <summary>
/// Adds the component with a single entry only when the cursor has none. An existing component is
/// returned unchanged, and the given target, function and button are not added to it.
/// </summary>
public static PSP2KeyEvent Attach(PSP2CursorBase cursor, GameObject target, string functionName, PSP2KeyInput.ButtonName buttonName)
{
	PSP2KeyEvent keyEvent = cursor.GetComponent<PSP2KeyEvent>();
	if (keyEvent == null)
	{
		keyEvent = cursor.gameObject.AddComponent<PSP2KeyEvent>();
		keyEvent.List = new EventInfo[1];
		keyEvent.List[0] = new EventInfo(target, functionName, buttonName);
	}
	return keyEvent;
}

/// <summary>
/// Unless IsIndependentlyCheck is set, a missing or invalid cursor on this object blocks every
/// entry. The first entry matching the button sends its message with this object's name and returns
/// true; later matching entries are not run.
/// </summary>
public bool Check(PSP2KeyInput.ButtonName buttonName)
{
	if (!IsIndependentlyCheck)
	{
		PSP2CursorBase component = gameObject.GetComponent<PSP2CursorBase>();
		if (component == null || !component.IsValid())
		{
			return false;
		}
	}
	EventInfo[] list = List;
	foreach (EventInfo eventInfo in list)
	{
		if (eventInfo.ButtonName == buttonName)
		{
			eventInfo.Execute(base.name);
			return true;
		}
	}
	return false;
}
}
