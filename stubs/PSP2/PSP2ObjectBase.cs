// Stand-in for the PS Vita key input plug-in (PSP2ObjectBase): the base of the objects the key input knows; they register while they live.
using UnityEngine;

namespace ZALDENEX.PSP2
{
	public class PSP2ObjectBase : MonoBehaviour
	{
		protected virtual void Awake()
		{
			PSP2KeyInput.SharedInstance.AddObject( this );
		}

		/// <summary>A start cursor on the current layer takes the cursor if nothing holds it.</summary>
		protected virtual void Start()
		{
			PSP2CursorBase cursor = this as PSP2CursorBase;
			if( cursor != null && cursor.IsStartCursor && cursor.LayerID == PSP2KeyInput.CurrentLayerID && PSP2KeyInput.CurrentCursor == null ) {
				PSP2KeyInput.SetCurrentCursor( cursor );
			}
		}

		protected virtual void OnDestroy()
		{
			PSP2KeyInput.SharedInstance.RemoveObject( this );
		}
	}
}
