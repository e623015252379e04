/*
 * Abstract base for pooled list items: UIListItemPool calls CreateFromPool after creating or
 * reactivating an item and DisposeFromPool before deactivating it.
 */
using UnityEngine;

public abstract class IListItemPool : MCView
{
	public abstract void CreateFromPool();

	public abstract void DisposeFromPool();
}
