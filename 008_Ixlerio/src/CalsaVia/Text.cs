using System;
using System.Collections.Generic;
using System.Text;

using WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_;

namespace CalsaVia {
    /// <summary>
    /// Misc string methods.
    /// </summary>
    public static class Text {
        //Line character range.
        public const UInt32 LineCharFirst = 0xF400;
        public const UInt32 LineCharLast = 0xF4ff;

        //Generic character range.
        public const UInt32 GenericCharFirst = 0xF500;
        public const UInt32 GenericCharLast = 0xF5ff;

        /// <summary>
        /// Find line characters in the given text, with values from 0xF400-0xF4ff.
        /// </summary>
        public static void FindLineCharacters(String text, TargetCharacterTypeFound found) {
            for (int i = 0; i < text.Length; i++) {
                if (IsLineCharacter(text[i])) {
                    found(i, 1);
                }
            }
        }

        /// <summary>
        /// Strip out line characters from the start and the end of the text.
        /// </summary>
        public static String TrimLineCharacters(String text) {
            if (String.IsNullOrEmpty(text)) {
                return text;
            }
            Int32 start = 0;
            while (start < text.Length && IsLineCharacter(text[start])) {
                start++;
            }
            if (start > text.Length) {
                start = text.Length;
            }
            if (start > 0) {
                text = text.Substring(start);
            }
            Int32 end = text.Length - 1;
            while (end >= 0 && IsLineCharacter(text[end])) {
                end--;
            }
            end++;
            if (end != text.Length) {
                text = text.Remove(end);
            }
            return text;
        }

        /// <summary>
        /// Remove all line characters (character range 0xF4).
        /// </summary>
        public static String RemoveLineCharacters(String text) {
            StringBuilder builder = new StringBuilder();
            for (Int32 i = 0; i < text.Length; i++) {
                if (!IsLineCharacter(text[i])) {
                    builder.Append(text[i]);
                }
            }
            return builder.ToString();
        }

        public static Boolean IsLineCharacter(Char c) {
            return c >= LineCharFirst && c <= LineCharLast;
        }
    }
}
