/*
 * Builds a borderless, semi-transparent search window that hosts a SearchBoxCanvas with its
 * results view beneath it. Later the window either becomes a SearchWindowFrameSection or hands the
 * canvas to an existing one. The constructor registers the window with
 * DesktopApp.ClientSearchStarter for text-change and close callbacks. It then lays the canvas and
 * its ContentView onto a SearchBoxBG, shows the window and lets the starter restore remembered
 * positions. The two destroy methods clear the background before passing _view on and disposing.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Core.ViewModel;
using WelreLio.Utils;
using WelreLio.Search;

namespace WelreLio.UI
{
    public class SearchBoxContentView : Widget
    {
        private SearchBoxCanvas _search_box;
        public SearchBoxCanvas search_box { get { return _search_box; } }

        public SearchBoxContentView(SearchBoxCanvas search_box)
        {
            _search_box = search_box;
        }

        /// <summary>
        /// Replaces Content only when a different widget is passed, so setting the same widget
        /// again does nothing.
        /// </summary>
        public void set_free_form_content(Widget widget)
        {
            if (this.Content == widget)
                return;

            this.Content = widget;
        }
    }

    public class SearchBox : Window
    {
        private SearchBoxCanvas _view;
        private SearchBoxBG _search_content;
        private Size _list_size;

        public class SearchBoxBG : Canvas
        {
            /// <summary>
            /// Only this rectangle is filled with SearchListBG. The rest of the canvas is not
            /// painted here.
            /// </summary>
            private Rectangle _list_roi;

            public SearchBoxBG(Rectangle list_rect)
            {
                _list_roi = list_rect;
            }

            protected override void OnDraw(Context context, Rectangle dirtyRect)
            {
                context.Rectangle(_list_roi);

                context.SetColor(Util.SearchListBG);
                context.Fill();
            }
        }

        private static double _sb_offset_x
        {
            get
            {
                if (Platform.IsWindows)
                    return 0;

                if (DesktopApp.IsMac)
                    return 7;


                return 0;
            }
        }

        private static double _sb_offset_y
        {
            get
            {
                if (Platform.IsWindows)
                    return -13;

                if (DesktopApp.IsMac)
                    return -1;


                return -24;
            }
        }

        public SearchBox(SearchBoxCanvas screen, double x, double y, Size list_size)
        {
            DesktopApp.ClientSearchStarter.register_input_text_changed_callback(this);
            DesktopApp.ClientSearchStarter.register_window_close_callback(this);

            ShowInTaskbar = false;
            Decorated = false;
            _view = screen;
            _list_size = list_size;

            var box_roi = screen.NormalBoxRect;
            var list_roi = screen.SmallBoxRect;
            _search_content = new SearchBoxBG(list_roi);


            Content = _search_content;

#pragma warning disable CS0612
            _search_content.AddChild(screen, box_roi);
#pragma warning restore CS0612


            _search_content.AddChild(screen.ContentView, list_roi);

            _search_content.WidthRequest = list_roi.Width;
            // Sized to hold the box and the list together: the list's width, and the box height
            // plus the list height.
            _search_content.HeightRequest = list_roi.Height + box_roi.Height;

            X = x;
            Y = y;
 
            screen.ContentView.Show();
            Opacity = 0.75;
            Padding = 0;
            Show();
            DesktopApp.ClientSearchStarter.restore_positions_based_on_remembered_windows(this);
        }

        public void destroy()
        {
            // Removes the children first, so the canvas in _view is free to be placed into the
            // section window.
            _search_content.Clear();

            var sectionWindow = SearchWindowFrameSection.create_section(_view);
            sectionWindow.Width = _list_size.Width;
            sectionWindow.Height = _list_size.Height;
            
            // Shifts the section by the platform offsets. A window at (100, 200) puts the section
            // at (107, 199) on Mac, (100, 187) on Windows and (100, 176) elsewhere.
            sectionWindow.Location = new Point(X + _sb_offset_x, Y + _sb_offset_y);

            sectionWindow.Show();

            if (Platform.IsWindows)
                sectionWindow.force_custom_visibility_based_on_last_setting();


            Dispose();
            return;
        }

        public void destroy_with_window(SearchWindowFrameSection window)
        {
            _search_content.Clear();
            window.destroy(_view);
            Dispose();
        }
    }
}
