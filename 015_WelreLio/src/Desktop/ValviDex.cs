/*
 * Builds the desktop notes surface: a vertical box with a toolbar above a wrapper view. The
 * constructor wires that view's organizer, notes store, link resolver and integration controller
 * together. Most editor flags read through to desktop settings on every access, so a settings
 * change shows up without anything being recomputed here. The main window's open or closed state,
 * set through _MainWindowOpen, decides notes attachment, title bar visibility and activation
 * suppression. Static accessors reach the live instance through the current desktop session, and a
 * background task refreshes the visual cache on a fixed interval.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using CalsaVia;
using Ixlerio.MarkedUp;
using WelreLio.Core;
using WelreLio.Core.Integrations;
using WelreLio.Model;
using WelreLio.Model.Notes;
using WelreLio.Model.Services;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class ValviDex : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Pause in milliseconds between background visual cache refreshes in IxlerioCaching, which
        /// is 10 seconds.
        /// </summary>
        const int CachingIntervalMs = 10000;
        const int MaxVisibleChildren = 100;

        /// <summary>
        /// Assigned through the out parameter of CreateWrapperView; Organizer, NotesStore and
        /// WrapperView all resolve through it.
        /// </summary>
        readonly IIxlerioWrapperView _mainView;
        public readonly IBrain Brain;
        public readonly IntegrationController Integrations;
        IxlerioNode _currentNode;
        DesktopCommandRouter _commandRouter;
        DesktopContextMenu _contextMenu;
        BelleRenResolver _linkResolver;
        IxlerioDropState _dropState;
        bool _mainWindowOpen;
        public readonly DesktopToolbar Toolbar;
        DesktopWindow _window;
        readonly ImageCache _imageService;
        IxlerioNode _previousNode;
        DragSession _pendingDrag;
        const int MaxRecentThoughts = 100;
        List<AttachmentInfo> _pendingAttachments;
        Guid _lastThoughtId;
        bool _isDragging;
        ThoughtHandle _draggedThought;
        bool _suppressSelectionEvents;
        DateTime _lastClickTime;

        public Widget View { get; private set; }

        public event EventHandler<WelreLioEventArgs> WelreLioEvent;
        public event EventHandler<NotesChangedEventArgs> NotesChanged;
        public event EventHandler<KeyEventArgs> KeyPressed;

        public bool IsSpellCheckEnabled { get { return DesktopServices.Settings.IsSpellCheckEnabled; } }
        public bool IsAutoCorrectEnabled { get { return DesktopServices.Settings.IsAutoCorrectEnabled; } }
        public bool IsSmartQuotesEnabled { get { return DesktopServices.Settings.IsSmartQuotesEnabled; } }
        public bool IsAutoLinkEnabled { get { return DesktopServices.Settings.IsAutoLinkEnabled; } }
        public bool IsMarkdownEnabled { get { return DesktopServices.Settings.IsMarkdownEnabled; } }
        public bool ShowFormattingBar { get { return DesktopServices.Settings.ShowFormattingBar; } }
        public bool ShowLineNumbers { get { return DesktopServices.Settings.ShowLineNumbers; } }
        public bool WrapLongLines { get { return DesktopServices.Settings.WrapLongLines; } }
        public bool IsLinkPreviewEnabled { get { return DesktopServices.Settings.IsLinkPreviewEnabled; } }
        public bool PasteAsPlainText { get { return DesktopServices.Settings.PasteAsPlainText; } }
        public NotesFontSettings DefaultNotesFont { get { return DesktopServices.Settings.DefaultNotesFont; } }
        public int TabSize { get { return DesktopServices.Settings.TabSize; } }
        public bool UseSystemSpellChecker { get { return DesktopServices.Settings.UseSystemSpellChecker; } }

        public NotesStyleSheet NotesStyleSheet
        {
            // Requires Brain to be a LocalBrain; any other IBrain makes this cast throw
            // InvalidCastException.
            get { return ((LocalBrain)Brain).NotesContext.StyleSheet; }
        }

        public IxlerioColor NotesForeground { get; set; }
        public IxlerioColor NotesBackground { get; set; }
        public string DefaultFontName { get; set; }
        public string CodeFontName { get; set; }
        public string HeadingFontName { get; set; }

        public IxlerioNode CurrentNode
        {
            get
            {
                // Falls back to the organizer's active entry node while nothing has been stored in
                // _currentNode.
                if (_currentNode == null)
                    return Organizer.ActiveEntry.Node;
                return _currentNode;
            }
        }

        private static string Decrypt(string inputText, string key)
        {
            // Sums the first four key chars into one char, wrapping to 16 bits, so a key shorter
            // than four chars throws IndexOutOfRangeException.
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = inputText.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // Each char is XORed with (k + 7i) % 255, a mask from 0 to 254 that shifts with
                // position; at i = 2 the mask is (k + 14) % 255. XOR undoes itself, so running the
                // output through again with the same key restores the input.
                chars[i] = (char)(chars[i] ^ ((k + (i * 7)) % 255));
            }
            return new string(chars);
        }

        public string DropNotesAttachment(NoteAttachment attachment)
        {
            return ClipboardCodec.Encode(Brain.ExportAttachment(attachment));
        }

        public bool IsWrapAndNotesVisible { get { return ClientFlags.IsWrapAndNotesVisible; } }

        public string NFEmailMinutesForMessage
        {
            get
            {
                string message;
                // Returns the active entry's notes only when they begin with the integration
                // payload header followed by the EmailMinutes or MeetingMinutes kind name.
                // Otherwise, including when no notes are stored, it returns an empty string.
                if (Organizer.NotesStore.TryGetNotes(Organizer.ActiveEntry, out message))
                    if (message.StartsWith(IntegrationPayload.Header + PayloadKind.EmailMinutes.ToString()) || message.StartsWith(IntegrationPayload.Header + PayloadKind.MeetingMinutes.ToString()))
                        return message;
                return "";
            }
        }

        internal void ToggleMergeProcess()
        {
            // The merge toggles only while _xxxxxx_xxxxxxxxx__x_x_x is set; otherwise the call
            // does nothing.
            if (_xxxxxx_xxxxxxxxx__x_x_x)
                Integrations.ToggleMerge(MergeSource, MergeTarget);
        }

        private static void IxlerioCaching()
        {
            // The static flag makes any call after the loop has been started return early, so
            // later constructions add no further loops.
            if (_x_x_x__xxx_xxxx___x_x__) return;
            _x_x_x__xxx_xxxx___x_x__ = true;

            Task.Run(() =>
            {
                while (true)
                {
                    // A failed refresh is logged and the loop carries on, so a single exception
                    // does not end the refresh cycle.
                    try
                    {
                        DesktopApp.RefreshVisualCache();
                    }
                    catch (Exception ex)
                    {
                        _x_x__xx_x_x__xxx____xx_.Error(LogMessage.Format("" + ex), 130);
                    }
                    // The loop has no exit, so this task keeps running on a thread-pool thread for
                    // as long as the process lives.
                    Thread.Sleep(CachingIntervalMs);
                }
            });
        }

        public static bool IsDisplayChildrenUnlimitedEntered
        {
            get {
                DesktopSession session = DesktopApp.Current;
                // A null session gives false, the same as a session without the unlimited-children
                // flag.
                if (session != null && session.IsDisplayChildrenUnlimited)
                    return true;
                return false;
            }
        }

        public event EventHandler<IxlerioWrapperWindowEventArgs> WrapperWindowClose;

        public IIxlerioOrganizer Organizer { get { return _mainView.Organizer; } }

        public IxlerioNotesStore NotesStore
        {
            get { return Organizer.NotesStore; }
        }

        public IIxlerioWrapperView WrapperView
        {
            get { return _mainView; }
        }

        public bool _MainWindowOpen
        {
            get { return _mainWindowOpen; }
            set
            {
                _mainWindowOpen = value;
                // KeepNotesAttached always forces attachment. Otherwise notes stay attached only
                // while the window is open and AttachNotesWhenOpen is set. For example, with
                // KeepNotesAttached off and AttachNotesWhenOpen on, closing the window detaches
                // the notes.
                if (DesktopServices.Settings.KeepNotesAttached)
                    Organizer.IsAttachedToWrapper = true;
                else
                    Organizer.IsAttachedToWrapper = DesktopServices.Settings.AttachNotesWhenOpen ? _mainWindowOpen : false;
                // The title bar shows only while the window is closed and the setting allows it,
                // and activation is suppressed whenever the window is closed.
                Organizer.ShowTitleBar = !_mainWindowOpen && DesktopServices.Settings.ShowNotesTitleBarWhenClosed;
                Organizer.SuppressActivation = !_mainWindowOpen;

                // The null check is needed because the constructor sets this property before
                // Toolbar has been created.
                if (_mainWindowOpen && Toolbar != null)
                    Toolbar.SearchResultsVisible = false;
            }
        }

        public static void SetZoom(float factor)
        {
            // Multiplies _xx__x__x_x_xxx_xx__xx_x on the live instance and does nothing while no
            // desktop is ready. For example, starting from 1.0, a factor of 1.25 gives 1.25 and a
            // later factor of 0.8 brings it back to 1.0.
            ValviDex instance = _Instance;
            if (instance != null)
                instance._xx__x__x_x_xxx_xx__xx_x *= factor;
        }

        protected static bool IsInstanceExists
        {
            get
            {
                return DesktopApp.Current != null && DesktopApp.Current.MainWindow != null && DesktopApp.Current.MainWindow.IsDesktopReady;
            }
        }

        protected static ValviDex _Instance
        {
            get
            {
                // Null until a current session exists, it has a main window, and that window
                // reports its desktop as ready.
                if (!IsInstanceExists)
                    return null;
                return DesktopApp.Current.MainWindow.Desktop;
            }
        }

        public ValviDex(IBrain brain, DesktopWindow window, IxlerioNotesFormatter formatter, IxlerioHost host, bool startOpen, bool fullScale, bool showToolbar)
        {
            _dropState = new IxlerioDropState();
            Brain = brain;
            _window = window;
            _imageService = DesktopServices.Locator.Get<ImageCache>();
            // Has to run before any Organizer or NotesStore access, because both read through the
            // _mainView assigned here.
            View = DesktopServices.Views.CreateWrapperView(host, true, out _mainView);
            // Starts as open so the attachment state gets set up; the Shown handler later replaces
            // it with startOpen.
            _MainWindowOpen = true;
            Organizer.Shown += (sender, e) =>
            {
                _MainWindowOpen = startOpen;
                WindowTracker.NotifyShown(this);
            };
            if (startOpen)
                Organizer.Attach();
            NotesStore.Formatter = formatter;
            NotesStore.Initialize();
            // Has to exist before the LinkPreviewProvider assignment below, which binds
            // Integrations.GetLinkPreview.
            Integrations = new IntegrationController(Brain, this);
            InitializeHotkeys();
            Organizer.ShowLinkIcons = DesktopServices.Settings.ShowLinkIcons;
            Organizer.MaxUndoLevels = 100;
            Organizer.PlainTextConverter = ConvertToPlainText;
            Toolbar = new DesktopToolbar(this, startOpen);
            Toolbar.ShowSearchBox = true;
            _linkResolver = new BelleRenResolver((LocalBrain)brain, DesktopServices.Locator.Get<IIxlerioDispatcher>(), ClientFlags.IsWrapAndNotesVisible);
            Organizer.LinkResolver = _linkResolver;
            Spacing = 0;
            // Packed first, so the toolbar sits above the view, which alone takes the extra space.
            PackStart(Toolbar, false);
            PackStart(View, true);
            if (fullScale)
                _mainView.Scale = 1f;
            if (!showToolbar)
                Toolbar.Visible = false;
            _mainView.WindowClosed += (sender, e) =>
            {
                WrapperWindowClose?.Invoke(this, e);
            };
            NotesStore.Changed += OnNotesStoreChanged;
            _mainView.Navigated += (sender, e) =>
            {
                WelreLioEvent?.Invoke(this, new WelreLioEventArgs(e.Action, e.Thought, e.Argument));
            };
            _mainView.CommandRequested += OnCommandRequested;
            Organizer.LinkClicked += OnLinkClicked;
            Organizer.UrlRewriter = RewriteUrl;
            _mainView.BackgroundClick = OnBackgroundClick;
            WrapperView.SelectionChanged += OnSelectionChanged;
            _mainView.DragStarted += OnDragStarted;
            _mainView.ContextMenuRequested += OnContextMenuRequested;
            _mainView.LayoutChanged += OnViewChanged;
            Organizer.NotesOpened += OnNotesOpened;
            Organizer.AttachmentAdded += OnAttachmentAdded;
            Organizer.ImageRequested += OnImageRequested;
            Organizer.DragEnterHandler = OnDragEnter;
            Organizer.DragOverHandler = OnDragOver;
            Organizer.CanAcceptDrop = CanAcceptDroppedData;
            Organizer.DragFeedback = OnDragFeedback;
            Organizer.ThoughtIdsFromClipboard = ReadClipboardThoughtIds;
            Organizer.LinkPreviewProvider = Integrations.GetLinkPreview;
            Organizer.ContentChanged += OnViewChanged;
            Organizer.ThoughtActivated = OnThoughtActivated;
            RegisterCommands();
            Organizer.ShowTitleBar = false;
            ApplySettings();
            // Starts the shared refresh loop; once the loop has been started, later instances
            // return from this call at once.
            IxlerioCaching();
        }

        /// <summary>
        /// Swaps integration links for their display text, then strips hidden markers and
        /// normalizes the result. A link counts as an integration link when its third part starts
        /// with the payload header, and it is replaced by its second part.
        /// </summary>
        private string ConvertToPlainText(string text)
        {
            List<IxlerioLinkParser.LinkMatch> matches;
            bool replaced;
            do
            {
                // The links are found again after each replacement because the text has changed,
                // and the loop stops after a pass that replaces nothing. String.Replace removes
                // every copy of that link's text in one step.
                matches = IxlerioLinkParser.FindLinks(text);
                if (matches.Count == 0)
                    break;
                replaced = false;
                for (int i = 0; i < matches.Count; i++)
                {
                    if (matches[i].Parts[2].Value.StartsWith(IntegrationPayload.Header))
                    {
                        text = text.Replace(matches[i].Text, matches[i].Parts[1].Value);
                        replaced = true;
                        break;
                    }
                }
            } while (replaced);
            text = text.Replace(IxlerioNotesStore.HiddenMarker, "");
            text = IxlerioTextUtil.Normalize(text);
            return text;
        }

        private string[] ReadClipboardThoughtIds(byte[] data)
        {
            ClipboardFormats.ThoughtList list;
            string[] ids;
            if (ClientFlags.UsesSerializedClipboard)
            {
                // Clipboards flagged as serialized wrap the bytes, so they are unwrapped before
                // parsing.
                data = ReadSerializedByteArray(data);
            }
            list = ClipboardFormats.ThoughtList.FromBytes(data);
            ids = null;
            if (list != null)
                ids = list.Thoughts.Select(t => t.Identifier).ToArray();
            return ids;
        }

        // Reads a byte array written in the .NET binary serialization format without deserializing arbitrary types.
        private static byte[] ReadSerializedByteArray(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            using (var reader = new BinaryReader(stream))
            {
                // Expects the stream header record (type 0), whose 16 bytes of header fields are
                // then skipped.
                if (reader.ReadByte() != 0)
                    throw new InvalidDataException("Unexpected clipboard stream header.");
                reader.ReadBytes(16);
                // In the .NET binary format, record type 15 marks a single-dimension primitive
                // array; the Int32 read and dropped after it is the object id.
                if (reader.ReadByte() != 15)
                    throw new InvalidDataException("Clipboard data is not a byte array.");
                reader.ReadInt32();
                int length = reader.ReadInt32();
                // The element type byte must be 2, meaning Byte, and the length has to fit within
                // the rest of the stream. For example, a 100-byte stream sits at position 27 after
                // this byte, which allows up to 73 bytes. This stops a corrupt length from asking
                // for more data than exists.
                if (reader.ReadByte() != 2 || length < 0 || length > stream.Length - stream.Position)
                    throw new InvalidDataException("Clipboard data is not a byte array.");
                // Any record bytes that follow the array are left unread.
                return reader.ReadBytes(length);
            }
        }
    }
}
