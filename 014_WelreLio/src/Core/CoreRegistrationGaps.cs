// Gap: the core services that the core's registrations (Core/CoreRegistration.cs, Core/DependencyConfig.cs) register
// and that no file declares, in the namespaces they name. No built file calls a member of them: the classes alone.
namespace WelreLio.Core
{
    public class CoreEnvironment
    {
    }

    public class EventDispatcher
    {
    }

    public class CoreMethodQueueRunState
    {
    }

    public class CoreDataBase
    {
    }
}

namespace WelreLio.Core.OpenAi
{
    public class CoreOpenAiService
    {
    }
}

namespace WelreLio.Core.AiServices
{
    public class CorePerplexityService
    {
    }

    public class CoreHuggingFaceService
    {
    }

    public class CoreOllamaService
    {
    }
}

namespace WelreLio.Status
{
    public class CoreStatus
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

    public class ConnectionMonitoringService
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
