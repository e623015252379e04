using UnityEngine;
using System;

/// <summary>
/// Base button panel that raises DidEnter when pressed. Dispose clears the listeners before
/// destroying the object, so no handler fires afterwards.
/// </summary>
public class IAJUIBtnPanel : MCView, IDisposable
{
	public event System.Action DidEnter;

	public virtual void Dispose()
	{
		DidEnter = null;
		Destroy( gameObject );
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public virtual void Init()
	{

	}

	private void OnEnter()
	{
		if ( DidEnter == null ) return;
		DidEnter();
	}
}
