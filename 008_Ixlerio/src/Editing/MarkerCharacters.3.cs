/*
 * Finds, strips and removes marker characters in strings, where a marker is any character whose
 * code lies in the first of two fixed code ranges. FindMarkers walks the text and hands each
 * marker's index to a callback. TrimMarkers removes markers only at the two ends, and
 * RemoveMarkers removes them everywhere. Every method tests characters through IsMarker, which
 * checks only FirstRangeStart through FirstRangeEnd.
 */
using System;
using System.Text;
using WelreLio.__xxxxxxx_xx_x_x_xxx_x__.__x_xxxxxxx_xxxx_xx___x_;

namespace Ixlerio.Editing {
    public static class MarkerCharacters {
        /// <summary>
        /// Each range spans 256 consecutive codes (0xF400–0xF4FF and 0xF500–0xF5FF), and both
        /// bounds are inclusive.
        /// </summary>
        public const UInt32 FirstRangeStart = 62464;
        public const UInt32 FirstRangeEnd = 62719;
        public const UInt32 SecondRangeStart = 62720;
        public const UInt32 SecondRangeEnd = 62975;

        /// <summary>
        /// Calls onFound once per marker, in ascending index order, with a length of 1 because each
        /// marker is a single char; a null text throws on text.Length.
        /// </summary>
        public static void FindMarkers(String text,
                                       TargetCharacterTypeFound onFound) {
            for (int index = 0;
                index < text.Length;
                index++) {
                if (IsMarker(text[index]))
                    onFound(index, 1);
            }
        }

        /// <summary>
        /// Null or empty input is returned unchanged. An all-marker string becomes empty: start
        /// reaches Length, Substring(Length) gives "", and end then runs from -1 back to 0.
        /// </summary>
        public static String TrimMarkers(String text) {
            if (String.IsNullOrEmpty(text))
                return text;

            Int32 start = 0;
            while ((start < text.Length) &&
                   (IsMarker(text[start])))
                ++start;
            if (start > text.Length)
                start = text.Length;
            if (start > 0)
                text = text.Substring(start);

            Int32 end = text.Length - 1;
            while ((end >= 0) &&
                   (IsMarker(text[end])))
                --end;
            ++end;
            if (end != text.Length)
                text = text.Remove(end);
            return text;
        }

        public static String RemoveMarkers(String text) {
            // Builds a new string in a single pass even when no markers are present; a null text
            // throws.
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < text.Length; index++) {
                if (!IsMarker(text[index]))
                    builder.Append(text[index]);
            }
            return builder.ToString();
        }

        public static bool IsMarker(char character) {
            return (character >= FirstRangeStart) &&
                   (character <= FirstRangeEnd);
        }
    }
}
