// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
// The position and selection state are also named, unqualified, by Ixlerio.TextEditing.TextSelection.
global using ____xxx_xx__x_x__xxx____ = Ixlerio.TextModel.TextPosition;
global using SelectionStateSnapshot = Ixlerio._x__xx__xx__x_x___xx_x_x.SelectionStateSnapshot;
using System;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    // The text position of this folder (____xxx_xx__x_x__xxx____: line, column, None, Shift, ordering) is the built
    // Ixlerio.TextModel.TextPosition under other names; the name is joined to it above, and what the text
    // model's parts read of it under this folder's names (its line and column, None) is handed on to it
    // (ScrambledTextPositionNames).

    internal static class ScrambledTextPositionNames
    {
        extension(Ixlerio.TextModel.TextPosition)
        {
            public static Ixlerio.TextModel.TextPosition None => Ixlerio.TextModel.TextPosition.None;
        }

        extension(Ixlerio.TextModel.TextPosition position)
        {
            public int Line => position.Line;

            public int Column => position.Column;
        }
    }

    // A selection state as TextSelection.Restore reads it: start, end, caret and the marked range. Also the
    // saved selection that the built Ixlerio.Editing.TextSelection.Restore puts back (its SelectionSnapshot is this).
    public class SelectionStateSnapshot
    {
        public ____xxx_xx__x_x__xxx____ Start;
        public ____xxx_xx__x_x__xxx____ End;
        public ____xxx_xx__x_x__xxx____ Caret;
        public ____xxx_xx__x_x__xxx____ MarkedStart;
        public ____xxx_xx__x_x__xxx____ MarkedEnd;

        public SelectionStateSnapshot()
        {
        }

        // A selection made from a range (start, end, caret), as the text model's table export makes one per cell.
        public SelectionStateSnapshot(__xx___xx_xx_x_____x_xx range)
        {
            Start = range.Start;
            End = range.End;
            Caret = range.Caret;
        }

        // Whether the selection covers a range, and where it starts.
        public bool HasSelection => Start != End;

        public ____xxx_xx__x_x__xxx____ _x_x__x____x_xxx__x_xx => Start;
    }
}

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class LineMarkupReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class LineMarkupGroup : MatchGroup
        {
            public LineMarkupGroup(int index, string value) : base(index, value)
            {
            }

            // The group's index, length and value under the names the line syntax reads.
            public int ___x__x__xx_x_x__x__x_x_ => Index;
            public int _xx_____xx_x_____x__xx_ => Length;
            public string __xxxx___xx_x_x_x_xx__xx => Value;
        }

        public class LineMarkupMatch : MatchResult
        {
            public LineMarkupMatch(params LineMarkupGroup[] groups) : base(groups)
            {
            }

            // The match's groups, index, length and value under the names the line syntax reads.
            public LineMarkupGroup[] _xx_xxx_x_xxxxxxx_x___xx => (LineMarkupGroup[])Groups;
            public int ____xxxxx__x____xx__x_x => Index;
            public int _x_xx__xxxx___x_xxx_x_x_ => Length;
            public string _____xx__xx___xxx__x_x_ => Value;
        }

        internal static string Replace(string text, System.Collections.Generic.List<LineMarkupMatch> matches, System.Func<LineMarkupMatch, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((LineMarkupMatch)match), count, start);
        }
    }
}
