// Gap: the tab view of this folder's preferences window (__xxxx_xx_xxx_xxxx__xx.3.cs creates it and its six pages,
// __xxxx_xx_xxx_xxxx__xx.2.cs steps through its tabs for ITabbedWindow), declared nowhere. Written from those callers and
// from its readable twins: Desktop/Controls/XTabBar.cs (not built: its XTabStrip and XTab stand nowhere) holds the same
// members (a custom draw action its OnDraw runs, AddTab(title, content) that shows the new tab, CurrentTab), and
// Windows/PreferencesWindow.cs steps through TabStrip.Tabs and CurrentTab as .2 does. A tab's content shows while it is
// the current tab; a tab tells when it is selected (.3 refreshes the extensions page then).
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x_x_________xx_____x
{
    public class PreferencesTabView : Canvas
    {
        private readonly VBox _contentBox = new VBox();
        private PreferencesTabPage _currentTab;

        /// <summary>Draws over the view (the window's highlight of a searched setting).</summary>
        public Action<Context, Rectangle> _x___x___xxx_x_xx_x_x_;

        /// <summary>The tab strip: the tabs in the order they were added.</summary>
        public TabStrip _x_xx_x_xx_xx__x_x__x__ { get; } = new TabStrip();

        public PreferencesTabView()
        {
            AddChild(_contentBox);
        }

        /// <summary>The tab shown; setting it hides the one shown before.</summary>
        public PreferencesTabPage CurrentTab
        {
            get => _currentTab;
            set
            {
                if (_currentTab == value)
                    return;
                if (_currentTab != null)
                    _currentTab.Content.Visible = false;
                _currentTab = value;
                _currentTab.Content.Visible = true;
                _currentTab.OnSelected();
                QueueDraw();
            }
        }

        /// <summary>Adds a page with its title and shows it.</summary>
        public PreferencesTabPage ___x_x__xx_xxx_xxxx_x_(string title, Widget content)
        {
            var tab = new PreferencesTabPage(title, content);
            _contentBox.PackStart(content, true);
            _x_xx_x_xx_xx__x_x__x__._x_x_x_x_x__xxxx____xxx_.Add(tab);
            CurrentTab = tab;
            return tab;
        }

        protected override void OnBoundsChanged()
        {
            SetChildBounds(_contentBox, new Rectangle(0, 0, Bounds.Width, Bounds.Height));
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            _x___x___xxx_x_xx_x_x_?.Invoke(ctx, dirtyRect);
        }

        public class TabStrip
        {
            public List<PreferencesTabPage> _x_x_x_x_x__xxxx____xxx_ { get; } = new List<PreferencesTabPage>();
        }
    }

    /// <summary>A page of the preferences window's tab view.</summary>
    public class PreferencesTabPage
    {
        public PreferencesTabPage(string title, Widget content)
        {
            Title = title;
            Content = content;
        }

        public string Title { get; }

        public Widget Content { get; }

        /// <summary>Raised when the tab becomes the current one.</summary>
        public event EventHandler _xxxxx_x_x_x_x__x__xxx_;

        internal void OnSelected() => _xxxxx_x_x_x_x__x__xxx_?.Invoke(this, EventArgs.Empty);
    }
}
