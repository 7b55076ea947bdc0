// Gap: types that files of WelreLio.Core name and no file declares; their callers use no member of them.
namespace WelreLio.Core
{
    public class ErrorInfo
    {
    }

    // The desktop's PDF commands read the program's current state from here: whether a PDF view has the focus
    // (PdfFitPageCommand shows and checks itself then) and whether the macOS theme is on (PdfShowInFolderCommand).
    public static class Current
    {
        public static bool PdfHasFocus { get; set; }

        public static bool MacOSTheme { get; set; }
    }

    // UserInteractionService raises a notification with these arguments; no caller names a member.
    public class NotificationEventArgs : System.EventArgs
    {
    }

    // The context a core operation runs in; IDataExchangeJob hands it on by name. The blob store contract
    // (Core/Services/ICoreBlobStore) takes it where its other versions take the brain: the brain it runs on.
    public class CoreContext
    {
        public Brain Brain { get; set; }
    }

    // ClientInfo keeps the kind of client by this name; no caller names a member.
    public enum ClientKind
    {
    }

    public class ListEntry
    {
    }

    // EntryDescriptor keeps an entry and its kind by these names.
    public class Entry
    {
    }


    // AttachmentRecord keeps its content's kind, state and flags by these names.
    public enum ContentKind
    {
    }

    public enum ContentState
    {
    }

    public enum ContentFlags
    {
    }

    // LicenseKeyValidator folds the type's number into the key it checks.
    public enum LicenseType
    {
    }
}

namespace WelreLio.Core.Hosting
{
    public enum RunMode
    {
    }
}

namespace WelreLio.Core.Brains.Common
{
    public class LayoutItem
    {
    }
}

namespace WelreLio.Core.DataStore
{
    public enum BrainDataStoreTypes
    {
    }

    // ICoreCache hands these on by name.
    public class BrainChallengeItem
    {
    }

    public class BrainTask
    {
    }
}

namespace WelreLio.Core.DataExchange
{
    // The data exchange jobs log at these levels, naming them DataExchangeLogLevel (alias in DataExchange/DataExchangeNames.cs).
    public enum LogMessageType
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Information = Info,
        Warning = Warn
    }

    // IDataExchangeJob reports its status by this name; no caller names a member.
    public enum JobStatus
    {
    }
}

namespace WelreLio.Core.ImageManager
{
    // IImageManager keys its work by image type and reports its status with these arguments.
    public enum ImageType
    {
    }

    public class ImageManagerStatusEventArgs : System.EventArgs
    {
    }
}

namespace WelreLio.Core
{
    // Gap: the scheme of a brain link that LinkRewriter puts after its link start, declared nowhere. Its value stands
    // nowhere in the tree (a hidden string): left unset, so the link rewriting is blocked.
    public static class LinkConstants
    {
        public static readonly string BrainUrlScheme;
    }
}
