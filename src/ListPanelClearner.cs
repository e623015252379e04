/*
 * Destroys every child panel of a grid, then calls the caller's rebuild step.
 */
using System;
using UnityEngine;

/// <summary>
/// グリッドのリストパネルを片付けてから、作り直しの処理を呼ぶ
/// </summary>
public class ListPanelClearner : MonoBehaviour
{
	/// <summary>
	/// grid の子を外して破棄し、didClean を呼ぶ。外した後なので didClean で並べ直すグリッドに古いパネルは残らない。
	/// </summary>
	public void ListClean( UIGrid grid, Action didClean )
	{
		Transform t = grid.transform;
		while( t.childCount > 0 )
		{
			GameObject child = t.GetChild( 0 ).gameObject;
			// Destroy takes effect only at frame end, so unparenting is what lowers childCount and
			// ends the loop.
			child.transform.parent = null;
			child.SetActive( false );
			Destroy( child );
		}

		if( didClean != null )
		{
			didClean();
		}
	}
}
