/*
 * Finds, trims or strips marker characters, testing each char on its own with IsPrivateUseArea.
 */
using System.Text;
using WelreLio.@__xxxxxxx______xx_xx__xx.@__xx_xxxx__xxx_x___x_xxx;

namespace Ixlerio.Editing;

public static class MarkerChars
{
    public const uint FirstBlockStart = 62464u;

    public const uint FirstBlockEnd = 62719u;

    public const uint SecondBlockStart = 62720u;

    public const uint SecondBlockEnd = 62975u;

    /// <summary>
    /// Reports each marker separately as (index, length 1), so a run of three markers gives three
    /// callbacks.
    /// </summary>
    public static void FindMarkers(string text, TargetCharacterTypeFound callback)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if (IsPrivateUseArea(text[i]))
            {
                callback(i, 1);
            }
        }
    }

    public static string TrimMarkers(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        int i;
        for (i = 0; i < text.Length && IsPrivateUseArea(text[i]); i++)
        {
        }

        if (i > text.Length)
        {
            i = text.Length;
        }

        if (i > 0)
        {
            text = text.Substring(i);
        }

        int num;
        // After the leading markers are cut, scans back from the end. For example, marker, 'a',
        // 'b', marker gives "ab", and a string made only of markers ends up empty.
        for (num = text.Length - 1; num >= 0 && IsPrivateUseArea(text[num]); num--)
        {
        }

        num++;
        if (num != text.Length)
        {
            text = text.Remove(num);
        }

        return text;
    }

    public static string RemoveMarkers(string text)
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            if (!IsPrivateUseArea(text[i]))
            {
                stringBuilder.Append(text[i]);
            }
        }

        return stringBuilder.ToString();
    }

    public static bool IsPrivateUseArea(char c)
    {
        // Only the first block, 62464 to 62719 inclusive, counts; characters in the second block
        // pass through every method here.
        return c >= FirstBlockStart && c <= FirstBlockEnd;
    }
}
