// Gap: the core services that the core's registration (Core/CoreRegistration.cs) registers and that no file
// declares, in the namespaces it names. No built file calls a member of them: the classes alone.
namespace WelreLio.Core
{
    public class CoreEnvironment
    {
    }

    public class EventDispatcher
    {
    }
}

namespace WelreLio.Core.Storage
{
    public class StorageManager
    {
    }
}

namespace WelreLio.Core.Services
{
    public class IndexService
    {
    }

    public class SyncService
    {
    }

    public class BackupService
    {
    }
}

namespace WelreLio.Core.Launching
{
    public class ClientLauncher
    {
    }
}

namespace WelreLio.Assistant
{
    public class AssistantService
    {
    }
}
