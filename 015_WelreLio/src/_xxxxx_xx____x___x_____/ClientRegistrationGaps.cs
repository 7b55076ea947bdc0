// Gap: five services that the client registration (DesktopServiceRegistrar.cs) registers as singletons and that no file
// declares under any name: its readable copy Desktop/Initializers.cs names them ClientCoordinator, SearchIndexer,
// SearchResultProcessor, SearchIndexUpdater and DataConnectionMonitor, and the other copies of the registration (the
// DesktopServiceRegistration.cs files, ValviDexContainerInitializer.cs) name them under names declared nowhere either.
// The registration only makes them; the files that call their members (ProjectBrainTab.cs, _x_xxx____x___x__x_____x.cs,
// the scrambled ClientLogic copy in 010 that takes the monitor) are not built, so they hold no members yet.
namespace WelreLio.___xxxx____x___x___xx_x_
{
    // ClientCoordinator
    public class ClientCoordinator
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx
{
    // DataConnectionMonitor: the monitor the client database connection is handed (010 __xx_x_xxx___x_xx_____.cs)
    public class DataConnectionMonitor
    {
    }
}

namespace WelreLio.__xx_xx_xxxx___xxx_x_x__
{
    // SearchIndexer
    public class SearchIndexer
    {
    }

    // SearchResultProcessor
    public class SearchResultProcessor
    {
    }

    // SearchIndexUpdater
    public class SearchIndexUpdater
    {
    }
}
