/*
 * Sends a named message when a button is released without dragging, while forwarding press, drag
 * and scroll events to the parent UIDragPanelContents so that a panel can still be scrolled by
 * dragging over the button. The parent is found once in Start; without it, only the message send
 * works.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Message On DragPanel")]
public class UIButtonMessageOnDragPanel : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public bool includeChildren = false;

	private UIDragPanelContents m_contents = null;

	void Start ()
	{
		// Cached once; a button created outside a drag panel keeps null and its drag and scroll
		// events are dropped.
		if( m_contents == null ) m_contents = NGUITools.FindInParents<UIDragPanelContents>( this.gameObject );
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		
		// A release after a drag is treated as scrolling, not as a click, so no message is sent.
		if (!isPressed && !UICamera.currentTouch.dragStarted) Send();
        // Both press and release are forwarded so the panel sees the full press cycle.
        if( m_contents != null ) m_contents.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
	}

    void OnDrag(Vector2 delta) {
        if( !enabled ) return;
        if( m_contents == null ) return;
        m_contents.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
    }

    void OnScroll(float delta) {
        if( !enabled ) return;
        if( m_contents == null ) return;
        m_contents.SendMessage("OnScroll", delta, SendMessageOptions.DontRequireReceiver);
    }

	void Send()
	{
		// A global switch on InputMng suppresses every send.
		if( InputMng.IsButtonEnable == false ) return;
		if (string.IsNullOrEmpty(functionName)) return;
		
		// An empty target is replaced with this GameObject and stays set for later sends.
		if (target == null) target = gameObject;
		
		if (includeChildren)
		{
			// The list includes target itself, so the target receives the message along with its
			// descendants.
			Transform[] transforms = target.GetComponentsInChildren<Transform>();
			
			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				// The sender GameObject is passed as the argument; DontRequireReceiver keeps
				// objects without a handler from raising errors.
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
