/*
 * Finds, trims and strips marker characters, where a marker is any char from U+F400 through U+F4FF
 * as tested by IsMarker. FindMarkers reports each marker through a callback. TrimMarkers removes
 * marker runs only at the two ends, and RemoveMarkers removes them everywhere.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;

using WelreLio.Sys;
using WelreLio._x_x__xx__x_x__xxx_xx_x.__x_x_xx_x_____x__x_xx_;

namespace Ixlerio._x_xx__xxxx_x__x__x___
    {
    public static class MarkerCharacters
        {
        public const uint MarkerFirst = 0x00_F400u; 
        public const uint MarkerLast = 0x00_F4FFu; 

        public const uint SecondMarkerFirst = 0x00_F500u;
        public const uint SecondMarkerLast = 0x00_F5FFu;

        /// <summary>
        /// Calls found once per marker char, passing its index and a length of 1, so adjacent
        /// markers give separate calls.
        /// </summary>
        public static void FindMarkers(string text,
            TargetCharacterTypeFound found)
            {
            for (int i = 0; i < text.Length; i++)
                if (IsMarker(text[i]))
                    found(i, 1);
            }

        /// <summary>
        /// Strips leading markers first, then trailing ones from the shortened string, and returns
        /// null or empty input unchanged. An all-marker string ends up empty: the front loop
        /// consumes all of it, j starts at -1 and becomes 0, which equals the length, so Remove is
        /// skipped.
        /// </summary>
        public static string TrimMarkers(string text)
            {
            if (string.IsNullOrEmpty(text)) return (text);

            int i = 0;
            for (; i < text.Length && IsMarker(text[i]); i++) //trim from the front one character at a time while the condition remains true
                ;
            if (i > text.Length) i = text.Length;

            if (i > 0)
            {
                text = text.Substring(i);
            }

            int j = text.Length - 1;
            for (; j >= 0 && IsMarker(text[j]); j--) //trim from the end one character at a time while the condition remains true
                ;
            // j now points just past the last kept char, so Remove(j) cuts from there to the end.
            j++;
            if (j != text.Length)
                text = text.Remove(j);

            return (text);
            }
        /// <summary>
        /// Copies every non-marker char in order, so markers in the middle are dropped as well.
        /// </summary>
        public static string RemoveMarkers(string text)
            {
            StringBuilder builder = new StringBuilder();

            for (int j = 0; j < text.Length; j++)
                {
                if (!IsMarker(text[j])) builder.Append(text[j]);
                }

            return (builder.ToString());
            }
        /// <summary>
        /// Inclusive range check, with the char widened to uint for both comparisons.
        /// </summary>
        public static bool IsMarker(char c) { return ((c >= MarkerFirst) && !(c > MarkerLast)); }
        }
    }
