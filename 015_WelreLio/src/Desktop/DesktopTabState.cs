/*
 * Builds the desktop form of a tab's state by copying each listed setting from a general TabState
 * field by field. The constructor does not set ViewState.
 */
namespace WelreLio.Desktop {

	public class DesktopTabState : TabState {
		/// <summary>
		/// Left null by the constructor until desktop code assigns it.
		/// </summary>
		public WelreLio.Views.ViewStateData ViewState;

		public DesktopTabState(TabState source) {
			IsInboxTab = source.IsInboxTab;
			SelectBrain = source.SelectBrain;
			BrainId = source.BrainId;
			ActiveThoughtId = source.ActiveThoughtId;
			ShowForgottenThoughts = source.ShowForgottenThoughts;
			ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
			MainSplitterState = source.MainSplitterState;
			MainSplitterPosition = source.MainSplitterPosition;
			MainSplitterSwapped = source.MainSplitterSwapped;
			ContentSplitterPosition = source.ContentSplitterPosition;
			MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
			RightPanelIsOpen = source.RightPanelIsOpen;
			RightPanelSelectedTab = source.RightPanelSelectedTab;
			RightPanelSpitterPosition = source.RightPanelSpitterPosition;
			TimelinePanelIsOpen = source.TimelinePanelIsOpen;
			AttachmentId = source.AttachmentId;
			PlexPersistentUserState = source.PlexPersistentUserState;
			NotesEditorTextZoomRatio = source.NotesEditorTextZoomRatio;
			UserId = source.UserId;
			SelectedThoughtIds = source.SelectedThoughtIds;
			AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
			// A zero attachments list splitter position becomes 250 before it is copied. The 250
			// is also written back into the source object, so the source reports 250 afterwards.
			if (source.AttachmentsListSplitterPosition == 0) source.AttachmentsListSplitterPosition = 250;
			AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
		}
	}
}
