/*
 * Client-wide enumerations for brain status, movement direction, indicator icons, attachment
 * events, brain sorting, sync job stages, and notes, search and tag display preferences.
 */
namespace WelreLio.Client
{
    public enum BrainStatus
    {
        BrainList = -1,
        Unknown = 0,
        /// <summary>
        /// None is an alias of Unknown, so both equal 0, and BrainList sits below them at -1.
        /// </summary>
        None = Unknown,
        /// <summary>
        /// Numbering resumes after the alias: Remote is 1, Synced 2, Local 3.
        /// </summary>
        Remote,
        Synced,
        Local
    }

    public enum Direction
    {
        Undefined = 0,
        Up,
        Down
    }

    public enum IndicatorIconType
    {
        Undefined = 0,
        Private,
        Notes,
        Event
    }

    public enum AttachmentEventType
    {
        Created,
        Deleted,
        Modified
    }

    public enum BrainsSortCriterias
    {
        LastAccessed,
        Name
    }

    public enum ClientSyncJobStatus
    {
        /// <summary>
        /// Stages start at 1, so a default 0 matches no named stage; Finished is 11.
        /// </summary>
        Pending = 1,
        Negotiating,
        CreatingLocalDelta,
        UploadingLocalDelta,
        WaitingForRemoteDelta,
        DownloadingRemoteDelta,
        MergingLocally,
        WaitingForRemoteMerge,
        CommittingSyncPoints,
        Finalizing,
        Finished
    }

    public enum NotesMentionedThoughtNamesPreferences
    {
        None = 0,
        IgnoreCommonWords,
        All,
        ShowHowReferenced
    }

    public enum NotesShowIcon
    {
        Hide = 0,
        Above,
        Below,
        Inline,
        DisplayEmotions
    }

    public enum SearchKinds
    {
        All = 0,
        ThoughtsTypes,
        Tags,
        AllExceptLinksAndEvents
    }

    public enum TagPresentPreferences
    {
        Never = 0,
        OnHover,
        Always,
        Tokenized,
        TokenizedByColor
    }
}
