namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public class SearchTabState : _xxx___xx_x_xx_xxx_x_x__
{
	public __xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ __x_xx__x___xxxx__xx____;

	public SearchTabState(_xxx___xx_x_xx_xxx_x_x__ source)
	{
		IsInboxTab = source.IsInboxTab;
		SelectBrain = source.SelectBrain;
		BrainId = source.BrainId;
		__xx_xxxxxxx___xxxx_x_xx = source.__xx_xxxxxxx___xxxx_x_xx;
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
		if (source.AttachmentsListSplitterPosition == 0.0)
		{
			source.AttachmentsListSplitterPosition = 250;
		}
		AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
	}
}
