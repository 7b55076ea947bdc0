using WelreLio._xx_x_____x___x;
using WelreLio._xx_x____xx__x___x;


namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public class SearchTabState : ____x_xx___xxxxx___x__x
	{
        public __x_xxxxx_x_x____x_xxxx_ Brain;

        public SearchTabState(____x_xx___xxxxx___x__x source) : base()
        {
			IsInboxTab = source.IsInboxTab;
			SelectBrain = source.SelectBrain;
			BrainId = source.BrainId;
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
			if (source.AttachmentsListSplitterPosition == 0)
				source.AttachmentsListSplitterPosition = 250;
			AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
		}
    }
}
