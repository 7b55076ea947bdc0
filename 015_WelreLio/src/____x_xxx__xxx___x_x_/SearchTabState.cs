namespace WelreLio.____x_xxx__xxx___x_x_;

public class SearchTabState : _x_x___x_xxxx___xxx
{
    public ____xx_x_xxxxx_xxxxx___._x__xx_xxx_xxxxxx__xx_ __xxxxx_x__xx__x_x_x_xxx;

    public SearchTabState(_x_x___x_xxxx___xxx source)
    {
        IsInboxTab = source.IsInboxTab;
        SelectBrain = source.SelectBrain;
        BrainId = source.BrainId;
        __xx__x_xxxxx____x__xx__ = source.__xx__x_xxxxx____x__xx__;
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
        
        // Set default position if needed
        if (source.AttachmentsListSplitterPosition == 0)
            source.AttachmentsListSplitterPosition = 250;
            
        AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
    }
}
