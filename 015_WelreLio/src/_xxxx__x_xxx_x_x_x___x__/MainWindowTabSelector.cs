/*
 * Hosts a tab strip above a content area on a canvas and keeps the widget of at most one tab, the
 * selected one, attached as the visible content. Tabs enter through AttachTab or AddTab, and the
 * first one added is selected. SelectTab swaps the previous tab's widget out for the new one and
 * reruns UpdateLayout, then restores focus and syncs the active user and the menu. RemoveTab and
 * CloseTab pick a successor before the tab is removed and disposed, and may open a fresh tab or
 * close the window when no successor exists. UpdateLayout runs on every bounds change and whenever
 * the strip's hidden flag actually changes.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class MainWindowTabSelector : Canvas
    {
        private DesktopMainWindow mainWindow;
        private MainWindowTabBar tabStrip;
        /// <summary>
        /// The selected tab, which is null until the first tab is added; SelectTab keeps its widget
        /// as the only tab widget that is a child of this canvas.
        /// </summary>
        private TabItem currentTab;
        private TabItem mainTab = null;
        private bool tabStripHidden;

        // Getters.
        public DesktopMainWindow __xx_xx_xxxx_x___xxx__xx => mainWindow;
        /// <summary>
        /// Reading this needs a selected tab, since currentTab is dereferenced without a check.
        /// </summary>
        public Rectangle __x___x__x__x__x_xxx_x__ => _x_xx__xx__x_xxx___x_xx_.Platform.__xx__x___xx_xxxx___xx_(currentTab.___xxxx_x_x______x_xx__);
        public int TabCount => tabStrip.Children.Count() - 1;
        public MainWindowTabBar TabBar => tabStrip;
        
        // Getters/Setters.
        public bool ____x___xx__xxxxx_x____
        {
            get { return tabStripHidden; }
            set
            {
                // Skipping an unchanged value avoids a needless relayout.
                if (tabStripHidden == value)
                    return;
                
                tabStripHidden = value;
                UpdateLayout();
            }
        }

        // Events.
        public event EventHandler __xxx_x_x____xx____xxxxx;
        public event EventHandler<TabItemEventArgs> TabClosed;

        public MainWindowTabSelector(DesktopMainWindow window)
        {
            mainWindow = window;

            tabStrip = new MainWindowTabBar(this);
            // On macOS only, each button release in the strip asks the window to keep itself on
            // screen.
            if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
            {
                tabStrip.ButtonReleased += (sender, e) =>
                {
                    mainWindow.KeepOnScreen();
                };
            }

            AddChild(tabStrip);
        }

        /// <summary>
        /// Every resize reruns the layout so the strip and the content follow the new size.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            UpdateLayout();
        }

        public void UpdateLayout()
        {
            Rectangle bounds = Bounds;

            // With the strip visible, it takes a band of its HeightRequest at the top and the
            // content gets the rest; for example, bounds 500 high with a HeightRequest of 30 give
            // the strip 0–30 and the content 30–500.
            if (!tabStripHidden)
            {
                bounds.Height = tabStrip.HeightRequest;

                SetChildBounds(tabStrip, bounds);

                tabStrip.Visible = true;

                bounds.Top = bounds.Bottom;
                // Bottom is reset to the canvas bottom so the content band reaches the full
                // remaining height rather than the strip's height.
                bounds.Bottom = Bounds.Bottom;

                if (currentTab != null)
                {
                    SetChildBounds(currentTab.___xxxx_x_x______x_xx__, bounds);
                }
            }
            else
            {
                // With the strip hidden, the content gets the whole canvas bounds.
                tabStrip.Visible = false;

                if (currentTab != null)
                {
                    SetChildBounds(currentTab.___xxxx_x_x______x_xx__, bounds);
                }
            }
        }

        // Current gui
        public TabItem SelectedTab 
        {
            get { return currentTab; }
            // Assignment is routed through SelectTab so that it runs the same swap, focus and save
            // steps.
            set { SelectTab(value); }
        }

        // Main gui
        public TabItem ________x__x_x_xx__xxx_
        {
            // Falls back to the selected tab while no main tab has been set.
            get { return mainTab ?? currentTab; }
            set { mainTab = value; }
        }

        public bool ___xx__x_xxxxx_xxxx___xx { get; set; } = false;

        /// <summary>
        /// Adding a tab leaves the selection alone, except that the first tab is selected so that
        /// it shows at once.
        /// </summary>
        public void AttachTab(TabItem tab)
        {
            tabStrip.AddTab(tab);

            if (currentTab == null)
            {
                SelectTab(tab);
            }
        }

        /// <summary>
        /// Works like AttachTab, but first builds the TabItem from the title, content and kind, and
        /// returns it to the caller.
        /// </summary>
        public TabItem AddTab(string title, Widget content, WelreLio._xx_x_____x___x.BrainAvailability kind)
        {
            var tab = new TabItem(title, tabStrip, content, kind);
            
            tabStrip.AddTab(tab);
            
            if (currentTab == null)
            {
                SelectTab(tab);
            }

            return tab;
        }

        public void _xx__xxx__xx_____x____(object sender, EventArgs e)
        {
            if (__xxx_x_x____xx____xxxxx != null)
            {
                // Handlers receive this selector as the sender and null as the event arguments.
                __xxx_x_x____xx____xxxxx(this, null);
            }
        }

        public void RemoveTab(TabItem tab, bool keepWindowOpen)
        {
            TabItem nextTab = null;

            // A successor is looked up only when the tab's Opacity is nonzero; at zero it stays
            // null and the tab is handled as if it were the last one.
            if (tab.Opacity != 0)
            {
                nextTab = tabStrip.GetNextTab(tab);
            }

            var closeWindow = false;
            // Only removing the selected tab needs a replacement: the next tab if there is one;
            // otherwise a primary tab with keepWindowOpen false is replaced by a new tab from
            // mainWindow.OpenTab for the active user, and every other case closes the window.
            if (currentTab == tab)
            {
                if (nextTab == null)
                {
                    if (IsPrimaryContent(tab))
                    {
                        if (!keepWindowOpen)
                        {
                            SelectTab(mainWindow.OpenTab(_x_xx__xx__x_xxx___x_xx_.ActiveUserId, false), true);
                        }
                        else
                        {
                            closeWindow = true;
                        }
                    }
                    else
                    {
                        closeWindow = true;
                    }
                }
                else
                {
                    SelectTab(nextTab);
                }
            }

            // The successor is selected before the tab is taken off the strip and disposed, and
            // the window is closed only after disposal.
            tabStrip.RemoveTab(tab);
            
            tab.Dispose();
            
            if (closeWindow)
            {
                mainWindow.Close();
            }
        }

        private bool IsPrimaryContent(TabItem tab)
        {
            // This assumes Content is a TabContent, because the direct cast throws
            // InvalidCastException otherwise.
            return ((TabContent) tab.Content).IsRoot;
        }

        public void _xx_xx___x___x_xxxx_x_xx(TabItem tab)
        {
            // The successor is found before the strip call with false runs, and is then selected
            // without taking focus.
            var nextTab = tabStrip.GetNextTab(tab);

            tabStrip._x_x_x_x__xx_x_x_xx_x_x(tab, false);

            if (nextTab != null)
            {
                SelectTab(nextTab, false);
            }
        }

        public void CloseTab(TabItem tab)
        {
            // TabClosed fires before removal, while the tab is still on the strip and not yet
            // disposed; closing always passes keepWindowOpen false.
            if (TabClosed != null)
            {
                TabClosed(this, new TabItemEventArgs(tab));
            }

            RemoveTab(tab, false);
        }

        public void SelectTab(TabItem tab, bool focus = true)
        {
            // Reselecting the current tab returns at once, with no focus, user or save side
            // effects.
            if (currentTab == tab)
            {
                return;
            }

            // Any open popup is closed and cleared before the switch.
            if (_x_xx__xx__x_xxx___x_xx_.PopupWindow != null)
            {
                _x_xx__xx__x_xxx___x_xx_.PopupWindow.Close();
                _x_xx__xx__x_xxx___x_xx_.PopupWindow = null;
            }

            TabItem previousTab = null;
            if (currentTab != null)
            {
                previousTab = currentTab;
                // The old tab's widget is detached as well as hidden, so only the new tab's widget
                // stays a child of the canvas.
                previousTab.IsSelected = false;
                RemoveChild(previousTab.___xxxx_x_x______x_xx__);
                previousTab.___xxxx_x_x______x_xx__.Visible = false;
            }

            currentTab = tab;

            currentTab.IsSelected = true;
            currentTab.___xxxx_x_x______x_xx__.Visible = true;

            TabContent content = currentTab.Content as TabContent;

            // On Windows, these widgets of the new content are hidden while it is attached and
            // laid out, and shown again near the end.
            var hiddenWidgets = new System.Collections.Generic.List<Widget>();

            if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
            {
                if (content != null)
                {
                    if (content.BrainView != null)
                    {
                        hiddenWidgets.Add(content.BrainView.__xx_xxx____x_xx_x_x__x_);
                        
                        hiddenWidgets.Add(content.BrainView.__x_x_x_x__x_x_xx_xx_xxx);
                        
                        hiddenWidgets.Add(content.BrainView._xxx__xxxxx_xxx___x_x__x);
                    }

                    if (content.__x_x__xx_xxx____xxxxx_x != null)
                    {
                        hiddenWidgets.Add(content.__x_x__xx_xxx____xxxxx_x._____xxx_x_xx_xx__xx_xx);
                    }

                    if (content.SearchPanel != null)
                    {
                        hiddenWidgets.Add(content.SearchPanel._xx_x__xxx_x_xxx__x_xx__.FocusTarget);
                    }
                }
            }

            foreach (var widget in hiddenWidgets)
            {
                widget.Visible = false;
            }

            AddChild(currentTab.___xxxx_x_x______x_xx__);

            UpdateLayout();

            if (content != null)
            {
                if (focus)
                {
                    if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
                    {
                        // On Windows, focus is set now and once more after 10 ms; the callback
                        // returns false so the timeout does not repeat.
                        Application.TimeoutInvoke(10, () => { FocusContent(content); return false; });
                    }

                    FocusContent(content);
                }

                // Selecting a tab that belongs to another user makes that user the active one and
                // queues a redraw on the main window.
                if (!content.UserId.Equals(_x_xx__xx__x_xxx___x_xx_.ActiveUserId))
                {
                    _x_xx__xx__x_xxx___x_xx_.ActiveUserId = content.UserId;

                    ((DesktopMainWindow)ParentWindow)._xxx_____xxxx__xx_xx__.QueueDraw();
                }
            }
            
            MainMenu.UpdateFor(ParentWindow as DesktopMainWindow);
            
            ToolWindow.BringToFront();

            if (content != null)
            {
                content.Attach();

                // Only one of the two calls runs, and __x_x__xx_xxx____xxxxx_x is preferred over
                // BrainView.
                if (content.__x_x__xx_xxx____xxxxx_x != null)
                {
                    content.__x_x__xx_xxx____xxxxx_x._xxxxx___xx_x__x___x___.__x_xx___x_x_x_xxx___x();
                }
                else if (content.BrainView != null)
                {
                    content.BrainView._x____xx_x______xx_x_x_x.__x_xx___x_x_x_xxx___x();
                }
            }

            foreach (var widget in hiddenWidgets)
            {
                widget.Visible = true;
            }

            // The previous tab's content is attached again only after the new content has been
            // attached.
            if (previousTab != null)
            {
                (previousTab.Content as TabContent).Attach();
            }

            // Every real switch ends by scheduling a session save.
            WindowSession.ScheduleSave();
        }

        /// <summary>
        /// Focuses only the first panel that is present, in the order BrainView, then
        /// __x_x__xx_xxx____xxxxx_x, then SearchPanel; when none is present, nothing gets focus.
        /// </summary>
        private static void FocusContent(TabContent content)
        {
            if (content.BrainView != null)
            {
                content.BrainView.__xx_xxx____x_xx_x_x__x_.SetFocus();
            }
            else if (content.__x_x__xx_xxx____xxxxx_x != null)
            {
                content.__x_x__xx_xxx____xxxxx_x._xxxxx___xx_x__x___x___.FocusTarget.SetFocus();
            }
            else if (content.SearchPanel != null)
            {
                content.SearchPanel._xx_x__xxx_x_xxx__x_xx__.FocusTarget.SetFocus();
            }
        }
    }
}
