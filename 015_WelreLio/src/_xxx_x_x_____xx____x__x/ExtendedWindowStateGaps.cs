// Join: the saved window and tab state that ExtendedWindowState.cs and ExtendedTabState.cs of this folder derive from and
// copy member by member, under scrambled names (_x_x__x_xx____xx___xx_x, _xx_xxxxx_x_____xxxx_x), declared nowhere. They
// are the window and tab states of SearchTabs/Gaps.cs (BrainTabsState, BrainTabState): the readable twins
// SearchTabs/SearchTabsState.cs and SearchTabState.cs copy the same members in the same order (the window's bounds, state,
// selected tab, format version, tabs, maximized flag, zoom and last active time; the tab's title after the brain id), and
// the tab members these files name readably (IsInboxTab ... AttachmentsListSplitterPosition) are BrainTabState's. Each
// scrambled member hands on to the readable one.
// Gap: the extra state an extended tab keeps (ExtendedTabState.AdditionalState,
// WelreLio.___xx__xxx____xx_xxx___.__xx_xx_xx____x_x_xxxx_), declared nowhere; nothing reads a member of it.
global using _x_x__x_xx____xx___xx_x = WelreLio.BrainTabsState;
global using _xx_xxxxx_x_____xxxx_x = WelreLio.BrainTabState;
using System;
using System.Collections.Generic;

namespace WelreLio
{
    public partial class BrainTabsState
    {
        public Xwt.Rectangle __xx_xxxx_x_x_xxx_x_x_x { get => WindowBounds; set => WindowBounds = value; }

        public Xwt.WindowState ___xx_x___x_xxx_x_x__xx { get => WindowState; set => WindowState = value; }

        public int __x___xx_x_xxx___xxx___x { get => SelectedTabIndex; set => SelectedTabIndex = value; }

        public int _xx___xx_xx_x_x_xxxx__xx { get => FormatVersion; set => FormatVersion = value; }

        public virtual List<BrainTabState> __xxx___xx__xx_x_x_xx__ { get => Tabs; set => Tabs = value; }

        public bool _xx_x__xxxxxx__x_x__x___ { get => IsMaximized; set => IsMaximized = value; }

        public double __xxx__x_xx_x_x____x_x { get => ZoomLevel; set => ZoomLevel = value; }

        public DateTime ___xx______xxx__xx__x_ { get => LastActiveTime; set => LastActiveTime = value; }
    }

    public partial class BrainTabState
    {
        public string _x___xx__x_x_x_x_xx___x_ { get => TabTitle; set => TabTitle = value; }
    }
}

namespace WelreLio.___xx__xxx____xx_xxx___
{
    public class __xx_xx_xx____x_x_xxxx_
    {
    }
}
