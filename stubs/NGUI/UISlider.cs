// Stand-in for the NGUI UI plug-in: UISlider (a progress bar or slider; keeps its value from 0 to 1).
using UnityEngine;

public class UISlider : IgnoreTimeScale
{
	[SerializeField] float rawValue = 1f;

	public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}
