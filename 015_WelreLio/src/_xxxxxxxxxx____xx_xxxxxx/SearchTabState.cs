using Newtonsoft.Json;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    /// <summary>
    /// Class SearchTabState inherits _x_xx_x_xxxx_x____ and copies the persisted state of a given tab.
    /// </summary> 
    public class SearchTabState : _x_xx_x_xxxx_x____
    {
        public WelreLio._x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x ___xxxx__xxx_____x__x_;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="source"></param>
        public SearchTabState(_x_xx_x_xxxx_x____ source)
        {
            this.IsInboxTab = source.IsInboxTab;
            this.SelectBrain = source.SelectBrain;
            this.BrainId = source.BrainId;
            this.__x_x_xx_xx__x_xx_xx = source.__x_x_xx_xx__x_xx_xx;
            this.ShowForgottenThoughts = source.ShowForgottenThoughts;
            this.ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
            this.MainSplitterState = source.MainSplitterState;
            this.MainSplitterPosition = source.MainSplitterPosition;
            this.MainSplitterSwapped = source.MainSplitterSwapped;
            this.ContentSplitterPosition = source.ContentSplitterPosition;
            this.MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
            this.RightPanelIsOpen = source.RightPanelIsOpen;
            this.RightPanelSelectedTab = source.RightPanelSelectedTab;
            this.RightPanelSpitterPosition = source.RightPanelSpitterPosition;
            this.TimelinePanelIsOpen = source.TimelinePanelIsOpen;
            this.AttachmentId = source.AttachmentId;
            this.PlexPersistentUserState = source.PlexPersistentUserState;
            this.NotesEditorTextZoomRatio = source.NotesEditorTextZoomRatio;
            this.UserId = source.UserId;
            this.SelectedThoughtIds = source.SelectedThoughtIds;
            this.AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
            if (source.AttachmentsListSplitterPosition == 0)
            {
                source.AttachmentsListSplitterPosition = 250;
            }
            this.AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
        }
    }
}
