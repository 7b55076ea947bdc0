/*
 * Finds, trims and strips marker characters in strings. A marker is any char whose code falls in
 * the inclusive range FirstRangeStart to FirstRangeEnd, as tested by IsMarker. Each string
 * operation scans character by character and relies on IsMarker alone, so changing that test
 * changes all three.
 */
using WelreLio.______x__xxx_x__x__xx_x.__xx_x_xxx__x__x__x__x;

namespace Ixlerio.Editing
{
    public static class MarkerCharacters
    {
        public const uint FirstRangeStart = 62464u;

        public const uint FirstRangeEnd = 62719u;

        public const uint SecondRangeStart = 62720u;

        public const uint SecondRangeEnd = 62975u;

        /// <summary>
        /// Calls found once per marker with its index and a length of 1, so a run of adjacent
        /// markers is reported as separate single-character hits.
        /// </summary>
        public static void FindMarkers(string text, TargetCharacterTypeFound found)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (IsMarker(text[i]))
                {
                    found(i, 1);
                }
            }
        }

        /// <summary>
        /// Removes markers from both ends only, and markers between other characters stay; with M
        /// as a marker, "MMabMcM" becomes "abMc". Null or empty input comes back unchanged.
        /// </summary>
        public static string TrimMarkers(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            int i;
            // The empty loop body leaves i at the first non-marker index, or at text.Length when
            // every char is a marker, which makes the Substring below return an empty string.
            for (i = 0; i < text.Length && IsMarker(text[i]); i++)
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

            // Scans backwards for the last non-marker; when the string is already empty, num
            // starts at -1 and the loop is skipped.
            int num = text.Length - 1;
            for (; num >= 0 && IsMarker(text[num]); num--)
            {
            }

            // Turns the last non-marker index into the cut point; for an empty string it becomes
            // 0, equal to the length, so nothing is removed.
            num++;
            if (num != text.Length)
            {
                text = text.Remove(num);
            }

            return text;
        }

        /// <summary>
        /// Copies every non-marker char in order into a new string, dropping markers anywhere in
        /// the text.
        /// </summary>
        public static string RemoveMarkers(string text)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (!IsMarker(text[i]))
                {
                    stringBuilder.Append(text[i]);
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Both endpoints count, so 62464 and 62719 are markers while 62463 and 62720 are not.
        /// </summary>
        public static bool IsMarker(char c)
        {
            if (c < FirstRangeStart || c > FirstRangeEnd)
            {
                return false;
            }

            return true;
        }
    }
}
