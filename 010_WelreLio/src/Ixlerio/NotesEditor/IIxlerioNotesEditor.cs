/*
 * Exposes an editor's read-only view of one brain's display settings and two label helpers. The
 * settings cover filtering, expansion of unvisited links and thoughts, parenting options and
 * gesture, sounds, text zoom and the add-thought gesture. The helpers produce labels for sizes and
 * attachments. Every property is get-only, so nothing here changes these settings.
 */
using WelreLio.Client;
using WelreLio.Core.Model;

namespace Ixlerio.NotesEditor;

public interface IIxlerioNotesEditor
{
	Guid BrainId { get; }

	IIxlerioOrganizer Organizer { get; }

	bool ShowDeletedThoughts { get; }

	bool HideNodesOutsideFilter { get; }

	bool DesignateLinksOnFilteredOut { get; }

	bool ShowLinksBetweenFilteredOut { get; }

	bool AddedThoughtsAreFiltered { get; }

	bool UnvisitedLinksAreExpanded { get; }

	bool UnvisitedThoughtsAreExpanded { get; }

	bool DisplayLogBrainsActivated { get; }

	bool AllowMultipleParents { get; }

	bool PlaySounds { get; }

	bool AutomaticParentCreation { get; }

	ParentingGesture ParentingGesture { get; }

	int TextZoomPercent { get; }

	DoubleClickGesture AddThoughtGesture { get; }

	string GetSizeLabel(long size);

	bool CanUseClipboardToParentThoughts { get; }

	string GetAttachmentLabel(Attachment attachment);
}
