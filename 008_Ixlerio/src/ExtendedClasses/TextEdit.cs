/*
 * Describes replacements as a position, a removal length and inserted text, and applies a list of
 * them to one string in order.
 */
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.ExtendedClasses
{
    public class TextEdit
    {
        public int Position;
        public int Length;
        public string Text;
        public TextEdit(int position, int length, string text)
        {
            this.Position = position;
            this.Length = length;
            this.Text = text;
        }
        public void ShiftAfter(TextEdit other)
        {
            // Only edits starting strictly after the other move; an edit at the same position
            // stays put and lands before the inserted text.
            if (this.Position > other.Position)
            {
                this.Position += (other.Text == null ? 0 : other.Text.Length) - other.Length;
            }
        }
        /// <summary>
        /// Positions refer to the original text and are shifted in place, so the list's edits
        /// change: for "abcdef" with (1,2,"XYZ") then (4,1,null), the second moves to 4 + 3 - 2 = 5
        /// and removes 'e', giving "aXYZdf".
        /// </summary>
        public static string ApplyEdits(string text, List<TextEdit> edits)
        {
            StringBuilder result = new StringBuilder(text);
            for (int i = 0; i < edits.Count; i++)
            {
                TextEdit edit = edits[i];
                if (edit.Length > 0)
                {
                    result.Remove(edit.Position, edit.Length);
                }
                if (string.IsNullOrEmpty(edit.Text) == false)
                {
                    result.Insert(edit.Position, edit.Text);
                }
                for (int j = i + 1; j < edits.Count; j++)
                {
                    edits[j].ShiftAfter(edit);
                }
            }
            return result.ToString();
        }
    }
}
