/*
 * Applies span edits to a string in list order: each removes Length characters at Start, inserts
 * Text there, then shifts later edits by the length change.
 */
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.Editing;

public class TextReplacement {
    public int Start;
    public int Length;
    public string Text;

    public TextReplacement(int start, int length, string text) {
        Start = start;
        Length = length;
        Text = text;
    }

    public void ShiftAfter(TextReplacement previous) {
        // Only strictly later starts move; replacing 3 characters with 5 turns a later Start of 10
        // into 12. The list's objects are changed in place.
        if (Start > previous.Start)
            Start += (previous.Text?.Length ?? 0) - previous.Length;
    }

    public static string ApplyAll(string source, List<TextReplacement> replacements) {
        StringBuilder builder = new StringBuilder(source);
        for (int i = 0; i < replacements.Count; ++i) {
            TextReplacement replacement = replacements[i];
            if (replacement.Length > 0)
                builder.Remove(replacement.Start, replacement.Length);
            if (!string.IsNullOrEmpty(replacement.Text))
                builder.Insert(replacement.Start, replacement.Text);
            for (int j = i + 1; j < replacements.Count; ++j)
                replacements[j].ShiftAfter(replacement);
        }
        return builder.ToString();
    }
}
