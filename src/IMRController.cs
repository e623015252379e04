/*
 * Abstract controller contract: started with loose arguments, ticked each frame, told of panel
 * clicks.
 */
using UnityEngine;

public abstract class IMRController
{
	public abstract void Play(params object[] args);

	public abstract void Update();

	public abstract void PanelTouch_OnClick();
}
