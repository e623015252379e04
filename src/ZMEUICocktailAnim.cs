/*
 * Pops a "+N" label over a stat that a cocktail raised. The label grows from nothing to its prefab
 * scale, then fades out and calls back. Update drives a small state machine: eWait idles, eDisplay
 * scales the label over DISP_ANIM_TIME, and eKeep fades it over KEEP_ANIM_TIME. After the fade it
 * hides the label, returns to eWait and fires m_DidEnd. Init must run once first, since it caches
 * the child label and the base position, scale and color that every later step reuses.
 */
using System;
using UnityEngine;

public class ZMEUICocktailAnim : MonoBehaviour
{
    #region Enums
	private enum EStep
    {
        eWait,
        eDisplay,
        eKeep
    }
    #endregion

	#region Define

    /// <summary>
    /// Offsets from the label's base position: one column to the right and one row down.
    /// </summary>
    private const float EM_BASE_MOVE_X = 245f;
    private const float EM_BASE_MOVE_Y = -40f;

    private const float DISP_ANIM_TIME = 0.5f;
    private const float KEEP_ANIM_TIME = 0.5f;

    #endregion

    #region Events

    public Action m_DidEnd;

    #endregion

	#region Members

    /// <summary>
    /// Guards Init so the base values are captured only once, from the label's untouched state;
    /// Update also idles until this is set.
    /// </summary>
    private bool m_Init;
    private EStep m_Step;

    private float m_Time;

    private UILabel m_UILabel_Empower_Num;

    private Vector3 m_Empower_Num_BasePos = new Vector3();
    private Vector3 m_Empower_Num_BaseScale = new Vector3();
    private Color m_Empower_Num_BaseColor = new Color();

	#endregion

    // ========================================================================
    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        if (m_Init)
        {
            return;
        }
        m_Step = EStep.eWait;

        m_UILabel_Empower_Num = transform.FindChild("Empower_Num").gameObject.GetComponent<UILabel>();
        m_UILabel_Empower_Num.enabled = false;

        m_Empower_Num_BasePos = m_UILabel_Empower_Num.transform.localPosition;
        m_Empower_Num_BaseScale = m_UILabel_Empower_Num.transform.localScale;
        m_Empower_Num_BaseColor = m_UILabel_Empower_Num.color;

        m_Init = true;
    }

    // ========================================================================
    /// <summary>
    /// 能力値上昇アニメ設定
    /// </summary>
    public void SetDispEmPowerNum(CocktailDefine.EStatus status, int riseVal, Action didEnd)
    {
        // A rise of zero or less shows nothing and never calls didEnd, so anyone waiting on the
        // callback must handle that case.
        if (riseVal <= 0)
        {
            return;
        }

        // Calling again mid-animation restarts it and replaces the callback, so the earlier didEnd
        // never fires.
        m_DidEnd = didEnd;

        //座標設定
        SetEmPowerPos(status);

        //初期化
        m_UILabel_Empower_Num.enabled = true;
        // Zero scale keeps the text invisible until Display grows it.
        m_UILabel_Empower_Num.transform.localScale = new Vector3(0, 0, 1f);

        //更新
        m_UILabel_Empower_Num.text = "+" + riseVal.ToString();
        m_UILabel_Empower_Num.enabled = true;
        // Restores the full base color, undoing the fade from any earlier run.
        m_UILabel_Empower_Num.color = m_Empower_Num_BaseColor;

        SoundMng.Inst.SE.Play(SoundDefine.SE.SND3009, false, false);

        m_Time = 0.0f;
        m_Step = EStep.eDisplay;
    }

    // ========================================================================
    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        if (!m_Init)
        {
            return;
        }

        switch (m_Step)
        {
            case EStep.eWait:
                break;
            case EStep.eDisplay:
                Display();
                break;
            case EStep.eKeep:
                Keep();
                break;
        }
    }

    // ========================================================================
    /// <summary>
    /// 出現処理
    /// </summary>
    private void Display()
    {
        m_Time += Time.deltaTime;

        if (m_Time > DISP_ANIM_TIME)
        {
            m_Time = 0.0f;
            m_Step = EStep.eKeep;
        }
        else
        {
            // Growth is linear: at m_Time 0.25 of 0.5, the label is at half its base scale.
            var scaleX = m_Empower_Num_BaseScale.x * (m_Time / DISP_ANIM_TIME);
            var scaleY = m_Empower_Num_BaseScale.y * (m_Time / DISP_ANIM_TIME);

            m_UILabel_Empower_Num.transform.localScale = new Vector3(scaleX, scaleY, 1f);
        }
    }

    // ========================================================================
    /// <summary>
    /// 持続中
    /// </summary>
    private void Keep()
    {
        m_Time += Time.deltaTime;

        if (m_Time > KEEP_ANIM_TIME)
        {
            m_UILabel_Empower_Num.enabled = false;

            m_Time = 0.0f;
            m_Step = EStep.eWait;

            // The label is hidden and the state is back to eWait before the callback, so the
            // callback can start a new animation.
            if (m_DidEnd != null)
            {
                m_DidEnd();
            }
        }
        else
        {
            // Alpha falls linearly from 1 to 0 whatever the base alpha is. At m_Time 0.25, rate is
            // 0.5 and alpha is 0.5.
            var rate = 1f * (m_Time / KEEP_ANIM_TIME);
            var alpha = 1f - rate;

            var baseCol = m_Empower_Num_BaseColor;
            m_UILabel_Empower_Num.color = new Color(baseCol.r, baseCol.g, baseCol.b, alpha);
        }
    }

    // ========================================================================
    /// <summary>
    /// EmPower表示座標の設定
    /// </summary>
    private void SetEmPowerPos(CocktailDefine.EStatus status)
    {
        var x = m_Empower_Num_BasePos.x;
        var y = m_Empower_Num_BasePos.y;
        var z = m_Empower_Num_BasePos.z;

        // HP keeps the base spot and MP moves one column right. Atk and Def sit one row (-40)
        // down, and Spd and Int two rows (-80) down. Any other status stays at the base position.
        switch (status)
        {
            case CocktailDefine.EStatus.eHP:
                break;
            case CocktailDefine.EStatus.eMP:
                x += ZMEUICocktailAnim.EM_BASE_MOVE_X;
                break;
            case CocktailDefine.EStatus.eAtk:
                y += ZMEUICocktailAnim.EM_BASE_MOVE_Y;
                break;
            case CocktailDefine.EStatus.eDef:
                x += ZMEUICocktailAnim.EM_BASE_MOVE_X;
                y += ZMEUICocktailAnim.EM_BASE_MOVE_Y;
                break;
            case CocktailDefine.EStatus.eSpd:
                y += -80f; //速さはHP情報と被っているので調整
                break;
            case CocktailDefine.EStatus.eInt:
                x += ZMEUICocktailAnim.EM_BASE_MOVE_X;
                y += -80f;  //速さはHP情報と被っているので調整
                break;
        }

        //ラベル座標の更新
        m_UILabel_Empower_Num.transform.localPosition = new Vector3(x, y, z);
    }
}
