/*
 * Extensions on UILabel that re-run localization through an attached UILocalize, count rendered
 * lines, estimate the label's size, and count characters the dynamic font cannot draw.
 */
using UnityEngine;

public static class UILabelExtension
{
    public static void Localize( this UILabel label, string key = "" )
    {
        UILocalize local = label.GetComponent<UILocalize>();
        if ( local == null )
            return;

        if ( string.IsNullOrEmpty( key ) == false )
            local.key = key;

        // The component is enabled only for this call, and its prior state is restored afterwards.
        bool enabled_backup = local.enabled;
        local.enabled = true;
        local.Localize();

        local.enabled = enabled_backup;
    }

    public static int GetLineNum(this UILabel label)
    {
        return UILabel.GetLineNum(label.processedText);
    }

    public static Vector2 GetLabelRealScale(this UILabel label, int line = 0)
    {
        Vector2 labelScale = Vector2.zero;

        labelScale.x = label.lineWidth;

        // A line value of 0 means the height comes from the processed text; for example, 3 lines
        // at scale y 20 give 60.
        if (line == 0)
        {
            labelScale.y = GetLineNum(label) * label.transform.localScale.y;
        }
        else
        {
            labelScale.y = line * label.transform.localScale.y;
        }

        return labelScale;
    }

    /// <summary>
    /// 返回没有渲染出来的字符(不能显示出来的字符)个数
    /// </summary>
    public static int GetUndispCodeNum(this UILabel label)
    {
        if (label == null)
            return 0;
        var charCount = 0;
        CharacterInfo info;

        bool bfind = false;

        for (int i = 0, imax = label.processedText.Length; i < imax; ++i)
        {
            char ch = label.processedText[i];
            bfind = label.font.dynamicFont.GetCharacterInfo(ch, out info, label.font.dynamicFontSize, label.font.dynamicFontStyle);
            // A character counts if the font has no info for it or its glyph width is zero.
            if (!bfind || info.width == 0)
            {
                charCount++;
            }
        }

        return charCount;
    }
}
