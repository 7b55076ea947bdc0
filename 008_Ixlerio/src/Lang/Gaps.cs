// Types that the Lang files name and no file declares.
namespace Ixlerio.Lang
{
    /// <summary>A nested failure of an evaluation (EvalFailure.Children).</summary>
    public class ParseFailure
    {
    }
}

namespace Ixlerio.Tokens
{
    /// <summary>A token as ObtainedToken records it.</summary>
    public class Token
    {
    }
}
