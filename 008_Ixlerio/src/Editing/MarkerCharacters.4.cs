/*
 * Finds, strips and removes marker characters, which are the chars whose code falls between
 * MarkerRangeStart and MarkerRangeEnd inclusive. Every method tests chars through IsMarker, so
 * changing that one test changes them all. FindMarkers reports matches through a callback,
 * TrimMarkers cuts them from both ends only, and RemoveMarkers drops them everywhere.
 */
namespace Ixlerio.Editing
{
    public static class MarkerCharacters
    {
        public const uint MarkerRangeStart = 0xF400;
        public const uint MarkerRangeEnd = 0xF6FF;
        public const uint SecondaryRangeStart = 0xF700;
        public const uint SecondaryRangeEnd = 0xF9FF;

        /// <summary>
        /// Calls found once per marker char with its index and a length of 1, so a run of adjacent
        /// markers gives one call per char.
        /// </summary>
        public static void FindMarkers(string text, WelreLio.__xxx___xx_x_x____xx_.______xxxx_x_x___x___x_.TargetCharacterTypeFound found)
        {
            for (int index = 0; index < text.Length; index++)
            {
                if (IsMarker(text[index]))
                {
                    found(index, 1);
                }
            }
        }

        public static string TrimMarkers(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            int start = 0;
            for (; start < text.Length && IsMarker(text[start]); start++)
            {
            }
            if (start > text.Length)
            {
                start = text.Length;
            }
            if (start > 0)
            {
                text = text.Substring(start);
            }
            int end = text.Length - 1;
            for (; end >= 0 && IsMarker(text[end]); end--)
            {
            }
            end++;
            if (end != text.Length)
            {
                text = text.Remove(end);
            }
            return text;
        }

        /// <summary>
        /// Keeps the non-marker chars in their order and returns a new string even when nothing was
        /// removed.
        /// </summary>
        public static string RemoveMarkers(string text)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int index = 0; index < text.Length; index++)
            {
                if (!IsMarker(text[index]))
                {
                    builder.Append(text[index]);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Only the first range is tested, so chars in SecondaryRangeStart..SecondaryRangeEnd are
        /// not markers here.
        /// </summary>
        public static bool IsMarker(char character)
        {
            return (character >= MarkerRangeStart) && (character <= MarkerRangeEnd);
        }
    }
}
