/*
 * Shows one connection's brains as a grid of tiles in a scrolling canvas under a header bar with a
 * search box, followed by section panels and rows for the other connections. Reload first lays out
 * the stored brain list on the application thread. It then syncs remote connections in a
 * background task and lays the tiles out again with the refreshed list. LayoutTiles rebuilds every
 * placement from Brains, the current filter text and the header's show-hidden toggle. Typing in
 * the search box only records the text and a timestamp, and a background thread later applies it
 * through LayoutTiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio.Widgets;
using WelreLio.Core;
using WelreLio.Core.Connections;
using WelreLio.Desktop.Controls;
using WelreLio.Storage;
using WelreLio.Sys.Logging;
using WelreLio.Sys.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Canvas holding the header bar and a swappable body, which is either the scrolling tile
    /// canvas or the empty-state widget.
    /// </summary>
    public class BrainsView : Canvas
    {
        #region Fields

        /// <summary>
        /// Height passed to each connection row widget, while the row is placed in a 50-pixel-high
        /// slot.
        /// </summary>
        private const int RowHeight = 40;

        private Widget _content;

        private TileCanvas _tileCanvas;
        private Widget _filterHeader;
        private Button _clearFilterButton;

        private ScrollView _scrollView;
        public EmptyBrainsView EmptyView;

        private int _columnCount;
        public List<BrainInfo> Brains;

        /// <summary>
        /// Tile views keyed by GetCacheKey, reused across layouts until ClearTiles disposes them.
        /// </summary>
        private Dictionary<string, BrainTileView> _tileCache;

        private readonly BrainsPage _page;

        /// <summary>
        /// Search state shared between the UI thread, which sets these fields, and the filter
        /// thread, which reads them and applies the filter.
        /// </summary>
        private bool _filterPending;
        private long _filterChangedTicks;
        private string _filterText;
        private string _appliedFilterText;
        private Thread _filterThread;
        private bool isDisposed;

        public Action<BrainInfo> BrainOpened;

        private readonly ConnectionPreferences _connectionPreferences;

        public Rectangle LastBounds;

        #endregion

        #region Properties

        public SearchBox SearchBox => Header.SearchBox;

        public HeaderBar Header { get; private set; }

        /// <summary>
        /// Replacing the body removes the old widget from this canvas and adds the new one at
        /// BodyBounds; assigning the current widget again does nothing.
        /// </summary>
        private Widget BodyWidget
        {
            get => _content;
            set
            {
                if (_content == value)
                    return;

                if (_content != null)
                    RemoveChild(_content);

                _content = value;
                AddChild(_content, BodyBounds);
            }
        }

        /// <summary>
        /// The header spans the full width at the top, and the body takes the remaining height
        /// below it.
        /// </summary>
        private Rectangle HeaderBounds => new Rectangle(0, 0, Size.Width, Header.HeightRequest);

        private Rectangle BodyBounds => new Rectangle(0, Header.HeightRequest, Size.Width, Size.Height - Header.HeightRequest);

        /// <summary>
        /// True only while the empty-state widget is the current body.
        /// </summary>
        public bool IsShowingEmptyView => EmptyView != null && BodyWidget == EmptyView.Widget;

        #endregion

        #region Constructors

        public BrainsView(BrainsPage page)
        {
            // _page must be set before BuildLayout, because the header is built with the page's
            // connection id.
            _page = page;
            BuildLayout();

            // Any storage change re-shows the page's current connection; Dispose removes this
            // handler.
            StorageEvents.BrainsChanged += OnBrainsChanged;

            _connectionPreferences = AppState.ConnectionSettings.Load(page.ConnectionId);
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            // Cleanup touches widgets, so it runs on the application thread before the base
            // disposal; isDisposed then makes later LayoutTiles calls return early.
            Application.ExecuteOnApplicationThread(() =>
            {
                ClearTiles(true);

                StorageEvents.BrainsChanged -= OnBrainsChanged;
                Header.SearchBox.TextChanged -= OnSearchTextChanged;

                EmptyView?.Destroy();
            }, true);

            base.Dispose(disposing);

            isDisposed = true;
        }

        /// <summary>
        /// XORs each character with a mask derived from the key. The seed is the sum of the key's
        /// first four characters, and the mask at index i is (seed + 7·i) % 255. For example, with
        /// a seed of 300, index 0 uses 45 and index 1 uses 52.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ ((seed + (i * 7)) % 255));

            return new string(chars);
        }

        // Warning: Does not call base.Dispose.
        private void ClearTiles(bool disposeCachedViews)
        {
            // Empties the tile canvas and drops the filter-result panel along with its button
            // handler; cached tile views are disposed only when asked.
            _tileCanvas.Clear();

            if (_filterHeader != null)
            {
                _clearFilterButton.Clicked -= ClearFilter;
                _filterHeader.Dispose();
                _filterHeader = null;
            }

            if (disposeCachedViews)
            {
                foreach (var value in _tileCache.Values)
                    value.Dispose();

                _tileCache.Clear();
            }
        }

        #region CachedView

        /// <summary>
        /// The hidden flag is part of the key, so hiding or unhiding a brain produces a separate
        /// cached view rather than reusing the old one.
        /// </summary>
        private string GetCacheKey(BrainInfo brain, bool isHidden)
        {
            return brain.Id.ToString() + brain.ConnectionId.ToString() + isHidden.ToString();
        }

        /// <summary>
        /// Returns the cached view refreshed with the latest brain data, or creates and caches a
        /// new one. BrainOpened is invoked directly when a tile opens, so it must be assigned by
        /// then.
        /// </summary>
        private BrainTileView GetTileView(BrainInfo brain)
        {
            BrainTileView view;

            var isHidden = IsHidden(brain);
            if (_tileCache.ContainsKey(GetCacheKey(brain, isHidden)))
            {
                view = _tileCache[GetCacheKey(brain, isHidden)];
                view.Update(brain);
            }
            else
            {
                view = new BrainTileView(brain, isHidden);
                view.OnOpen = openedBrain => BrainOpened.Invoke(openedBrain);
                _tileCache.Add(GetCacheKey(brain, isHidden), view);
            }

            return view;
        }

        #endregion

        #region ConnectionSelection

        /// <summary>
        /// Delegates to the page rather than reloading here, so a change in storage refreshes the
        /// whole connection view.
        /// </summary>
        private void OnBrainsChanged(object sender, EventArgs e) => _page.ShowConnection(_page.ConnectionId);

        private void BuildLayout()
        {
            // The search box lives in the header; clicking empty canvas space moves focus back to
            // it.
            var searchBox = new SearchBox(SearchBoxStyle.Compact, true, false, true)
            {
                WidthRequest = 200,
                PlaceholderText = Strings.Get(Decode("\\yvHz]U&&'y\u0018\u000C\0\u0007\u001FóÊý÷ôÊØ", "¶¢\u0095\""), 0, false),
                ShowClearButton = true
            };

            Header = new HeaderBar(_page.ConnectionId, null, ActionHelper.Empty, ActionHelper.Empty, ActionHelper.Empty, new List<ToolbarItem>(), new List<ToolbarItem>(), searchBox, 40);
            AddChild(Header);
            Header.SearchBox.TextChanged += OnSearchTextChanged;

            _tileCanvas = new TileCanvas {BackgroundColor = ThemeColors.Background};
            _scrollView = new ThemedScrollView {VerticalScrollPolicy = ScrollPolicy.Automatic, HorizontalScrollPolicy = ScrollPolicy.Never, Content = _tileCanvas, CanGetFocus = false, BackgroundColor = ThemeColors.Background};
            _tileCache = new Dictionary<string, BrainTileView>();

            _tileCanvas.ButtonPressed += (sender, args) => Header.SearchBox.SetFocus();

            // The scroll view starts as the body; LayoutTiles may swap in the empty view later.
            BodyWidget = _scrollView;
            UpdateLayout();
        }

        #endregion

        protected override void OnBoundsChanged() => UpdateLayout();
        public void UpdateLayout()
        {
            // Skips work while the view has no size yet, or when the bounds match the last
            // completed layout.
            if (Bounds == Rectangle.Zero || LastBounds == Bounds)
                return;

            SetChildBounds(Header, HeaderBounds);
            if (BodyWidget != null)
                SetChildBounds(BodyWidget, BodyBounds);
            LayoutTiles();

            LastBounds = Bounds;
        }

        /// <summary>
        /// Name order builds a new list. Recent order sorts in place: brains that have an access
        /// record come first, newest first, and brains without one go last in no fixed order.
        /// SingleOrDefault expects at most one record per brain id.
        /// </summary>
        public void SortBrains()
        {
            if (AppState.Preferences.BrainSortOrder == BrainSortOrder.Name)
                Brains = Brains.OrderBy(brain => brain.Name).ToList();
            else
            {
                var records = AppState.Store.GetRecentBrains(_page.ConnectionId);
                Brains.Sort((first, second) =>
                {
                    var firstRecord = records.SingleOrDefault(record => record.BrainId == first.Id);
                    var secondRecord = records.SingleOrDefault(record => record.BrainId == second.Id);

                    if (firstRecord == null && secondRecord == null)
                        return 0;
                    if (firstRecord == null)
                        return 1;
                    if (secondRecord == null)
                        return -1;

                    return -firstRecord.LastAccessed.CompareTo(secondRecord.LastAccessed);
                });
            }
        }

        /// <summary>
        /// Shows the stored list at once, then syncs a remote connection in the background and
        /// re-lays out with the list fetched after the sync. forceSync is passed through to the
        /// sync call.
        /// </summary>
        public void Reload(bool forceSync = false)
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                // Disposes every cached tile, so each tile is recreated on the next layout.
                ClearTiles(true);

                Brains = AppState.Store.GetBrains(_page.ConnectionId, true, true, false);
                SortBrains();
                LayoutTiles();

                // The local connection has nothing to sync, so only the second fetch runs for it.
                TaskUtil.EnableExceptionLogging(Task.Run(() =>
                {
                    if (_page.ConnectionId != Connection.LocalId)
                        AppState.SyncConnection(AppState.Store.Connections.Single(connection => connection.Id == _page.ConnectionId), forceSync);

                    var brains = AppState.Store.GetBrains(_page.ConnectionId, true, true, true);

                    // The result is handed back through the action queue and then the application
                    // thread, because Brains and the widgets are touched only there.
                    ActionHelper.Enqueue(() =>
                    {
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            Brains = brains;
                            SortBrains();
                            LayoutTiles();
                        }, true);
                    });
                }));
            }, true);
        }

        public void RefreshHeader()
        {
            Application.Invoke(() => { Header.Refresh(); }, true);
        }

        /// <summary>
        /// Builds the whole body in one pass on the application thread. It places brain tiles, an
        /// optional filter-result panel, an add-connection panel for the local connection, and
        /// signed-in then signed-out connection rows. Every widget placed is collected in views, so
        /// anything left over from earlier layouts is removed at the end.
        /// </summary>
        public void LayoutTiles()
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                // Each tile slot is 296 pixels wide with 80 reserved for margins, and at least one
                // column is kept. For example, a width of 1000 gives 920 / 296 = 3 columns.
                _columnCount = (int) ((Bounds.Width - 80) / 296);
                _columnCount = Math.Max(_columnCount, 1);

                if (_columnCount == 0 || isDisposed)
                    return;

                var otherConnections = AppState.Store.Connections.Where(p => p.Id != _page.ConnectionId).ToList();

                // The empty view appears only when no list has been loaded, or when there are no
                // brains and no other connections to list.
                if (Brains == null ||
                    (Brains.Count == 0 && otherConnections.Count == 0))
                {
                    if (!IsShowingEmptyView)
                    {
                        if (EmptyView == null)
                            EmptyView = new EmptyBrainsView();

                        EmptyView.Update(_page.ConnectionId != Connection.LocalId);
                        BodyWidget = EmptyView.Widget;
                    }

                    return;
                }

                var views = new List<Widget>();

                BodyWidget = _scrollView;

                var lastLine = 0;
                var tileWidth = 296d;
                // Centres the grid and adds 20. With a width of 1000 and 3 columns: (1000 − 888) /
                // 2 + 20 = 76.
                var leftMargin = (Size.Width - _columnCount * tileWidth) /
                                 2 + 20;

                List<BrainInfo> tiles;
                // A brain matches when its name contains the filter, ignoring case. Its id text is
                // searched only once the filter has at least four characters.
                if (string.IsNullOrEmpty(_filterText))
                    tiles = Brains;
                else
                {
                    tiles = new List<BrainInfo>();
                    foreach (var brain in Brains)
                    {
                        if (brain.Name != null &&
                            brain.Name.ToLowerInvariant().Contains(_filterText.ToLowerInvariant()))
                        {
                            tiles.Add(brain);
                            continue;
                        }

                        var guid = brain.Id;
                        if (guid.ToString().ToLowerInvariant().Contains(_filterText.ToLowerInvariant())
                            && _filterText.Length >= 4)
                            tiles.Add(brain);
                    }
                }

                var matchCount = tiles.Count;
                // Counted before hidden and missing brains are removed, so the panel reports only
                // brains excluded by the search.
                var filteredOutCount = Brains.Count - tiles.Count;

                var hiddenTiles = new List<BrainInfo>();

                // With the header's toggle off, hidden brains are left out. With it on, they stay
                // and are drawn at half opacity below.
                if (!Header.ShowHidden)
                {
                    foreach (var brain in tiles)
                    {
                        if (IsHidden(brain))
                            hiddenTiles.Add(brain);
                    }

                    tiles = tiles.Except(hiddenTiles).ToList();
                }

                var missingTiles = new List<BrainInfo>();

                foreach (var brain in tiles)
                {
                    var folder = brain.Folder;
                    // Local brains whose folder is missing are logged and left out; remote brains
                    // are kept whatever their folder state.
                    if (folder.State == BrainFolderInfo.FolderState.Missing && !brain.IsRemote)
                    {
                        Logger.Warning(LogFormat.Format(Decode("\u0084«º\u0094Í\u009C\u009Ap*\u007Fw?GNW^1:p#1_L", "e×ÃÐ3Ë>H\u009B") + brain.Name, Array.Empty<object>()), 324);
                        missingTiles.Add(brain);
                    }
                }

                tiles = tiles.Except(missingTiles).ToList();

                for (int i = 0; i < tiles.Count; i++)
                {
                    // Tiles fill row by row. Rows step by the slot width, so vertical spacing
                    // equals horizontal spacing, starting 40 pixels from the top.
                    var line = i / _columnCount;
                    lastLine = Math.Max(line, lastLine);
                    var col = i % _columnCount;

                    var brain = tiles[i];
                    var view = GetTileView(brain);

                    var left = leftMargin + col * tileWidth;
                    var top = 40 + line * tileWidth;

                    // Tiles on a partly filled last row shift right by half a slot for each empty
                    // slot. For example, 7 tiles in 3 columns leave 2 empty slots, so the single
                    // last tile moves 296 pixels into the middle column.
                    if ((line + 1) * _columnCount > tiles.Count)
                    {
                        var emptyTiles = (line + 1) * _columnCount - tiles.Count;

                        left += emptyTiles * 0.5 * tileWidth;
                    }

                    if (Header.ShowHidden && IsHidden(brain))
                        view.Opacity = 0.5;
                    else
                        view.Opacity = 1;
                    views.Add(view);
                    _tileCanvas.Place(view, new Rectangle(left, top, 256, 256));
                }

                // Y just below the last tile row. With no tiles, lastLine stays 0, so this reduces
                // to 40.
                var bottomlineY = (lastLine + 1) * tileWidth + 40;

                if (tiles.Count == 0)
                    bottomlineY -= tileWidth;

                // The panel is rebuilt on every layout; ClearTiles unhooks and disposes the latest
                // one.
                if (filteredOutCount > 0)
                {
                    var yFilterHeader = bottomlineY;
                    bottomlineY += 80;

                    var panel = new DrawnPanel(DrawSectionHeader);

                    var headerBox = new HBox();
                    Label label = new ThemedLabel(string.Format(Strings.Get(Decode("JkfoBMT\u0016}4,=5\u0011/\u0019\u001B\nàþöþ", ":þ\rÀ+\nÓc§\u000Ci"), 0, false), filteredOutCount, filteredOutCount + matchCount)) {MarginLeft = 15};
                    headerBox.PackStart(label);
                    _clearFilterButton = new ThemedButton(Strings.Get(Decode("ÝòíÖÍÔßï\u008B£³¼\u0096\u00AD\u009B\u0095um}", ""), 0, false)) {Margin = 8};
                    _clearFilterButton.Clicked += ClearFilter;
                    headerBox.PackStart(_clearFilterButton);
                    panel.Content = headerBox;
                    _filterHeader = panel;

                    views.Add(_filterHeader);

                    _tileCanvas.Place(_filterHeader, new Rectangle(leftMargin, yFilterHeader, Size.Width - leftMargin * 2, 40));
                }

                // Only the local connection gets the panel whose button opens the add-connection
                // URL.
                if (_page.ConnectionId == Connection.LocalId)
                {
                    var yAddHeader = bottomlineY;
                    bottomlineY += 80;

                    var panel = new DrawnPanel(DrawSectionHeader);
                    var headerBox = new HBox();
                    Button addButton = new ThemedButton(Decode("ý", "ú\u008Dº\u009A°\u0003\u00ADYuid\u00AD6¯") + Strings.Get(Decode("", ""), 0, false) + Decode("1", "7o\u009DÌm®")) {Margin = 8, MarginLeft = 15};
                    addButton.Clicked += (sender, args) => DesktopApp.OpenUrl(AppState.Store.GetAddConnectionUrl());
                    headerBox.PackStart(addButton, false, false);
                    Label label = new ThemedLabel(Strings.Get(Decode("", "Âü\u008F»"), 0, false)) {MarginLeft = 8};
                    headerBox.PackStart(label);
                    panel.Content = headerBox;

                    _tileCanvas.Place(panel, new Rectangle(leftMargin, yAddHeader, Size.Width - leftMargin * 2, 40));
                    views.Add(panel);
                }

                // Signed-in connections are listed before signed-out ones, and each group is
                // ordered by the connections' own comparison.
                var signedInConnections = otherConnections.Where(p => p.IsAuthenticated).ToList();

                var signedOutConnections = otherConnections.Where(p => !p.IsAuthenticated).ToList();

                signedInConnections.Sort();
                signedOutConnections.Sort();

                // Both connection sections appear only when the ShowConnections preference is on.
                // Each has a 40-pixel header, with rows every 60 pixels starting 60 below it and a
                // 20-pixel gap after the last row.
                if (signedInConnections.Count > 0 && AppState.Preferences.ShowConnections)
                {
                    var yConnectionHeader = bottomlineY;
                    var panel = new DrawnPanel(DrawSectionHeader);

                    var headerBox = new HBox();
                    Label label = new ThemedLabel(Strings.Get(Decode("", "Þê!b\u001B÷\nZu\u0008\u0007"), 0, false)) {MarginLeft = 8};
                    label.Font = label.Font.WithWeight(FontWeight.Bold);
                    headerBox.PackStart(label);
                    panel.Content = headerBox;
                    _tileCanvas.Place(panel, new Rectangle(leftMargin, yConnectionHeader, Size.Width - leftMargin * 2, 40));
                    views.Add(panel);

                    yConnectionHeader += 60;
                    foreach (var connection in signedInConnections)
                    {
                        // Rows are indented 20 from the margin on both sides. For example, a width
                        // of 1000 with a margin of 76 gives 1000 − 192 = 808.
                        var rowWidth = (int) (Size.Width - (leftMargin + 20) * 2);
                        var widget = ConnectionRowFactory.Create(connection, rowWidth, RowHeight, null, OpenConnection, RemoveConnection);
                        _tileCanvas.Place(widget, new Rectangle(leftMargin + 20, yConnectionHeader, rowWidth, 50));
                        yConnectionHeader += 60;
                        views.Add(widget);
                    }

                    bottomlineY = yConnectionHeader + 20;
                }

                if (signedOutConnections.Count > 0 && AppState.Preferences.ShowConnections)
                {
                    var yConnectionHeader = bottomlineY;
                    var panel = new DrawnPanel(DrawSectionHeader);
                    var headerBox = new HBox();
                    Label label = new ThemedLabel(Strings.Get(Decode("7\u0013àäàñ³åÈÑÖµ©ºû\u0093\u0097\u0082\u0094\u008AAdmziM^B", ""), 0, false)) {MarginLeft = 8};
                    label.Font = label.Font.WithWeight(FontWeight.Bold);
                    headerBox.PackStart(label);
                    panel.Content = headerBox;
                    _tileCanvas.Place(panel, new Rectangle(leftMargin, yConnectionHeader, Size.Width - leftMargin * 2, 40));
                    views.Add(panel);

                    yConnectionHeader += 60;
                    foreach (var connection in signedOutConnections)
                    {
                        var rowWidth = (int) (Size.Width - (leftMargin + 20) * 2);
                        var widget = ConnectionRowFactory.Create(connection, rowWidth, RowHeight, null, OpenConnection, RemoveConnection);
                        _tileCanvas.Place(widget, new Rectangle(leftMargin + 20, yConnectionHeader, rowWidth, 50));
                        yConnectionHeader += 60;

                        views.Add(widget);
                    }

                    bottomlineY = yConnectionHeader + 20;
                }

                // Gives the scroll view enough extent to reach the last section.
                _tileCanvas.MinHeight = bottomlineY + 20;
                // Removes from the canvas any cached tile or panel that was not placed in this
                // pass. Cached tiles stay in the cache for later reuse.
                _tileCanvas.RemoveAllExcept(views);
                Header.Invalidate();
            }, true);
        }

        #region SectionHeader (Drawing)

        /// <summary>
        /// Draws a section panel's background as a filled rounded rectangle with a radius of 10.
        /// </summary>
        private void DrawSectionHeader(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            context.SetColor(ThemeColors.HeaderBackground);
            context.RoundRectangle(bounds, 10);
            context.Fill();
        }

        #endregion

        /// <summary>
        /// Reloading disposes the cached tiles and rebuilds the list without the removed
        /// connection.
        /// </summary>
        private void RemoveConnection(Connection connection)
        {
            AppState.Store.RemoveConnection(connection);
            Reload(false);
        }

        /// <summary>
        /// An authenticated connection becomes current at once. Otherwise a login dialog opens for
        /// the server whose URL matches the connection, and First throws if no server matches.
        /// </summary>
        private void OpenConnection(Connection connection)
        {
            if (connection.IsAuthenticated)
            {
                AppState.CurrentConnectionId = connection.Id;
                _page.ShowConnection(connection.Id);

                DesktopApp.MainWindow.ConnectionBar.QueueDraw();
                return;
            }

            var dialog = new LoginDialog(AppState.Store.GetServers().First(server => ((Server) server).Url == connection.ServerUrl), connection.UserName);
            dialog.Run(DesktopApp.MainWindow);

            // The view switches only when the dialog reports a connection id; otherwise the
            // current connection stays.
            if (dialog.ConnectionId != Guid.Empty)
            {
                AppState.CurrentConnectionId = dialog.ConnectionId;
                _page.ShowConnection(dialog.ConnectionId);

                DesktopApp.MainWindow.ConnectionBar.QueueDraw();
            }
        }

        /// <summary>
        /// Linear scan of the hidden ids stored for the brain's own connection, which is read again
        /// on every call.
        /// </summary>
        public bool IsHidden(BrainInfo brain)
        {
            foreach (var hiddenId in AppState.ConnectionSettings.GetHiddenBrainIds(brain.ConnectionId))
            {
                if (brain.Id == hiddenId)
                    return true;
            }

            return false;
        }

        #region SearchHandling

        /// <summary>
        /// Calls the handler directly so the cleared filter is scheduled at once.
        /// </summary>
        private void ClearFilter(object sender, EventArgs e)
        {
            Header.SearchBox.Text = "";
            OnSearchTextChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs on the UI thread. It normalises the text and starts the filter thread on first use.
        /// It then marks the filter pending with a timestamp, so the thread applies only the latest
        /// text.
        /// </summary>
        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            _filterText = Header.SearchBox.Text.Trim().ToLower();

            // If the filter is the same as last applied, do not continue.
            if (_filterText.Equals(_appliedFilterText))
            {
                _filterPending = false;
                return;
            }

            if (_filterThread == null)
            {
                _filterThread = new Thread(FilterLoop) {IsBackground = true};
                _filterThread.Start();
            }

            _filterPending = true;
            _filterChangedTicks = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Background loop that runs for the life of the process. Every 200 ms it checks for a
        /// pending filter; the timestamps are DateTime ticks of 100 ns each.
        /// </summary>
        private void FilterLoop()
        {
            while (true)
            {
                var wait = 200;

                try
                {
                    Thread.Sleep(wait);
                }
                catch (Exception)
                {
                }

                if (!_filterPending)
                    wait = 1000;
                else
                {
                    wait = 200;
                    var currentTicks = DateTime.Now.Ticks;

                    // Text longer than one character waits until more than 1000 ticks have passed
                    // since the last change. Text of zero or one character waits until more than
                    // 2000 ticks have passed.
                    if (_filterText.Length <= 1 || currentTicks - _filterChangedTicks <= 1000)
                    {
                        if (_filterText.Length > 1)
                            continue;

                        if (currentTicks - _filterChangedTicks <= 2000)
                            continue;
                    }

                    // Records the applied text before the layout, so typing the same text again is
                    // ignored by OnSearchTextChanged.
                    _appliedFilterText = _filterText;
                    _filterPending = false;

                    // The scroll reset is posted to the UI thread; LayoutTiles moves itself onto
                    // the application thread.
                    Application.Invoke(() => { _scrollView.ScrollToPoint(new Point(0, 0)); }, true);
                    LayoutTiles();
                }
            }
        }

        #endregion

        #region Logging

        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", "v\u009E¢\u0018äe\nzx\u0082M?ì"));

        #endregion

        #endregion

        /// <summary>
        /// Special canvas used to package views in a way the XWT wants
        /// </summary>
        public class TileCanvas : Xwt.Canvas
        {
            /// <summary>
            /// Tracks the widgets added through Place, which lets placement and removal tell new
            /// widgets from existing ones.
            /// </summary>
            private HashSet<Widget> _children = new HashSet<Widget>();

            /// <summary>
            /// A widget that is already a child is only moved, so reused tile views are never added
            /// twice.
            /// </summary>
            public void Place(Widget widget, Rectangle bounds)
            {
                if (_children.Contains(widget))
                {
                    SetChildBounds(widget, bounds);
                    return;
                }

                _children.Add(widget);
                AddChild(widget, bounds);
            }

            /// <summary>
            /// Materialises the list before removing, because _children changes during the loop.
            /// </summary>
            public void RemoveAllExcept(IEnumerable<Widget> keep)
            {
                foreach (var view in _children.Where(child => !keep.Contains(child)).ToList())
                {
                    RemoveChild(view);
                    _children.Remove(view);
                }
            }

            /// <summary>
            /// Clears the tracking set together with the canvas, so Place adds widgets afresh
            /// afterwards.
            /// </summary>
            public new void Clear()
            {
                base.Clear();
                _children.Clear();
            }
        }
    }
}
