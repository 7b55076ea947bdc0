using WelreLio._x__x_x__._xx_xx;
using WelreLio._xxxx_x_x__xx_x___x____;
using WelreLio._xxx_xxx___x_x_____xxx_;
using RightPanelTab = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class SearchTabState : ____xx_x__xxxx_x___xx
    {
        public WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x _xx_xx______xx_x__;
        public SearchTabState(____xx_x__xxxx_x___xx source)
        {
            IsInboxTab = source.IsInboxTab;
            SelectBrain = source.SelectBrain;
            BrainId = source.BrainId;
            _xx_x____x_xx_______ = source._xx_x____x_xx_______;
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
