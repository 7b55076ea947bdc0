/*
 * Hosts a tab strip above a single content box that holds every tab's content, showing only the
 * current tab's content, and leaves drawing to an optional CustomDraw callback. SelectTab is the
 * one place that switches tabs: it deactivates and hides the old content, shows the new, then
 * notifies TabSelectedHandler and queues a redraw. A separate extension class themes an organizer.
 * On macOS or in dark mode it turns a light style dark, and it then paints background and fill
 * with the window background.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using Ixlerio.Organizers;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Controls
{
    public class XTabBar : Canvas
    {
        public delegate void TabSelected();
        private XTabStrip _strip;
        private HBox _contentBox;

        public Rectangle ContentBounds => AppEnvironment.Platform.GetBounds(_contentBox);
        public int SelectedIndex => _strip.SelectedIndex;
        public XTabStrip Strip => _strip;

        private XTab _currentTab;
        public bool IsCollapsed;
        public Action<Context, Rectangle> CustomDraw;
        public TabSelected TabSelectedHandler;

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            CustomDraw?.Invoke(ctx, dirtyRect);
        }

        public bool TabsClosable { get; set; }

        public List<XTab> GetTabs()
        {
            List<XTab> list = new List<XTab>();
            // Returns a fresh list holding only the strip's XTab children, in their child order.
            foreach (Widget w in _strip.Children)
            {
                if (w is XTab xtabButton)
                {
                    list.Add(xtabButton);
                }
            }

            return list;
        }

        public XTabBar()
        {
            _strip = new XTabStrip(this);

            TabsClosable = false;

            _contentBox = new HBox();

            AddChild(_strip);
            AddChild(_contentBox);
        }

        protected override void OnBoundsChanged()
        {
            Rectangle r = Bounds;
            // The strip gets the full width at its requested height, and the content box takes the
            // rest, from that height down to the bottom.
            r.Height = _strip.HeightRequest;
            XwtHelpers.PlaceChild(this, _strip, r);

            r.Y = _strip.HeightRequest;
            r.Bottom = Bounds.Bottom;
            XwtHelpers.PlaceChild(this, _contentBox, r);
        }


        public XTab CurrentTab
        {
            get => _currentTab;
            set => SelectTab(value);
        }

        public void AddTab(XTab tab)
        {
            _contentBox.PackStart(tab.Content, true);
            _strip.AddTab(tab);

            // Only the first tab added this way becomes current; later ones leave the current tab
            // unchanged.
            if (_currentTab == null)
            {
                SelectTab(tab);
            }
        }

        public XTab AddTab(string title, Widget content)
        {
            // TabsClosable is read here, when the tab is created.
            var tab = new XTab(title, _strip, content, TabsClosable);

            _contentBox.PackStart(tab.Content, true);
            _strip.AddTab(tab);

            SelectTab(tab);
            return tab;
        }

        public void SelectTab(XTab tab)
        {
            // Reselecting the current tab returns early, so the handler and redraw run only on a
            // real change.
            if (_currentTab == tab) return;
            if (_currentTab != null)
            {
                _currentTab.IsActive = false;
                _currentTab.Content.Visible = false;
            }
            tab.IsActive = true;
            tab.Content.Visible = true;
            _currentTab = tab;
            TabSelectedHandler?.Invoke();
            QueueDraw();
        }
    }

    public static class OrganizerThemeExtensions
    {
        public static void ApplyTheme(this IIxlerioOrganizer organizer)
        {
            if (AppEnvironment.Platform.IsMac() || AppEnvironment.IsDarkMode)
            {
                InvertColors(organizer.Style);
            }

            organizer.Style.BackgroundColor =
            organizer.Style.FillColor =
            XwtHelpers.ToSKColor(ThemeColors.WindowBackground);

            SyncFillColor(organizer.Style);
            organizer.Refresh();
        }

        private static bool InvertColors(this OrganizerStyle style)
        {
            // Swaps only a near-white background with near-black text, meaning brightness above
            // 230 and below 25. ApplyTheme then replaces the background set here with the window
            // background, so the lasting change is the text color and the dark theme.
            if ((AppEnvironment.Platform.IsMac() || AppEnvironment.IsDarkMode) &&
            (Colours.Brightness(style.BackgroundColor) > 230 && Colours.Brightness(style.TextColor) < 25))
            {
                var swap = style.BackgroundColor;
                style.BackgroundColor = style.TextColor;
                style.FillColor = style.TextColor;
                style.TextColor = swap;
                style.Theme = ThemeKind.Dark;

                return true;
            }
            return false;
        }

        private static void SyncFillColor(this OrganizerStyle style)
        {
            style.FillColor = style.BackgroundColor;
        }
    }
}
