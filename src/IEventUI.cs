/*
 * Init points each active UIAnchor under this overlay view at the given camera, so anchored
 * widgets lay out against that camera.
 */
using UnityEngine;

/// <summary>
/// 画面に重ねて出すイベントUIの基底。アンカーを指定のカメラに合わせる。
/// </summary>
public abstract class IEventUI : MCView
{
	protected virtual void Init( Camera anchorTarget )
	{
		foreach( UIAnchor anchor in GetComponentsInChildren<UIAnchor>() )
		{
			anchor.uiCamera = anchorTarget;
		}
	}
}
