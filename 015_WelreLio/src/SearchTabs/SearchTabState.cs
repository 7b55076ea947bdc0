/*
 * Copies the tab fields of a BrainTabState into a search tab state that adds SearchScope, which
 * the constructor leaves at its default value.
 */
namespace WelreLio.SearchTabs;

public class SearchTabState : BrainTabState
{
    public WelreLio.Storage.SearchCriteria.Scope SearchScope;

    public SearchTabState(BrainTabState source)
    {
        IsInboxTab = source.IsInboxTab;
        SelectBrain = source.SelectBrain;
        BrainId = source.BrainId;
        TabTitle = source.TabTitle;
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
        // The SelectedThoughtIds value is assigned directly from source, like every other field
        // here.
        SelectedThoughtIds = source.SelectedThoughtIds;
        AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
        // A splitter position of exactly 0 is treated as unset. In that case 250 is written into
        // source itself and then copied, so the source object also changes.
        if(source.AttachmentsListSplitterPosition == 0d)
        {
            source.AttachmentsListSplitterPosition = 250;
        }

        AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
    }
}
