/*
 * Enumerations shared by brain code: note formats, optional features, item kinds, access roles,
 * sync direction, attachment location, connection state, sharing mode and link direction. Members
 * of JsonNoteType, BrainFeature and BrainAccessRole carry [UmbraPreserve]; the other enums'
 * members do not.
 */
using WelreLio.Serialization;

namespace WelreLio.Core.Brains
{
    public enum JsonNoteType
    {
        /// <summary>
        /// Undefined has value 0, so a default or unset JsonNoteType reads as Undefined.
        /// </summary>
        [UmbraPreserve] Undefined,

        [UmbraPreserve] RichNoteWithNoParagraphGaps,

        [UmbraPreserve] RichNoteWithParagraphGaps,

        [UmbraPreserve] PlainText,

        [UmbraPreserve] MarkdownText
    }

    public enum BrainFeature
    {
        [UmbraPreserve] TypesAndTags,

        [UmbraPreserve] MultipleAttachments,

        [UmbraPreserve] FileAttachments,

        [UmbraPreserve] FileAttachmentsMovedToDesktop,

        [UmbraPreserve] ImportBrainArchive,

        [UmbraPreserve] AdvancedLayouts
    }

    public enum BrainItemKind
    {
        /// <summary>
        /// Numbering starts at 1, so Thought is 1 and Event is 7, and default(BrainItemKind), which
        /// is 0, matches no named kind.
        /// </summary>
        Thought = 1,
        Link,
        Attachment,
        Note,
        Type,
        Tag,
        Event
    }

    public enum BrainAccessRole
    {
        [UmbraPreserve] NoValue,
        [UmbraPreserve] Reader,
        [UmbraPreserve] Writer,
        [UmbraPreserve] Admin,
        [UmbraPreserve] PublicReader
    }

    public enum SyncDirection
    {
        /// <summary>
        /// Upload is 1, Download 2 and Both 3, so an unset value of 0 names no direction.
        /// </summary>
        Upload = 1,
        Download,
        Both
    }

    public enum AttachmentLocation
    {
        Internal,
        External
    }

    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Failed
    }

    public enum ShareMode
    {
        Private,
        Shared,
        Public
    }

    public enum LinkDirection
    {
        None,
        Forward,
        Backward,
        Both
    }
}
