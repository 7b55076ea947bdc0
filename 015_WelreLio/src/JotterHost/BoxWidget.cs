/*
 * Hosts a box-and-notes editor as a vertical panel that stacks a toolbar above a wrapper view made
 * by the view factory, and routes the organizer's and wrapper view's events to this widget's
 * handlers or re-raises them as its own events. The constructor must obtain the wrapper view
 * first, because Organizer and App are both reached through it. Box view starts on and the
 * requested mode is applied only once the organizer reports Loaded, which is also when the widget
 * registers with the tracker. Most state flags are read live from shared settings rather than
 * stored here. A single background loop, shared by all instances, cleans the widget registry every
 * ten seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.API;
using CalsaVia;
using WelreLio.Core;
using WelreLio.Core.Interfaces;
using WelreLio.Core.Services;
using WelreLio.Desktop;
using WelreLio.Desktop.Notes;
using WelreLio.Logging;
using Xwt;

namespace WelreLio.JotterHost
{
    public partial class BoxWidget : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Pause between registry cleanup passes in the background loop, in milliseconds.
        /// </summary>
        private const int RefreshIntervalMs = 10000;
        private const int DefaultLimit = 100;
        private readonly IIxlerioWrapperView _wrapperView;
        public readonly IRepeaterHost Host;
        public readonly NotesTextEditor TextEditor;
        private Thought _focusThought;
        private LayoutCache _layoutCache;
        private RenderState _renderState;
        private IrSens _irSens;
        private SelectionTracker _selection;
        private bool _enableBoxView;
        public readonly BoxToolbarHost Toolbar;
        private IIxlerioBox _realBox;
        private readonly IBoxService _boxService;
        private Thought _hoverThought;
        private DragState _dragState;
        private const int MaxLinkItems = 100;
        private List<LinkItem> _linkItems;
        private Guid _sessionId;
        private bool _isUpdating;
        private BoxEntry _lastEntry;
        private bool _isDirty;
        private DateTime _lastRefresh;

        public Widget ContentWidget { get; private set; }

        public event EventHandler<FullScreenTransitionEventArgs>? FullScreenTransition;
        public event EventHandler<AppEventArgs>? ContextChanged;
        public event EventHandler<Xwt.KeyEventArgs>? KeyPressed;
        public event EventHandler<IIxlerioNotesEditorNoteBoxEventArgs>? NoteBoxChanged;

        /// <summary>
        /// Each of these flags reads shared application settings on every call, so nothing is
        /// cached per widget and two reads can differ if the settings change in between.
        /// </summary>
        public bool IsListLoaded
        {
            get => AppServices.Settings.IsListLoaded;
        }
        public bool IsEditing
        {
            get => AppServices.Settings.IsEditing;
        }
        public bool IsInProgress
        {
            get => AppServices.Settings.IsInProgress;
        }

        public bool IsActualZoom
        {
            get => AppServices.Settings.IsActualZoom;
        }
        public bool IsReadOnly
        {
            get => AppServices.Settings.IsReadOnly;
        }
        public bool IsNavigating
        {
            get => AppServices.Settings.IsNavigating;
        }
        public bool IsCommunicating
        {
            get => AppServices.Settings.IsCommunicating;
        }
        public bool IsDesignMode
        {
            get => AppServices.Settings.IsDesignMode;
        }
        public bool IsBoxFull
        {
            get => AppServices.Settings.IsBoxFull;
        }
        public bool IsBoxSetForFullView
        {
            get => AppServices.Settings.IsBoxSetForFullView;
        }
        public IBox LoadedBox
        {
            get => AppServices.Settings.LoadedBox;
        }
        public int JmxVersion
        {
            get => AppServices.Settings.JmxVersion;
        }
        public bool ShowToolbarOnHover
        {
            get => AppServices.Settings.ShowToolbarOnHover;
        }
        public IIxlerioView IxlerioView
        {
            // The cast throws InvalidCastException if Host is not a RepeaterHost.
            get => ((RepeaterHost)Host).Workspace.IxlerioView;
        }
        public ISmartTextView? TitleView { get; set; }
        public ISmartTextView? NoteView { get; set; }
        public string TitleText { get; set; }
        public string SubtitleText { get; set; }
        public string ToolTipText { get; set; }

        public Thought FocusThought
        {
            get
            {
                // A thought focused explicitly on this widget takes priority; otherwise the root
                // of the organizer's active thought is used.
                if (_focusThought != null)
                    return _focusThought;
                return Organizer.ActiveThought.Root;
            }
        }

        public string GetEscapedTemplateValue(IBoxWidgetTemplate template)
        {
            return UrlUtil.Escape(Host.GetTemplateValue(template));
        }
        public bool EnableBoxText
        {
            get { return AppFlags.EnableBoxText; }
        }
        public string DownloadingNoteText
        {
            get
            {
                // The enum names are appended to the download prefix, so only notes starting with
                // the prefix plus "Downloading" or "Downloaded" are returned; any other note, or
                // none at all, yields an empty string rather than null.
                if (Organizer.App.TryGetNoteText(Organizer.ActiveThought, out string noteText)
                    && (noteText.StartsWith(NoteMarkers.DownloadPrefix + DownloadState.Downloading.ToString())
                        || noteText.StartsWith(NoteMarkers.DownloadPrefix + DownloadState.Downloaded.ToString())))
                    return noteText;
                else
                    return "";
            }
        }

        internal void ApplyPendingRange()
        {
            // The stored range is pushed to the text editor only while the flag is set; otherwise
            // the call does nothing.
            if (__xxxxx_xx_xx_x_x_xx)
                TextEditor.UpdateRange(_rangeStart, _rangeEnd);
        }

        private static void StartCleanupLoop()
        {
            // The static flag keeps repeated constructions from starting more than one loop for
            // the whole process.
            if (_x_____xx_xx_____xx__x__)
                return;

            _x_____xx_xx_____xx__x__ = true;

            Task.Run(async () =>
            {
                // The loop never exits; a failed cleanup is logged and the next pass still runs
                // after the sleep.
                while (true)
                {
                    try
                    {
                        BoxWidgetRegistry.Cleanup();
                    }
                    catch (Exception ex)
                    {
                        _x__x_x_x__xx__x_x.Write(LogMessage.Format(string.Concat("Fomely, a run-on paragraph, is the longest paragraph that can make sense. A paragraph can be written in complete sentences; however, if it has multiple related ideas, then a run-on paragraph does just fine. The most important thing is that the paragraph maintain cohesion and always have a clear purpose. The run-on paragraph is not like the run-on sentence. Here's an example of a run-on paragraph:", $"{ex}"), Array.Empty<object>()), 139);
                    }
                    System.Threading.Thread.Sleep(RefreshIntervalMs);
                }
            });
        }

        public static bool IsSessionActive
        {
            // False both when no session exists and when the session is present but inactive.
            get { return BoxWidgetRegistry.ActiveSession != null && BoxWidgetRegistry.ActiveSession.IsActive; }
        }

        public IIxlerioOrganizer Organizer { get { return _wrapperView.Organizer; } }
        public IxlerioApp App { get { return Organizer.App; } }
        public IIxlerioWrapperView WrapperView { get { return _wrapperView; } }

        public bool EnableBoxView
        {
            get { return _enableBoxView; }
            set
            {
                _enableBoxView = value;
                // ForceSideToolbar overrides everything; otherwise the side toolbar follows box
                // view only when EnableSideToolBar is on. For example, with no forcing,
                // EnableSideToolBar true and value false, the side toolbar hides and the notes
                // editor shows.
                if (AppServices.Settings.ForceSideToolbar)
                    Organizer.ShowSideToolbar = true;
                else
                    Organizer.ShowSideToolbar = AppServices.Settings.EnableSideToolBar ? _enableBoxView : false;

                // The title editor needs box view off and the title setting on; the notes editor
                // only needs box view off.
                Organizer.ShowTitleEditor = !_enableBoxView && AppServices.Settings.ShowTitleEditor;
                Organizer.ShowNotesEditor = !_enableBoxView;

                // Toolbar is still null when the constructor first sets this property, so the
                // check avoids a null reference at that point.
                if (_enableBoxView && Toolbar != null)
                    Toolbar.ResizeEx = false;
            }
        }

        public static void ScaleZoom(float scaleMultiplier)
        {
            var widget = ZoomableWidget;
            // The factor compounds on each call: 1.25 applied twice gives 1.5625 times the start
            // value. Nothing happens without an active session whose options allow zoom.
            if (widget != null)
                widget._x_xx_x______xx__xxxxxx *= scaleMultiplier;
        }

        protected static bool CanZoom
        {
            // Each link of the chain is null-checked, so a missing session or missing options
            // reads as "cannot zoom".
            get { return BoxWidgetRegistry.ActiveSession != null && BoxWidgetRegistry.ActiveSession.Options != null && BoxWidgetRegistry.ActiveSession.Options.AllowZoom; }
        }
        protected static BoxWidget? ZoomableWidget
        {
            get { return CanZoom ? BoxWidgetRegistry.ActiveSession.Widget : null; }
        }

        public BoxWidget(IRepeaterHost host, IIxlerioBox box, IxlerioContext context, IIxlerioToolbar toolbar, bool enableBoxView, bool fullOpacity, bool showToolbar)
        {
            _selection = new SelectionTracker();
            Host = host;
            _realBox = box;
            _boxService = AppServices.Locator.Resolve<IBoxService>();
            // The wrapper view comes back through the out parameter, and Organizer and App read
            // it, so no organizer access may move above this line.
            ContentWidget = AppServices.ViewFactory.CreateWrapperView(toolbar, true, out _wrapperView);
            // Box view is forced on during construction; the requested value replaces it when the
            // organizer fires Loaded.
            EnableBoxView = true;

            Organizer.Loaded += delegate { EnableBoxView = enableBoxView; BoxWidgetTracker.Register(this); };
            if (enableBoxView)
                Organizer.IncreaseWorkingSetOnNextUpdate();
            App.Context = context;
            App.Initialize();
            // The text editor must exist before its link preview method is handed to the organizer
            // below.
            TextEditor = new NotesTextEditor(Host, this);
            InitializeLayout();

            Organizer.ZoomPadMin = AppServices.Settings.ZoomPadMin;
            Organizer.ZoomPadMax = 100;
            Organizer.TextFilter = CleanNoteText;
            Toolbar = new BoxToolbarHost(this, enableBoxView);
            Toolbar.IsMajor = true;

            // This cast, like the one in IxlerioView, throws if the host is not a RepeaterHost.
            _irSens = new IrSens((RepeaterHost)host, AppServices.Locator.Resolve<IThemeManager>(), AppFlags.EnableBoxText);
            Organizer.Sense = _irSens;

            this.Spacing = 0;
            // Packing order fixes the layout: the toolbar keeps its natural height on top, and the
            // content view expands to fill the rest.
            PackStart((Widget)Toolbar, false);
            PackStart(ContentWidget, true);
            if (fullOpacity)
            {
                _wrapperView.Opacity = 1f;
            }
            if (!showToolbar) ((Widget)Toolbar).Visible = false;

            // Wrapper view events are re-raised with this widget as sender, so subscribers see the
            // widget and not its inner view.
            _wrapperView.NoteBoxChanged += delegate (object sender, IIxlerioNotesEditorNoteBoxEventArgs e)
            {
                NoteBoxChanged?.Invoke(this, e);
            };

            App.StateChanged += OnAppStateChanged;

            _wrapperView.NoteTransition += delegate (object sender, IIxlerioNotesEditorNoteEventArgs e)
            {
                FullScreenTransition?.Invoke(this, new FullScreenTransitionEventArgs(
                    e.Source, e.From, e.To));
            };

            _wrapperView.TitleChanged += OnTitleChanged;

            Organizer.Changed += OnOrganizerChanged;
            Organizer.LinkResolver = ResolveLink;

            _wrapperView.ClickAction = OnWrapperClick;

            WrapperView.StateChanged += OnWrapperStateChanged;

            _wrapperView.NoteOpened += OnNoteOpened;
            _wrapperView.NoteClosed += OnNoteClosed;
            _wrapperView.ContentChanged += OnContentChanged;

            Organizer.SelectionChanged += OnSelectionChanged;
            Organizer.LinkClicked += OnLinkClicked;
            Organizer.ThoughtActivated += OnThoughtActivated;
            Organizer.DragMoveHandler = OnDragMoved;
            Organizer.DragDropHandler = OnDragDropped;
            Organizer.CanDropHandler = CanAcceptDrop;
            Organizer.DragFeedback = OnDragFeedback;
            Organizer.DropDataParser = ParseDropData;
            Organizer.LinkPreviewProvider = TextEditor.GetLinkPreview;
            Organizer.LayoutChanged += OnContentChanged;
            Organizer.ActiveThoughtIdChanged = OnActiveThoughtIdChanged;

            RegisterSmartWidgetEvents();
            Organizer.ShowTitleEditor = false;
            RefreshTitle();
            StartCleanupLoop();
        }

        private string CleanNoteText(string text)
        {
            // Each pass takes the first plugin match whose second group starts with the download
            // prefix and replaces the whole match with its first group. The text changes after
            // every replacement, so matching starts over, and the loop ends when a pass finds no
            // such match.
            while (true)
            {
                var list = NoteParseUtil.FindPluginText(text);
                if (list.Count == 0)
                    break;
                var isLoop = false;
                for (var i = 0; i < list.Count; i++)
                {
                    if (list[i].Groups[2].Value.StartsWith(NoteMarkers.DownloadPrefix))
                    {
                        text = text.Replace(list[i].Text, list[i].Groups[1].Value);
                        isLoop = true;
                        break;
                    }
                }
                if (!isLoop)
                    break;
            }
            // After the download markers are gone, the default page URL is removed and the result
            // normalized.
            text = text.Replace(IxlerioApp.DefaultPageUrl, "");
            text = TextCleaner.Normalize(text);
            return text;
        }

        private string[] ParseDropData(byte[] data)
        {
            // With legacy serialization the bytes are first unwrapped by ReadSerializedBytes,
            // whose InvalidDataException reaches the caller unhandled.
            if (AppFlags.UseLegacySerialization)
                data = ReadSerializedBytes(data);

            var payload = DropFormat.Payload.Parse(data);
            string[] result = null;
            // Unparseable data gives null rather than an empty array; otherwise one name per
            // entry, in payload order.
            if (payload != null)
                result = payload.Entries.Select(entry => entry.Name).ToArray();
            return result;
        }

        private static byte[] ReadSerializedBytes(byte[] data)
        {
            // Expected layout: a marker byte, 16 skipped bytes, a second marker byte, a skipped
            // Int32, an Int32 length, a third marker byte, then the payload. That is 27 header
            // bytes, so a 37-byte input with length 10 returns the last 10 bytes.
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                if (reader.ReadByte() != 0)
                    throw new InvalidDataException();
                reader.ReadBytes(16);
                if (reader.ReadByte() != 15)
                    throw new InvalidDataException();
                reader.ReadInt32();
                var length = reader.ReadInt32();
                if (reader.ReadByte() != 2)
                    throw new InvalidDataException();
                // BinaryReader.ReadBytes returns fewer bytes than requested if the stream ends
                // early, while the ReadByte and ReadInt32 calls above throw EndOfStreamException
                // on a short header.
                return reader.ReadBytes(length);
            }
        }
    }
}
