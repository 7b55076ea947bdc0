// Names that FontLibrary imports and no file declares: the namespace Ixlerio.workspace, and the class
// Ixlerio.utils.IxlerioUtils that it imports with "using static" (it uses none of its members).
namespace Ixlerio.workspace { }

namespace Ixlerio.utils
{
    public static class IxlerioUtils
    {
    }
}
