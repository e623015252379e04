// Stand-in for the NGUI UI plug-in: UIButton (a button that can be disabled: its collider goes off and it shows the disabled colour).
using UnityEngine;

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	bool mEnabled = true;

	/// <summary>
	/// Follows the collider when there is one (no collider: the button keeps the state itself).
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return (col != null) ? col.enabled : mEnabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			bool was = (col != null) ? col.enabled : mEnabled;
			mEnabled = value;
			if (col != null) col.enabled = value;
			if (was != value) UpdateColor(value, false);
		}
	}

	/// <summary>
	/// Shows the normal or the disabled colour on the target widget.
	/// </summary>
	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		Init();
		SetColor(shouldBeEnabled ? mColor : disabledColor);
	}
}
