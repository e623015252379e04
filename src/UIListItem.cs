/*
 * Makes each list cell a drag-panel content that reports press and drag through delegates and
 * gives its cell size scaled by the transform. UIList reads LocalCellWidth and LocalCellHeight to
 * lay items out and IsTapping to tell whether any item is pressed.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/ListItem (Drag Panel Contents)")]
[RequireComponent(typeof(BoxCollider))]
public class UIListItem : UIDragPanelContents
{
    public float CellWidth = 200f;
    public float CellHeight = 200f;
    /// <summary>
    /// Can rewrite the drag delta before DidDragEvent sees it; the panel's Drag call takes no
    /// delta, so the change reaches only that event.
    /// </summary>
    public Func<UIListItem, Vector2, Vector2> AdjustDragInputFunc;
	public Action<UIListItem, bool> DidTapEvent;
	public Action<UIListItem, Vector2> DidDragEvent;
	public bool IsTapping { get; private set; }

    public float LocalCellWidth {
        // CellWidth 200 at scale x 0.5 gives 100.
        get { return CellWidth * transform.localScale.x; }
    }

    public float LocalCellHeight {
        get { return CellHeight * transform.localScale.y; }
    }

    void OnDestroy() {
        // Drops the delegates so listeners are not referenced after the item is destroyed.
        AdjustDragInputFunc = null;
        DidTapEvent = null;
        DidDragEvent = null;
    }

	void OnPress( bool pressed )
	{
		// Disabled or inactive items ignore presses, so IsTapping keeps its last value.
		if( !enabled || !NGUITools.GetActive(gameObject) ) return;
		IsTapping = pressed;
		// The press goes to the panel before DidTapEvent so the panel tracks it even if a listener
		// changes the item.
		if (draggablePanel != null) draggablePanel.Press(pressed);
		if( DidTapEvent != null) DidTapEvent(this, pressed);
	}
	
	void OnDrag(Vector2 delta)
	{
		if (!enabled || !NGUITools.GetActive(gameObject) || draggablePanel == null) return;
        if (AdjustDragInputFunc != null) delta = AdjustDragInputFunc(this, delta);
		draggablePanel.Drag();
        if (DidDragEvent != null) DidDragEvent(this, delta);
	}
}
