using System;
using UnityEngine;

/// <summary>
/// ダイアログベースクラス
/// </summary>
public abstract class IDialog_System : MCView, IDisposable {
	/// <summary>
	/// ダイアログクローズ状態
	/// </summary>
	public bool isClose {get;protected set;}

	/// <summary>
	/// Each dialog is expected to set isClose and start its close animation here, ignoring repeat
	/// calls.
	/// </summary>
	public abstract void Dispose();
		
	/// <summary>
	/// Inits this instance.
	/// </summary>
	protected void Init()
	{
		// Clears the closed flag so that reusing an instance lets its tap handlers respond again.
		isClose = false;
	}

	// インスペクター登録忘れ防止
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
