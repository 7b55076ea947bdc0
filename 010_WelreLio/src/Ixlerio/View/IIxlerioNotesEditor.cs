/*
 * Settings and helpers a notes editor reads from its host. They include the edited attachment
 * source, the organizer, which sections the notes include, list options, icon placement, font size
 * and thought sort method. Byte-size text, a Mac flag and local icon URLs are provided as well.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Client.Model.InstanceData;
using WelreLio.Client;

namespace Ixlerio.View
{
    public interface IIxlerioNotesEditor
    {
        Guid AttachmentSourceId { get; }
        IIxlerioOrganizer IxlerioOrganizer { get; }
        bool NotesIncludeTitle { get; }
        bool NotesIncludeAttachments { get; }
        bool NotesIncludeMappedLinks { get; }
        bool NotesIncludeBacklinks { get; }
        bool NotesIncludeUnlinkedMentions { get; }
        bool ShowAttachmentsAsList { get; }
        bool ShowModificationDateTimeInList { get; }
        bool ShowSiblings { get; }
        bool ContextSensitiveNames { get; }
        NotesShowIcon NotesShowIcon { get; }
        int NotesAttachmentFontSize { get; }
        SortMethod ThoughtSortMethod { get; }

        string GetByteSizeString(long length);
        bool IsMac { get; }
        string GetLocalUrlToIconFile(ResolvedAttachment attachment);
    }
}
