// Gaps of the saved window/tab state, declared nowhere under any name: BrainTabsState (a window's saved state: its
// bounds, its tabs ...) and BrainTabState (one brain tab's saved state), which SearchTabs/SearchTabsState.cs and
// SearchTabState.cs derive from and copy member by member (010 Client/BrainLogic.cs names BrainTabState too), and
// WelreLio.Storage.SearchCriteria, whose Scope a search tab keeps. Members are the ones these callers copy; the types
// follow the values the unbuilt savers assign (Desktop/WindowsTracker.cs, _xxxxx_xx____x___x_____/WindowSessionState.cs):
// Xwt.WindowState, the brain's Guid ids, the map's PlexPersistentUserState, the splitter's collapsed panel.
using System;
using System.Collections.Generic;

namespace WelreLio
{
    public partial class BrainTabsState
    {
        public Xwt.Rectangle WindowBounds { get; set; }
        public Xwt.WindowState WindowState { get; set; }
        public int SelectedTabIndex { get; set; }
        public int FormatVersion { get; set; }
        public virtual List<BrainTabState> Tabs { get; set; } = new List<BrainTabState>();
        public bool IsMaximized { get; set; }
        public double ZoomLevel { get; set; }
        public DateTime LastActiveTime { get; set; }
    }

    public partial class BrainTabState
    {
        public bool IsInboxTab { get; set; }
        public bool SelectBrain { get; set; }
        public Guid BrainId { get; set; }
        public string TabTitle { get; set; }
        public bool ShowForgottenThoughts { get; set; }
        public bool ShouldHidePrivateThoughts { get; set; }
        public WelreLio.Gui.CollapsingLine.CollapsedPanel MainSplitterState { get; set; }
        public double MainSplitterPosition { get; set; }
        public bool MainSplitterSwapped { get; set; }
        public double ContentSplitterPosition { get; set; }
        public bool MainSplitterIsHorizontal { get; set; }
        public bool RightPanelIsOpen { get; set; }
        public int RightPanelSelectedTab { get; set; }
        public double RightPanelSpitterPosition { get; set; }
        public bool TimelinePanelIsOpen { get; set; }
        public Guid? AttachmentId { get; set; }
        public WelreLio.Client.Plex.PlexPersistentUserState PlexPersistentUserState { get; set; }
        public double NotesEditorTextZoomRatio { get; set; }
        public Guid UserId { get; set; }
        public List<Guid> SelectedThoughtIds { get; set; }
        public bool AttachmentsListSplitterIsHorizontal { get; set; }
        public double AttachmentsListSplitterPosition { get; set; }
    }
}

namespace WelreLio.Storage
{
    public class SearchCriteria
    {
        // The scopes a search runs in; its values come with the search callers (none is built yet).
        public enum Scope
        {
        }
    }
}
