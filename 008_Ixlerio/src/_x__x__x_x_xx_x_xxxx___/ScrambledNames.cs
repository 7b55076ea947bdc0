// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
using System;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    // The text position of this folder (__x_xx_x_xx___x__x____xx: line, column, None, ordering, the shifts for a deletion and an
    // insertion) is the built Ixlerio.TextModel.TextPosition under other names, which its
    // callers name.

    // Base of MarkdownDynamicScripts: Ixlerio.TextModel.MatchReplacer under the names this folder's callers give it: its match,
    // its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class DynamicScriptReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class DynamicScriptGroup : MatchGroup
        {
            public DynamicScriptGroup(int index, string value) : base(index, value)
            {
            }
        }

        public class DynamicScriptMatch : MatchResult
        {
            public DynamicScriptMatch(DynamicScriptGroup[] groups) : base(groups)
            {
            }
        }

        internal static string _x___x__xxx__xxxx_xxxxx(string text, System.Collections.Generic.List<DynamicScriptMatch> matches, System.Func<DynamicScriptMatch, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((DynamicScriptMatch)match), count, start);
        }
    }
}
