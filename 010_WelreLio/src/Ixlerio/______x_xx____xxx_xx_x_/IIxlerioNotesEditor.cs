/*
 * Describes the read-only state a notes editor exposes: the open note and its organizer, load,
 * modified and read-only flags, which edit commands are allowed, view mode and zoom, online
 * status, and helpers for formatting sizes and finding an attachment's file path.
 */
using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._xx_x_____x___x;

namespace Ixlerio.______x_xx____xxx_xx_x_
{
	public interface IIxlerioNotesEditor
	{
		Guid NoteId { get; }

		IIxlerioOrganizer Organizer { get; }

		bool IsLoaded { get; }

		bool IsModified { get; }

		bool IsReadOnly { get; }

		bool CanUndo { get; }

		bool CanRedo { get; }

		bool CanCut { get; }

		bool CanCopy { get; }

		bool CanPaste { get; }

		bool CanInsertImage { get; }

		bool CanInsertLink { get; }

		bool CanFormatText { get; }

		OrganizerViewMode ViewMode { get; }

		int ZoomLevel { get; }

		Note CurrentNote { get; }

		string FormatSize(long size);

		bool IsOnline { get; }

		string GetAttachmentPath(NoteAttachment attachment);
	}
}
