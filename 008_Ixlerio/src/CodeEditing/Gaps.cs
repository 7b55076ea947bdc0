// Types that FoldHider names and no file declares.
namespace Ixlerio.CodeEditing
{
    /// <summary>Who asked for lines to be held (FoldHider counts the requests per requester).</summary>
    public class FilterRequester
    {
    }

    /// <summary>One request to hold (mAdd) or release lines, by its requester.</summary>
    public class LineFilter
    {
        public FilterRequester mRequester;
        public bool mAdd;
    }
}
