/*
 * Open creates a GameObject carrying this component; Init stores the callback, invokes it at once
 * if it is non-null, then Dispose clears it and destroys the object.
 */
using System;
using UnityEngine;

public class MEWndLose : MonoBehaviour, IDisposable
{
	private Action DidEnd;

	public static void Open( MissionFloorArea floor, Action didEnd )
	{
		GameObject obj	= new GameObject( "lose_event" );
		MEWndLose window = obj.AddComponent<MEWndLose>();
		window.Init( floor, didEnd );
	}

	public void Dispose()
	{
		DidEnd	= null;
		UnityEngine.Object.Destroy( this.gameObject );
	}

	void Init( MissionFloorArea floor, Action didEnd )
	{
		DidEnd	= didEnd;
		if ( DidEnd != null )
		{
			DidEnd();
		}
		Dispose();
	}
}
