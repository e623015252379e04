/*
 * Gives three NGUI button types one SetEnable call, each enabling or disabling the button by a
 * different route.
 */
using UnityEngine;

public static class UIButtonExtension {
	public static void SetEnable( this UIImageButton button, bool bEnable )
	{
		// Only the collider is switched, so the button stops taking input but its image is not
		// refreshed.
		button.GetComponent<Collider>().enabled = bEnable;
	}
	public static void SetEnable( this UIButton button, bool bEnable )
	{
		button.isEnabled = bEnable;
	}
	/// <summary>
	/// Works on the UIButton and UIImageButton components that sit on the same GameObject as the
	/// message component.
	/// </summary>
	public static void SetEnable( this UIButtonMessage button, bool bEnable )
	{
		// UIButton
		UIButton[] btns = button.GetComponents<UIButton>();
		foreach( UIButton b in btns )
		{
			b.GetComponent<Collider>().enabled = bEnable;
			// Colors are updated right away to match the new state.
			b.UpdateColor( bEnable, false );
		}
		// UIImageButton
		UIImageButton[] imgbtns = button.GetComponents<UIImageButton>();
		foreach( UIImageButton ib in imgbtns )
		{
			ib.GetComponent<Collider>().enabled = bEnable;
			ib.UpdateImage();
		}
	}
}
