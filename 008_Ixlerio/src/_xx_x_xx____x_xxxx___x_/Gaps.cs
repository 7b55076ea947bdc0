// Names that FontLibrary imports and no file declares: the namespace Ixlerio.workspace, and the class
// Ixlerio.utils.IxlerioUtils that it imports with "using static" (it uses none of its members).
// The real class is the static utilities class Ixlerio.IxlerioUtils (008 src/IxlerioUtils.cs, the fullest of its seven
// copies), not built yet: it waits on the editor engine core (008 part.props); when it builds, this one goes.
namespace Ixlerio.workspace { }

namespace Ixlerio.utils
{
    public static class IxlerioUtils
    {
    }
}
