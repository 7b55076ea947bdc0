/*
 * Callbacks from the plex view into the host UI. They cover inspect, alter, poke and click actions
 * on links, thoughts, tags, icons and selections. They also handle thought creation in a link
 * direction, payload drops with a disposition, refresh requests, wander start and end, pin and
 * past-thought visibility, note previews and deleted items.
 */
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Client.Resources;
using WelreLio.Client.Plex.Layouts;
using SkiaSharp;
using static WelreLio.Core.Model.Attachment; // its nested types

namespace WelreLio.Client.Plex
{
	public interface PlexUiHelper
	{
		void InspectLink();
		void AlterLink();

		void InspectPlex();
		void ClickPlex();
		void DoubleClickPlex();

		/// <summary>
		/// The optional callback runs when the link properties dialog closes.
		/// </summary>
		void PokeFocusedLink(int x, int y, System.Action onLinkPropertiesDialogClose = null);
		void InspectThought(Thought thought, bool isPin);
		void InspectTagForThought(Thought tagThought, Thought thought);
		void AlterThought(Thought thought, bool isPin);
		void PokeThoughtIcon(Thought thought, Layout layout);
		void InspectSelection();
		/// <summary>
		/// The optional callback runs when the thought properties dialog closes.
		/// </summary>
		void PokeThought(int x, int y, ThoughtRep active, bool isKeyboardInteraction, System.Action onThoughtPropertiesDialogClose = null);
		void StartThoughtCreation(Thought sourceThought, LinkRelation direction, int x, int y, System.Action onThoughtCreationDialogClose);

		void HandleDropOnPlex(object payload, AttachmentDisposition payloadDisposition);
		void HandleDropOnThought(Thought thought, object payload, AttachmentDisposition payloadDisposition);

		bool IsActiveTab(Plex plex);
		void RefreshUi();
		void RefreshContentSourceData(bool refreshAll, System.Collections.Generic.HashSet<System.Guid> sourceIds);
		void RefreshRelatedThoughts();
		void RefreshContentSourceId();
		void RefreshMainMenu();
		void StartWander();
		void EndWander();
		bool ShouldShowPins();
		bool ShouldShowPastThoughts();
        /// <summary>
        /// Returns the preview path and reports its width, height and whether it was updated
        /// through out parameters.
        /// </summary>
        string GetPathToNotePreview(System.Guid sourceId, out int width, out int height, out bool isUpdated);
        void ItemsDeleted(System.Collections.Generic.List<AttachmentSourceInfo> deletedItems);
	}
}
