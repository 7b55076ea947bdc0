/*
 * Gathers many small enumerations used across the model. Each member has an explicit number, so
 * stored or exchanged numbers stay fixed whatever the declaration order. Some enums mark every
 * member with UmbraPreserve and others mark none. Several start at 1 rather than 0, which matters
 * because default(T) for any enum is 0. A fresh field of such a type then holds a value with no
 * named member, and Enum.IsDefined returns false for it.
 */
using WelreLio.Attributes;

namespace WelreLio.Core.Model
{
    public enum PathKind
    {
        Relative = 0,
        Absolute = 1,
        Url = 2,
    }

    /// <summary>
    /// Starts at 1, so an unassigned MatchMode is 0 and matches none of the three modes.
    /// </summary>
    public enum MatchMode
    {
        Exact = 1,
        StartsWith = 2,
        Contains = 3,
    }

    /// <summary>
    /// None is 0, so the default value is the named no-anchor case.
    /// </summary>
    public enum AnchorPosition
    {
        None = 0,
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
    }

    public enum ImportStage
    {
        None = 0,
        Preparing = 1,
        Reading = 2,
        Writing = 3,
        Finished = 4,
    }

    public enum ClientPlatform
    {
        [UmbraPreserve] Windows = 1,
        [UmbraPreserve] MacOs = 2,
        [UmbraPreserve] Android = 3,
        [UmbraPreserve] Ios = 4,
    }

    /// <summary>
    /// BrainInUnknownState is -1 and the rest run from 1 to 11, so 0, the default, names no reason.
    /// Enum.GetValues sorts by unsigned magnitude and therefore lists the -1 member last.
    /// </summary>
    public enum SyncErrorReason
    {
        [UmbraPreserve] BrainInUnknownState = -1,
        [UmbraPreserve] TimeDifference = 1,
        [UmbraPreserve] Unauthorized = 2,
        [UmbraPreserve] MinimumClientVersion = 3,
        [UmbraPreserve] BrainIsDeleting = 4,
        [UmbraPreserve] BrainIsBackingUp = 5,
        [UmbraPreserve] BrainIsAssigningNewGUID = 6,
        [UmbraPreserve] BrainIsDeletingPreviousRestore = 7,
        [UmbraPreserve] TeamBrainServicesRequired = 8,
        [UmbraPreserve] ProServicesRequired = 9,
        [UmbraPreserve] SyncRestriction = 10,
        [UmbraPreserve] SyncServicesUnavailable = 11,
    }

    public enum VisibilityState
    {
        Hidden = 0,
        Visible = 1,
    }

    public enum Priority
    {
        Low = 1,
        Normal = 2,
        High = 3,
    }

    /// <summary>
    /// Has a single member, Google at 1, and leaves 0 without a name.
    /// </summary>
    public enum CalendarProvider
    {
        [UmbraPreserve] Google = 1,
    }

    public enum RelationKind
    {
        None = 0,
        Child = 1,
        Parent = 2,
        Jump = 3,
    }

    public enum ToggleState
    {
        Off = 0,
        On = 1,
    }

    /// <summary>
    /// Zero is ClientUpload, so an unset value reads as an upload package.
    /// </summary>
    public enum SyncPackageType
    {
        [UmbraPreserve] ClientUpload = 0,
        [UmbraPreserve] ClientDownload = 1,
        [UmbraPreserve] Delta = 2,
    }

    public enum ConflictResolution
    {
        None = 0,
        KeepLocal = 1,
        KeepRemote = 2,
    }

    /// <summary>
    /// Undefined is 0, so the default value is the explicit undefined kind.
    /// </summary>
    public enum ThoughtKind
    {
        [UmbraPreserve] Undefined = 0,
        [UmbraPreserve] Normal = 1,
        [UmbraPreserve] Type = 2,
        [UmbraPreserve] Event = 3,
        [UmbraPreserve] Tag = 4,
        [UmbraPreserve] System = 5,
    }

