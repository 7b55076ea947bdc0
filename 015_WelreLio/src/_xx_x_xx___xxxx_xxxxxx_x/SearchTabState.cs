using WelreLio._x______xxxx_x_x__x_xx_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class SearchTabState : _xx_x_x_x__xxx__x_xx
    {
        public ___x_x____xxx___x__xxxxx ___xxxx____x____xx_____x;

        public SearchTabState(_xx_x_x_x__xxx__x_xx source)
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
            if (source.AttachmentsListSplitterPosition == 0.0)
            {
                source.AttachmentsListSplitterPosition = 250.0;
            }
            AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
        }
    }
}
