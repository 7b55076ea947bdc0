// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
using System;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    // Where a document change comes from, as the document's insert methods and change events carry it
    // (user input, the other insert forms, a change raised for one branch). The built caller
    // (__________x____x__xx__x.6.cs) only names the type; the members come with the callers that name them.
    public enum DocumentChangeSource
    {
    }
    // The text position of this folder (___x__x_xx__x_____x__x_: line, column, None, Shift, ordering) is
    // the built Ixlerio.TextModel.TextPosition under other names, which its callers name.

    // The type the built sheet's action record names (its action arguments); the five positions that
    // SelectionState.CopyFrom read of it (a copy's saved selection: the built one is Ixlerio.Editing.TextSelection with
    // its SelectionSnapshot) are gone.
    public class __x____x_x__x__x_xxx_x__
    {
    }

    // Base of this folder's markdown finders (_xxx______x_x_x_x___x): a match of groups (group 0 is the
    // whole match) and the replacement of a list of matches in a text; member names as the callers write them.
    public class MarkdownFinderBase
    {
        public class MarkdownFinderGroup
        {
            public readonly int Index;
            public readonly string Value;

            public MarkdownFinderGroup(int index, string value)
            {
                Index = index;
                Value = value;
            }
        }

        public class MarkdownFinderMatch
        {
            public readonly MarkdownFinderGroup[] Groups;

            public MarkdownFinderMatch(MarkdownFinderGroup[] groups)
            {
                Groups = groups;
            }

            public int Index => Groups[0].Index;
            public string Value => Groups[0].Value;
            public int Length => Value.Length;
        }

        // Replaces the matches that start at or after offset, in order, at most limit of them (all if negative).
        protected static string Replace(string text, System.Collections.Generic.List<MarkdownFinderMatch> matches,
            Func<MarkdownFinderMatch, string> replacer, int limit, int offset)
        {
            var sb = new System.Text.StringBuilder();
            int pos = 0, count = 0;
            foreach (var match in matches)
            {
                if (match.Index < offset || match.Index < pos)
                    continue;
                if (limit >= 0 && count >= limit)
                    break;
                sb.Append(text, pos, match.Index - pos).Append(replacer(match));
                pos = match.Index + match.Length;
                count++;
            }
            return sb.Append(text, pos, text.Length - pos).ToString();
        }
    }
}
