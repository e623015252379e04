using UnityEngine;

/// <summary>
/// Adds nothing to the base button panel beyond the base Init.
/// </summary>
public class AJUIPageBtnPanel : IAJUIBtnPanel
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public override void Init()
	{
		base.Init();
	}
}
