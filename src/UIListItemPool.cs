/*
 * Reuses list item instances instead of creating new ones: Create hands out the first inactive
 * pooled item, or instantiates the prefab under the parent when none is free, and Dispose
 * deactivates an item so the next Create can pick it up. The pool list is created in Awake and
 * cleared in OnDestroy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIListItemPool : MonoBehaviour
{
	public IListItemPool Create(GameObject prefab, GameObject parent)
	{
		// An item counts as free only while its GameObject is inactive.
		IListItemPool listItemPool = this.objectPool.FirstOrDefault((IListItemPool i) => !i.gameObject.activeSelf);
		if (listItemPool == null)
		{
			listItemPool = MCUIManager.CreateChild(parent, prefab).GetComponent<IListItemPool>();
			this.objectPool.Add(listItemPool);
		}
		else
		{
			// A reused item keeps its original parent; the parent argument is used only when a new
			// instance is made.
			listItemPool.gameObject.SetActive(true);
		}
		listItemPool.CreateFromPool();
		return listItemPool;
	}

	public void Dispose(IListItemPool obj)
	{
		obj.DisposeFromPool();
		// DisposeFromPool runs while the item is still active, before it is hidden.
		obj.gameObject.SetActive(false);
	}

	private void Awake()
	{
		this.objectPool = new List<IListItemPool>();
	}

	private void OnDestroy()
	{
		this.objectPool.Clear();
	}

	private List<IListItemPool> objectPool;
}
