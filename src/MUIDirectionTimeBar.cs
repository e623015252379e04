/*
 * Wraps a UISlider as a time bar. Init finds the slider and fills it to 1, and SetRatio needs Init
 * to have run first.
 */
using UnityEngine;

public class MUIDirectionTimeBar : MonoBehaviour
{
    UISlider m_Slider;

    void Start() { }

    void Update() { }

    public void Init()
    {
        m_Slider = transform.GetComponent<UISlider>();
        SetRatio(1f);
    }

    public void SetRatio(float ratio)
    {
        m_Slider.sliderValue = ratio;
    }

}
