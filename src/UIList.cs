/*
 * Lays out UIListItem children in one row or column inside a draggable panel and keeps the panel's
 * scroll position and scrollbars in step with item insertion and removal. Items holds the order;
 * adding, creating or removing items changes the list without moving anything, and Reposition then
 * writes each item's local position from its scaled cell size. Reposition also records the panel's
 * position in mInitDragPos, which ScrollAt and CorrectMoveVec subtract to account for how far the
 * user has dragged since. Calls before Start are deferred through repositionNow, which Update
 * picks up.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/List (Grid)")]
public class UIList : MonoBehaviour {
	// Is the list hidden if the item is inactive?
	public bool hideInactive = true;
    public bool IsFindListItemInChildren = false;
	
	// Type of arrangement
	public enum Arrangement{
		Horizontal,
		Vertical,
	}
	public Arrangement arrangement;
	
	// Whether the scroll view will reposition it's contents
	public bool repositionNow = false;

	private bool mStarted = false;
	/// <summary>
	/// Found lazily; while no parent panel exists, each access searches again.
	/// </summary>
	private UIDraggablePanel m_draggablePanel = null;

    // Find drag panel
    public UIDraggablePanel DraggablePanel {
        get {
            if( m_draggablePanel == null ) {
                m_draggablePanel = NGUITools.FindInParents<UIDraggablePanel>( this.gameObject );
            }
            return m_draggablePanel;
        }
    }

	public List<UIListItem> Items { get; private set; }
	/// <summary>
	/// Panel local position recorded at the end of the last Reposition.
	/// </summary>
	Vector3 mInitDragPos = new Vector3();

	/// <summary>
	/// True while any item is pressed.
	/// </summary>
	public bool IsTapping {
		get {
			foreach( UIListItem item in Items ) {
				if( item.IsTapping ) return true;
			}
			return false;
		}
	}

	public bool IsEnableTap {
		set {
			foreach( UIListItem item in Items ) {
				// Switches both the collider and the component, so an item neither receives hits
				// nor handles press or drag.
				item.GetComponent<Collider>().enabled = value;
				item.enabled = value;
			}
		}
	}

	void Awake() {
		Items = new List<UIListItem>();
	}

	// Use this for initialization
	void Start () {
		mStarted = true;
        if( IsFindListItemInChildren ) {
            // Replaces whatever was added before Start with the items found under this object, in
            // hierarchy order.
            Items.Clear();
            foreach( UIListItem item in this.GetComponentsInChildren<UIListItem>() )
            {
                Items.Add( item );
            }
        }
		Reposition();
	}

	// Update is called once per frame
	void Update () {
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}
	
	public void ClearItems( bool bDestroyed ) {
		if( bDestroyed ) {
			foreach( UIListItem item in Items ) {
				Object.Destroy(item.gameObject);
			}
		}
		Items.Clear();
	}

	// Re-position the items
	public void Reposition( bool bResetPosition = true ) {
		// Before Start, items may not be set up, so the work is flagged and done on the next
		// Update after Start.
		if (!mStarted) {
			repositionNow = true;
			return;
		}
		float pos = 0f;
		
		for ( int i = 0; i < Items.Count; i++ )
		{
            UIListItem item = Items[i];
            // Hidden items take no space, so the following item moves up into their slot.
            if( !NGUITools.GetActive(item.gameObject) && hideInactive ) {
				continue;
			}
			Transform t = item.transform;
			float z = t.localPosition.z;
			if( arrangement == Arrangement.Horizontal ) {
				// Horizontal items advance right by scaled width; widths 200, 200 and 150 put
				// items at x = 0, 200 and 400. The z value is kept.
				t.localPosition = new Vector3(pos, 0f, z);
                pos += item.LocalCellWidth;
			} else {
				t.localPosition = new Vector3(0f, pos, z);
                // Vertical items advance downward, so y becomes 0, -h1, -h1-h2 and so on.
                pos -= item.LocalCellHeight;
			}
		}

        UIDraggablePanel drag = DraggablePanel;
        if( drag != null ) {
            drag.UpdateScrollbars( true );
			if( bResetPosition )
            	drag.ResetPosition();
			mInitDragPos = drag.gameObject.transform.localPosition;
		}
	}

    public UIListItem AddItem( UIListItem item ) {
        // Only reparents and appends; the item is not placed until Reposition runs.
        MCUIManager.AddChild( this.gameObject, item.gameObject );
        Items.Add( item );
		return item;
    }

	public UIListItem CreateItem( GameObject prefab ) {
		// Expects the prefab to carry a UIListItem.
		UIListItem item = MCUIManager.CreateChild( this.gameObject, prefab ).GetComponent<UIListItem>();
        Items.Add( item );
		return item;
	}

    public void InsertItem( int idx, UIListItem item ) {
		// True when idx falls before the end, meaning existing items are pushed along; with 3
		// items, idx 1 gives true and idx 3 gives false.
		bool bInsert = Items.Count > idx;
        // List.Insert throws when idx is negative or greater than Count.
        Items.Insert( idx, item );

        UIDraggablePanel drag = DraggablePanel;
        if( drag == null ) return;

		// アイテム挿入時は、アイテムがあった時だけ
		// スクロール位置をずらす
		if( bInsert == true ) {
			// Shifts the panel by one cell of the new item so the visible content does not jump
			// when items are pushed along.
			drag.MoveRelative( arrangement==Arrangement.Horizontal?
		              new Vector3( item.LocalCellWidth, 0f, 0f ) :
		              new Vector3( 0f, item.LocalCellHeight, 0f ) );
		}
        drag.UpdateScrollbars( true );
    }
    
	public void RemoveAt( int idx, bool bDestroy ) {
        // Out-of-range indexes are ignored without error.
        if( idx < 0 || Items.Count <= idx ) return;
		if( bDestroy ) {
			Destroy( Items[idx].gameObject );
		}
		Items.RemoveAt(idx);
	}

	public void RemoveRange( int idx, int count, bool bDestroy ) {
        int maxIndex = idx+count-1;
        // The whole range must exist or nothing is removed; idx 2 with count 3 needs at least 5
        // items.
        if( idx < 0 || count <= 0 || Items.Count <= maxIndex ) return;
        // Removes from the back so the indexes still to be removed keep pointing at the same
        // items; idx 2 with count 3 removes 4, 3, then 2.
        for( int i=maxIndex; idx<=i; i-- ) {
            RemoveAt( i, bDestroy );
        }
	}

	public void ScrollAt( int idx, bool isAnimation = false ) {
        if( idx < 0 || Items.Count <= idx ) return;

        UIDraggablePanel drag = DraggablePanel;
        if( drag == null ) return;

		float total = GetTotalItemSize();
		float clipRange = arrangement==Arrangement.Horizontal ?
			              drag.panel.clipRange.z:
						  drag.panel.clipRange.w; // Not Bug
		// When all items fit inside the clip width or height there is nothing to scroll.
		if( total <= clipRange ) return;
		
		Vector3 moveVec;
		if( arrangement==Arrangement.Horizontal ) {
			float posX = Items[idx].gameObject.transform.localPosition.x;
			// Drag済みの位置を補正
			posX += drag.gameObject.transform.localPosition.x - mInitDragPos.x;
			// Moves the panel so the item sits where the first item sat at the last Reposition;
			// item x 400 with the panel already dragged from 0 to -100 gives posX 300, and a move
			// of -300 brings the panel to -400.
			moveVec = new Vector3( -posX, 0f, 0f );
			
		} else {
			float posY = Items[idx].gameObject.transform.localPosition.y;
			// Drag済みの位置を補正
			posY += drag.gameObject.transform.localPosition.y - mInitDragPos.y;
			moveVec = new Vector3( 0f, -posY, 0f );
		}

		if( isAnimation == false ) {
        	drag.MoveRelative( moveVec );
			// Pulls the panel back inside its bounds if the move overshot the end of the list.
			drag.RestrictWithinBounds(false);
		} else {
			// The tween cannot be clamped by the panel midway, so the target is clamped before it
			// starts.
			moveVec = CorrectMoveVec( moveVec, drag );
	        Vector3 initPos = drag.gameObject.transform.localPosition;
	        TweenPosition.Begin( drag.gameObject, 0.2f, new Vector3(moveVec.x+initPos.x, moveVec.y+initPos.y, moveVec.z+initPos.z ) );
	        drag.RestrictWithinBounds(false);

	        Vector4 clip = drag.panel.clipRange;
	        // The clip center is shifted by the opposite of the move at once, while the position
	        // tweens over 0.2 seconds.
	        clip.x -= moveVec.x;
	        clip.y -= moveVec.y;
	        drag.panel.clipRange = clip;
		}
	}

	/// <summary>
	/// Clamps the move between the start position and the point where the last item's far edge
	/// meets the clip edge. Example: last item at x = 800, width 200, clip width 600, start 0 gives
	/// min = -400. Items must not be empty.
	/// </summary>
	private Vector3 CorrectMoveVec( Vector3 moveVec, UIDraggablePanel drag ) {
		Vector3 dragPos = drag.gameObject.transform.localPosition;
		UIListItem lastItem = Items[Items.Count-1];

		float min, max;
		if( arrangement==Arrangement.Horizontal ) {
			min = -lastItem.transform.localPosition.x
					-lastItem.LocalCellWidth+drag.panel.clipRange.z
						+this.mInitDragPos.x;
			max = this.mInitDragPos.x;
			if( moveVec.x + dragPos.x < min ) {
				moveVec.x = min - dragPos.x;
			} else if ( max < moveVec.x + dragPos.x ) {
				moveVec.x = max - dragPos.x;
			}
		} else {
			// Vertically the bounds swap: the start is the lower limit and the upper limit is
			// where the last item's bottom meets the clip bottom; last item at y = -600, height
			// 200, clip height 400 and start 0 give max = 400.
			min = this.mInitDragPos.y;
			max = -lastItem.transform.localPosition.y
					+lastItem.LocalCellHeight-drag.panel.clipRange.w
						+this.mInitDragPos.y;
			if( moveVec.y + dragPos.y < min ) {
				moveVec.y = min - dragPos.y;
			} else if ( max < moveVec.y + dragPos.y ) {
				moveVec.y = max - dragPos.y;
			}
		}
		return moveVec;
	}

	/// <summary>
	/// Sums the same cells that Reposition places, skipping hidden items under the same rule.
	/// </summary>
	private float GetTotalItemSize() {
		float result = 0;
        for( int i = 0; i < Items.Count; i++ ) {
            UIListItem item = Items[i];
            if( !NGUITools.GetActive(item.gameObject) && hideInactive ) {
				continue;
			}
			if( arrangement==Arrangement.Horizontal ) {
                result += item.LocalCellWidth;
			} else {
                result += item.LocalCellHeight;
			}
		}
		return result;
	}
}
