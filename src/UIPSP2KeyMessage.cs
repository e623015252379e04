using UnityEngine;

/// <summary>
/// Vita key guide: when its button goes down, sends functionName to target (its own GameObject if none).
/// </summary>
public class UIPSP2KeyMessage : MonoBehaviour
{
	public PSP2KeyInput.ButtonName button = PSP2KeyInput.ButtonName.Circle;
	public GameObject target;
	public string functionName = "OnClick";

	void Update()
	{
		if( PSP2KeyInput.GetKeyButtonTrigger( button ) ) {
			GameObject go = ( target != null ) ? target : gameObject;
			go.SendMessage( functionName, SendMessageOptions.DontRequireReceiver );
		}
	}
}
