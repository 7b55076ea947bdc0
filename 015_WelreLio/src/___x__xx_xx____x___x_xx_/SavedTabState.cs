/*
 * Builds a tab-state record by copying each listed property from another _xxx_xx_xxxx_xx_x__x__x
 * instance. It also adds an ExtraData field that the constructor never assigns. The constructor
 * holds all of the logic and patches a zero attachments-list splitter position on the way.
 */
namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class SavedTabState : _xxx_xx_xxxx_xx_x__x__x
    {
        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        public WelreLio.___x___________xx_x_xx._xxxx_x__xxx__xxx____xx_ ExtraData;

        public SavedTabState(_xxx_xx_xxxx_xx_x__x__x source)
        {
            IsInboxTab = source.IsInboxTab;
            SelectBrain = source.SelectBrain;

            BrainId = source.BrainId;

            __x__x_xx___xx_x__xxx = source.__x__x_xx___xx_x__xxx;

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

            // A position of 0 is replaced by 250 before copying. The write goes into source, so
            // the caller's object changes too: a source at 0 leaves both source and this copy at
            // 250, while a source at 180 is copied unchanged.
            if(source.AttachmentsListSplitterPosition == 0)
                source.AttachmentsListSplitterPosition = 250;
            AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
        }
    }
}
