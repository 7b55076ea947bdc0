// Gaps: the types that IClientLogic (Client/IClientLogic.cs) names in its members and that no file of the tree declares
// under any name: results of the brain-access setup and of a closing client, a client's brain info, the subject lists of
// TryParseSubjects, the reload mode, the brain event kind, the brain filter settings, the purge result and the sync
// history record. The callers only name them (no member is read or set), so they carry no members. They stand in the
// namespaces that only IClientLogic imports, so they hide no same-named type from the other files of WelreLio.Client.
namespace WelreLio.Client.BrainAccess
{
    public class BrainAccessSetupResult
    {
    }
}

namespace WelreLio.Client.Clients
{
    public class ClientBrainInfo
    {
    }

    public class ClosingClientResult
    {
    }

    public class BrainConnection
    {
    }

    public class BrainCommand
    {
    }

    public enum BrainEventKind
    {
    }

    public class BrainFilter
    {
        public class Settings
        {
        }
    }

    public class Subject
    {
    }

    public class CurrentSubject
    {
    }

    public class EditAttachmentSecondaryRefsResult
    {
    }

    public class PurgeResult
    {
    }

    public enum ReloadMode
    {
    }

    public class SyncRecord
    {
    }
}
