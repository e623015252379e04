/*
 * Checks text against a list of banned words, with an optional whole-word mode that rejects a
 * match when a Latin letter touches either end of it. isNGWord walks the list and stops at the
 * first entry that IsComparisonWord matches. IsComparisonWord finds the word with culture-aware
 * search and uses IsWord to test the characters next to the match.
 */
namespace ZALDENEX.Net
{
    using System;

    public static class ZALDENEXParams
    {
        public static bool IsWord(string code)
        {
            System.Globalization.CompareInfo ci = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
            // Returns true when code appears inside the lowercase alphabet, ignoring case and
            // width. For a single character this means any Latin letter, including upper-case and
            // full-width forms.
            if (ci.IndexOf("abcdefghijklmnopqrstuvwxyz", code, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreWidth) >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsComparisonWord(int wordFlag, string src, string value)
        {
            System.Globalization.CompareInfo ci = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
            int index = ci.IndexOf(src, value, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreKanaType | System.Globalization.CompareOptions.IgnoreWidth);
            int last = index + value.Length;
            if (index < 0)
                return false;
            // With wordFlag 1, src "classic" and value "ass" match at index 2 but are rejected
            // because src[1] is 'l'. In "an ass!" the neighbours are a space and '!', so it
            // matches.
            if (wordFlag == 1)
            {
                if (index > 0)
                {
                    if (ZALDENEXParams.IsWord(string.Empty + src[index - 1]))
                    {
                        return false;
                    }
                }
                if (last < src.Length)
                {
                    if (ZALDENEXParams.IsWord(string.Empty + src[last]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static bool isNGWord(string str, Tm_ngword_text_list[] list)
        {
            // The first matching entry decides, an empty list returns false, and a null list
            // throws on the foreach.
            foreach (var v in list)
            {
                if (IsComparisonWord(v.is_word_check, str, v.ng_word))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool isNGWord(string str)
        {
            var list = ZALDENEXApp.SharedInstance.ParamManager.GetTmNgWordTextList();
            return isNGWord(str, list);
        }
    }
}
