// Types that the Travel files name and no file declares.
namespace Ixlerio.Travel
{
    /// <summary>A relay window of a travel frame (TravelFrame.RelayWindows).</summary>
    public class RelayWindow
    {
    }
}

namespace Ixlerio.Storage
{
    /// <summary>A storage controller (TravelFrameFile.Database/Account).</summary>
    public class StorageController
    {
    }
}
