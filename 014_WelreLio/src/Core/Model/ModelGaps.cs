// Gap: enums of WelreLio.Core.Model that the core's files use and no file declares; members as called there.
namespace WelreLio.Core.Model
{
    // ResultBase: a new result is Ok; SetError makes it Error.
    public enum ResultStatus
    {
        Ok,
        Error,
    }

    // The exporters and importers: whether an attachment's file went into the package, and why not.
    public enum AttachmentFileState
    {
        Included,
        ExcludedLight,
        ExcludedMissing,
    }

    // NotificationObjectInstruction: what a notification points at.
    public enum CorpuscleType
    {
        Thought,
        ThoughtConnection,
    }

    // UnhandledWarningException / UserInteractionService: the warnings the user gets.
    public enum WarningType
    {
        FileAttachments,
        FileAttachmentsMovedToDesktop,
        MultipleAttachments,
        TypesAndTags,
    }

    // RootedPath: what a path is rooted at.
    public enum PathRoot
    {
        Absolute,
        Relative,
        Data,
    }

    // ICoreBlobStore.AddAttachment and the 015 attachment commands: where an added attachment came from.
    public enum AttachmentOrigin
    {
        None,
        Inbox,
    }
}
