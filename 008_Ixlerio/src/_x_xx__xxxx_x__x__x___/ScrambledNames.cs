// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    // The type the built DataPoint names (its Style); the five positions that SelectionState.CopyFrom read of it
    // (a copy's saved selection: the built one is Ixlerio.Editing.TextSelection with its SelectionSnapshot) are gone.
    public class _xx__xxx_xx_x___xx_xxx__
    {
    }
}

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class ImageLinkReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class ImageLinkGroup : MatchGroup
        {
            public ImageLinkGroup(int index, string value) : base(index, value)
            {
            }
        }

        public class ImageLinkMatch : MatchResult
        {
            public ImageLinkMatch(params ImageLinkGroup[] groups) : base(groups)
            {
            }
        }

        internal static string ___xxx_x___x_x___x_xxx_x(string text, System.Collections.Generic.List<ImageLinkMatch> matches, System.Func<ImageLinkMatch, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((ImageLinkMatch)match), count, start);
        }
    }
}
