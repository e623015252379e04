/*
 * Shows a money amount, a cost and a level with an experience slider, and moves the slider and
 * level label toward new targets a little on each SetMoney call. The shown level is kept in
 * dispedLevel, and the goal is kept in levelDistnation and expDistnation. While the two levels
 * differ, the bar is first driven to the full or empty end, and only there does the level change
 * by one. Each step grows with the time since the previous call, so calling SetMoney every frame
 * gives a smooth fill.
 */
using System;
using UnityEngine;

public class MUIMergconst : MCView
{
    #region Defines

    private const float progressBarSpeed = 200f; //mergedConstSliderの速さ
    private const float cfScrificeHeight = 4f;  //MacthCardを入手するモーダルでの調整

    #endregion

    public Action DidOk;

    [SerializeField]
    private UISlider m_MergeSlider;
    [SerializeField]
    private UISlider m_ReDeathSlider;
    [SerializeField]
    private UIButton m_Btn;

    private int expDistnation;
    private int levelDistnation;
    /// <summary>
    /// Level currently drawn on the label; 0 counts as nothing drawn yet, so the next SetMoney
    /// snaps straight to the target level.
    /// </summary>
    private int dispedLevel;
    /// <summary>
    /// Time.time of the previous call that reached the slider code; 0 means there was none, so the
    /// first such call moves nothing.
    /// </summary>
    private float timeDelay;

    #region Methods

    public void SetDisplay(bool isDisp)
    {
        gameObject.SetActive(isDisp);
    }

    public void SetMoney(int money, int cost, int level, int exp)
    {
        Labels["Num_Money"].text = money.ToString();
        Labels["Num_Cost"].text = cost.ToString();
        // A negative level clears both targets, so over later calls the bar drains down to level 0
        // and empty.
        if (level < 0)
        {
            expDistnation = 0;
            levelDistnation = 0;
        }
        else
        {
            expDistnation = exp;
            levelDistnation = level;

            // While the shown level is above the target, the aim is an empty bar. While it is
            // below, the aim is a full bar. Only when the levels match is exp itself the goal, on
            // the same 0–100 scale as the slider.
            if (dispedLevel != 0)
            {
                if (dispedLevel > levelDistnation)
                {
                    expDistnation = 0;
                }

                if (dispedLevel < levelDistnation)
                {
                    expDistnation = 100;
                }
            }
            else
            {
                dispedLevel = levelDistnation;
            }
        }

        if (m_MergeSlider != null)
        {
            float delay=0;
            if (timeDelay!=0)
            {
                delay = Time.time - timeDelay;
            }
            timeDelay = Time.time;  //今回の時間を記録

            float expVal = m_MergeSlider.sliderValue * 100f;
            // Example: level 3 is shown, the target is level 4, and the slider is at 0.5, so
            // expVal is 50 and the target is 100. Then time = 1*100 + 50 = 150, and 150/200 + 1 =
            // 1.75. With 0.1 s since the last call, the bar moves 200*0.1*1.75 = 35, to 85.
            float time = (System.Math.Abs(levelDistnation - dispedLevel) * 100 + System.Math.Abs(expVal - expDistnation));
            time = (time / progressBarSpeed) + 1; //表示を早くする

            if (expVal < expDistnation)
            {
                expVal += progressBarSpeed * delay * time;
                if (expVal > expDistnation)
                    expVal = expDistnation;
            }

            if (expVal > expDistnation)
            {
                expVal -= progressBarSpeed * delay * time;
                if (expVal < expDistnation)
                    expVal = expDistnation;
            }

            // The level changes by at most one per call, and only once the bar has reached its
            // empty or full end. The bar then restarts from the opposite end.
            if (dispedLevel > levelDistnation && expVal <= 0.0f)
            {
                --dispedLevel;
                expVal = 100f;
            }
            if (dispedLevel < levelDistnation && expVal >= 100f)
            {
                ++dispedLevel;
                expVal = 0f;
            }
            Labels["Num_LV"].text = dispedLevel.ToString();
            m_MergeSlider.sliderValue = expVal / 100f;
        }
    }

    public void SetBtnDisp(bool isDisp)
    {
        m_Btn.gameObject.SetActive(isDisp);
    }

    public void SetBtnEnable(bool isEnable)
    {
        m_Btn.SetEnable(isEnable);
        Sprites["Background"].spriteName = (isEnable ? "button_Thick" : "Button_Thick_Gray");
    }

    #endregion

    #region Initiailize

    /// <summary>
    /// Resets labels, sprites, money and both sliders, and hides the second slider. With isScrifice
    /// true, the child UIPanel's local y is set to cfScrificeHeight, keeping its x and z.
    /// </summary>
    private void Init(bool isScrifice)
    {
        InitInternalLabel(false);
        InitInternalSprite();
        // SetMoney writes Labels entries, so it follows the internal label setup.
        SetMoney(0, 0, 0, 0);
        if (m_MergeSlider != null)
        {
            m_MergeSlider.sliderValue = 0f;
        }
        if (m_ReDeathSlider != null)
        {
            m_ReDeathSlider.gameObject.SetActive(false);
            m_ReDeathSlider.sliderValue = 0f;
        }

        if (!isScrifice)
        {
            return;
        }
        var panel = transform.GetComponentInChildren<UIPanel>();
        panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, cfScrificeHeight, panel.transform.localPosition.z);
    }

    #endregion

    private void onOk()
    {
        // With no subscriber the call does nothing.
        if (DidOk != null) DidOk();
    }


}
