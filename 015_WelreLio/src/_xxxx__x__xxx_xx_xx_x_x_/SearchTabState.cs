using WelreLio._xx_xx_x__xx______x____x._________x__x__xx__x_x_x;
using WelreLio._xx_xx_x__xx______x____x._________x__x__xx__x_x_x.__xxxx_x_xx__xx__x______;
using WelreLio._xxxx_x__x__x_x__x_____.__x__x___x_;
using WelreLio._xxxx_x_x___xx__xxx_xx;
using WelreLio.Sys;
using WelreLio.Sys.IO;
using WelreLio.Sys.Resources;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_;
public class SearchTabState : _x_x___x_x_x_x_x_x__xx
{
	public _________x__x__xx__x_x_x __x__xx__xx_xxx_x_x__x_;

	public SearchTabState(_x_x___x_x_x_x_x_x__xx ______xx_x_x___)
	{
		IsInboxTab = ______xx_x_x___.IsInboxTab;

		SelectBrain = ______xx_x_x___.SelectBrain;
		BrainId = ______xx_x_x___.BrainId;

		ShowForgottenThoughts = ______xx_x_x___.ShowForgottenThoughts;
		ShouldHidePrivateThoughts = ______xx_x_x___.ShouldHidePrivateThoughts;

		MainSplitterState = ______xx_x_x___.MainSplitterState;
		MainSplitterPosition = ______xx_x_x___.MainSplitterPosition;
		MainSplitterSwapped = ______xx_x_x___.MainSplitterSwapped;

		ContentSplitterPosition = ______xx_x_x___.ContentSplitterPosition;
		MainSplitterIsHorizontal = ______xx_x_x___.MainSplitterIsHorizontal;
		RightPanelIsOpen = ______xx_x_x___.RightPanelIsOpen;

		RightPanelSelectedTab = ______xx_x_x___.RightPanelSelectedTab;
		RightPanelSpitterPosition = ______xx_x_x___.RightPanelSpitterPosition;
		TimelinePanelIsOpen = ______xx_x_x___.TimelinePanelIsOpen;
		AttachmentId = ______xx_x_x___.AttachmentId;
		PlexPersistentUserState = ______xx_x_x___.PlexPersistentUserState;
		NotesEditorTextZoomRatio = ______xx_x_x___.NotesEditorTextZoomRatio;

		UserId = ______xx_x_x___.UserId;
		SelectedThoughtIds = ______xx_x_x___.SelectedThoughtIds;

		AttachmentsListSplitterIsHorizontal = ______xx_x_x___.AttachmentsListSplitterIsHorizontal;
		if (______xx_x_x___.AttachmentsListSplitterPosition == 0)
			______xx_x_x___.AttachmentsListSplitterPosition = 250;
		AttachmentsListSplitterPosition = ______xx_x_x___.AttachmentsListSplitterPosition;
	}

}