    public enum RecurrenceFrequency
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Yearly = 4,
        Custom = 5,
    }

    public enum PromptBehavior
    {
        [UmbraPreserve] Never = 1,
        [UmbraPreserve] Always = 2,
    }

    public enum SizeMode
    {
        Small = 1,
        Medium = 2,
        Large = 3,
    }

    public enum ExportFormat
    {
        Text = 1,
        Html = 2,
        Markdown = 3,
        Json = 4,
        Xml = 5,
    }

    public enum ActivityType
    {
        Created = 1,
        Modified = 2,
        Deleted = 3,
        Linked = 4,
        Unlinked = 5,
        Forgotten = 6,
        Remembered = 7,
        Renamed = 8,
        Moved = 9,
        Restored = 10,
    }

    /// <summary>
    /// Only 2 and 4 are named. Any other number cast to this type, 0 included, is not a defined
    /// member.
    /// </summary>
    public enum ItemType
    {
        [UmbraPreserve] Thought = 2,
        [UmbraPreserve] Attachment = 4,
    }

    /// <summary>
    /// Undefined is 0, so an unset access mode is neither read-only nor read-write.
    /// </summary>
    public enum AccessMode
    {
        [UmbraPreserve] Undefined = 0,
        [UmbraPreserve] ReadOnly = 1,
        [UmbraPreserve] ReadWrite = 2,
    }

    public enum MergeResult
    {
        None = 0,
        Merged = 1,
        Conflict = 2,
    }

    public enum AttachmentInclusion
    {
        [UmbraPreserve] Included = 1,
        [UmbraPreserve] ExcludedLight = 2,
        [UmbraPreserve] ExcludedMissing = 3,
    }

    public enum ConnectionState
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Failed = 3,
    }

    public enum LogCategory
    {
        General = 0,
        Sync = 1,
        Database = 2,
        Network = 3,
        Attachments = 4,
        Search = 5,
        Import = 6,
        Export = 7,
    }

    public enum UpdateCheckResult
    {
        UpToDate = 0,
        UpdateAvailable = 1,
        Failed = 2,
    }

    /// <summary>
    /// Values 1 to 5 are forward orders and 6 to 10 are their Reverse counterparts, but not in the
    /// same sequence. A reverse value therefore cannot be found by adding 5: Name is 1, yet
    /// NameReverse is 9, not 6.
    /// </summary>
    public enum ThoughtSortOrder
    {
        [UmbraPreserve] Name = 1,
        [UmbraPreserve] Type = 2,
        [UmbraPreserve] Modified = 3,
        [UmbraPreserve] Created = 4,
        [UmbraPreserve] Activated = 5,
        [UmbraPreserve] ModifiedReverse = 6,
        [UmbraPreserve] CreatedReverse = 7,
        [UmbraPreserve] ActivatedReverse = 8,
        [UmbraPreserve] NameReverse = 9,
        [UmbraPreserve] TypeReverse = 10,
    }

    /// <summary>
    /// PublicReader is 4, numerically above Admin at 3. Comparing levels by number does not rank
    /// readers below writers. NoValue is 0.
    /// </summary>
    public enum BrainAccessLevel
    {
        [UmbraPreserve] NoValue = 0,
        [UmbraPreserve] Reader = 1,
        [UmbraPreserve] Writer = 2,
        [UmbraPreserve] Admin = 3,
        [UmbraPreserve] PublicReader = 4,
    }

    public enum IconSize
    {
        None = 0,
        Small = 1,
        Medium = 2,
        Large = 3,
        ExtraLarge = 4,
    }

    public enum AccessScope
    {
        [UmbraPreserve] Public = 0,
        [UmbraPreserve] Private = 1,
        [UmbraPreserve] Specified = 2,
    }

    /// <summary>
    /// Values 0 to 2 select by forgotten status, while 3 and 4 are named Tags and Types. Zero, the
    /// default, is OnlyForgotten.
    /// </summary>
    public enum ForgottenFilter
    {
        [UmbraPreserve] OnlyForgotten = 0,
        [UmbraPreserve] OnlyNotForgotten = 1,
        [UmbraPreserve] BothForgottenAndNotForgotten = 2,
        [UmbraPreserve] Tags = 3,
        [UmbraPreserve] Types = 4,
    }

    public enum SharingVisibility
    {
        [UmbraPreserve] Private = 1,
        [UmbraPreserve] Unlisted = 2,
        [UmbraPreserve] Public = 3,
    }

    public enum ImportProgressStep
    {
        [UmbraPreserve] InsertingAttachments = 0,
        [UmbraPreserve] InsertingThoughts = 1,
        [UmbraPreserve] InsertingLinks = 2,
        [UmbraPreserve] InsertingCalendarEvents = 3,
        [UmbraPreserve] InsertingInternalItems = 4,
        [UmbraPreserve] MovingAttachments = 5,
        [UmbraPreserve] InsertingSyncPoints = 6,
    }

    public enum BrainLogLevel
    {
        [UmbraPreserve] Debug = 0,
        [UmbraPreserve] Info = 1,
        [UmbraPreserve] Warn = 2,
        [UmbraPreserve] Error = 3,
    }

    public enum PropertyValueType
    {
        [UmbraPreserve] Text = 1,
        [UmbraPreserve] Integer = 2,
        [UmbraPreserve] Decimal = 3,
        [UmbraPreserve] Date = 4,
        [UmbraPreserve] Boolean = 5,
    }

    public enum FilterGroup
    {
        [UmbraPreserve] TypesAndTags = 0,
    }

    public enum NotificationKind
    {
        Info = 1,
        Warning = 2,
        Error = 3,
        Success = 4,
        Progress = 5,
        Question = 6,
        Reminder = 7,
        Update = 8,
    }

    public enum ConfirmationResult
    {
        Yes = 1,
        No = 2,
        Cancel = 3,
    }

    public enum ReminderUnit
    {
        Minutes = 1,
        Hours = 2,
        Days = 3,
        Weeks = 4,
        Months = 5,
    }

    /// <summary>
    /// Unknown is -1 and the real kinds run from 1 to 9, leaving 0 unnamed. GetValues lists Unknown
    /// last because it compares as the largest unsigned value.
    /// </summary>
    public enum BrainEntityType
    {
        [UmbraPreserve] Unknown = -1,
        [UmbraPreserve] Thought = 1,
        [UmbraPreserve] Link = 2,
        [UmbraPreserve] Attachment = 3,
        [UmbraPreserve] Note = 4,
        [UmbraPreserve] BrainSetting = 5,
        [UmbraPreserve] BrainAccessEntry = 6,
        [UmbraPreserve] CalendarEvent = 7,
        [UmbraPreserve] Modification = 8,
        [UmbraPreserve] InternalItem = 9,
    }

    /// <summary>
    /// Monday is 1 and Sunday is 7. System.DayOfWeek has Sunday at 0, so the two cannot be cast
    /// into each other directly.
    /// </summary>
    public enum Weekday
    {
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7,
    }

    public enum ReleaseChannel
    {
        [UmbraPreserve] Stable = 1,
        [UmbraPreserve] Beta = 2,
        [UmbraPreserve] Alpha = 3,
        [UmbraPreserve] Internal = 4,
    }

    public enum ThoughtShape
    {
        Rectangle = 1,
        RoundedRectangle = 2,
        Ellipse = 3,
        Diamond = 4,
        None = 5,
    }

    /// <summary>
    /// Codes run from 1 to 13 and Unknown jumps to 100, so 0 and 14 to 99 are unnamed.
    /// </summary>
    public enum ServiceErrorCode
    {
        InvalidRequest = 1,
        NotFound = 2,
        AlreadyExists = 3,
        AccessDenied = 4,
        NotAuthenticated = 5,
        QuotaExceeded = 6,
        VersionMismatch = 7,
        Timeout = 8,
        ServerBusy = 9,
        InvalidData = 10,
        Conflict = 11,
        Locked = 12,
        Cancelled = 13,
        Unknown = 100,
    }

    public enum TransferMode
    {
        [UmbraPreserve] Move = 0,
        [UmbraPreserve] Copy = 1,
    }

    public enum DownloadState
    {
        Idle = 0,
        Downloading = 1,
        Completed = 2,
        Failed = 3,
    }

    /// <summary>
    /// Every failure state is negative and Valid is 1, so the sign alone separates Valid from the
    /// rest. Zero names no state.
    /// </summary>
    public enum BrainIdentifierState
    {
        [UmbraPreserve] Missing = -3,
        [UmbraPreserve] Empty = -2,
        [UmbraPreserve] Corrupt = -1,
        [UmbraPreserve] Valid = 1,
    }

    public enum CacheMode
    {
        None = 0,
        Memory = 1,
        Disk = 2,
    }
}
