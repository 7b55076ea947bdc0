using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxxxxxx_x_xxx_xx_x___;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class SearchTabState : _xx_xxx___x___xx_x_x_xx
	{
		public __x_xx___x_x_xx_xx_____ AdditionalState;

		public SearchTabState(_xx_xxx___x___xx_x_x_xx source)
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
			{
				source.AttachmentsListSplitterPosition = 250;
			}
			AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
		}
	}
}
