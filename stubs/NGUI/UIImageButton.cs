// Stand-in for the NGUI UI plug-in: UIImageButton (a button that swaps its sprite for normal, hover, pressed and disabled).
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	/// <summary>
	/// Follows the collider (a button without one counts as enabled).
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
	}

	void OnEnable ()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		UpdateImage();
	}

	/// <summary>
	/// Sets the sprite for the button's current state.
	/// </summary>
	public void UpdateImage ()
	{
		if (target == null) return;
		if (isEnabled)
		{
			target.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite;
		}
		else
		{
			target.spriteName = disabledSprite;
		}
		target.MakePixelPerfect();
	}

	void OnPress (bool pressed)
	{
		if (pressed && target != null) target.spriteName = pressedSprite;
		else UpdateImage();
	}
}
