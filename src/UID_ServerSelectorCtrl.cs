/*
 * Releases a server selector object through IDisposable by destroying its GameObject.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// ServerSelector操作クラス
/// </summary>
public class UID_ServerSelectorCtrl : MonoBehaviour, IDisposable
{
	// 破棄
	public void Dispose ()
	{
		Destroy (gameObject);
	}
}
