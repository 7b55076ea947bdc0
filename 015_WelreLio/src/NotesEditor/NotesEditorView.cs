/*
 * Hosts a notes editor in a vertical box, with a toolbar above an editor widget built by the app's
 * editor factory, and the wrapper view and its organizer doing the text work. The constructor
 * wires organizer and wrapper events and callbacks to handlers in this class, and re-raises
 * navigation and context-menu requests with this view as the sender. Many settings are read live
 * from App.Preferences, and the read-only state drives caret visibility, spell checking,
 * editability and the toolbar. Static members reach the current window's editor through
 * MainController, and one shared background task polls pending notes on a fixed interval.
 */
namespace WelreLio.NotesEditor {
    public partial class NotesEditorView : Xwt.VBox, Ixlerio.Editor.IIxlerioNotesEditor {
        private const int BackgroundCheckInterval = 10000;
        private const int DefaultUndoLimit = 100;
        private readonly Ixlerio.Editor.IIxlerioWrapperView wrapperView;
        public readonly WelreLio.Client.IBrain Brain;
        public readonly WelreLio.Client.Notes.NotesLinkHandler LinkHandler;
        /// <summary>
        /// When set, CaretPosition reports this pointer instead of the current selection start.
        /// </summary>
        private Ixlerio.Model.TextPointer savedCaret;
        private NoteSearchController searchController;
        private NoteContextMenu contextMenu;
        private WelreLio.Client.Notes.AttachmentHandler attachmentHandler;
        private Ixlerio.Editor.EditorState editorState;
        private bool isReadOnly;
        public readonly NotesToolbar Toolbar;
        private INotesHost host;
        private readonly WelreLio.Core.Services.IPlatformServices platformServices;
        private Ixlerio.Model.TextPointer dragCaret;
        private PendingState pendingState;
        private const int MaxRecentLinks = 100;
        private System.Collections.Generic.List<WelreLio.Core.Data.Attachment> pendingAttachments;
        private System.Guid currentNoteId;
        private bool isLoading;
        private WelreLio.Core.ThoughtReference draggedThought;
        private bool isDirty;
        private System.DateTime lastEditTime;
        public Xwt.Widget EditorWidget {
            get;
            private set;
        }
        public event System.EventHandler<NavigationRequestedEventArgs> NavigationRequested;
        public event System.EventHandler<Ixlerio.Model.DocumentChangedEventArgs> DocumentChanged;
        public event System.EventHandler<Xwt.KeyEventArgs> KeyPressed;
        /// <summary>
        /// These preference properties read App.Preferences on every access rather than caching it,
        /// so a changed preference shows up the next time it is read without rebuilding the view.
        /// </summary>
        public bool CheckSpelling {
            get {
                return App.Preferences.CheckSpelling;
            }
        }
        public bool AutoFormatLists {
            get {
                return App.Preferences.AutoFormatLists;
            }
        }
        public bool AutoLinkUrls {
            get {
                return App.Preferences.AutoLinkUrls;
            }
        }
        public bool SmartQuotes {
            get {
                return App.Preferences.SmartQuotes;
            }
        }
        public bool SmartDashes {
            get {
                return App.Preferences.SmartDashes;
            }
        }
        public bool AutoCapitalize {
            get {
                return App.Preferences.AutoCapitalize;
            }
        }
        public bool ShowFormattingMarks {
            get {
                return App.Preferences.ShowFormattingMarks;
            }
        }
        public bool WrapLines {
            get {
                return App.Preferences.WrapLines;
            }
        }
        public bool TabIndentsLists {
            get {
                return App.Preferences.TabIndentsLists;
            }
        }
        public bool PasteAsPlainText {
            get {
                return App.Preferences.PasteAsPlainText;
            }
        }
        public WelreLio.Client.NoteFontSettings NoteFont {
            get {
                return App.Preferences.NoteFont;
            }
        }
        public int TabSize {
            get {
                return App.Preferences.TabSize;
            }
        }
        public bool ShowLineNumbers {
            get {
                return App.Preferences.ShowLineNumbers;
            }
        }
        /// <summary>
        /// This cast needs Brain to be a WelreLio.Client.Brain, or it throws InvalidCastException.
        /// The constructor makes the same cast for the attachment handler.
        /// </summary>
        public WelreLio.Core.Data.BrainSettings BrainSettings {
            get {
                return ((WelreLio.Client.Brain)Brain).Database.Settings;
            }
        }
        public Ixlerio.Model.TextStyle DefaultStyle {
            get;
            set;
        }
        public Ixlerio.Model.TextStyle HeadingStyle {
            get;
            set;
        }
        public string NoteTitle {
            get;
            set;
        }
        public string NoteUrl {
            get;
            set;
        }
        public string NotePath {
            get;
            set;
        }
        public Ixlerio.Model.TextPointer CaretPosition {
            get {
                // If no caret has been saved, the start of the live selection serves as the caret.
                if (savedCaret == null) {
                    return Organizer.Selection.Start;
                }
                return savedCaret;
            }
        }
        /// <summary>
        /// Builds one mask seed from the first four key characters and XORs each character with a
        /// mask that steps by 7 per index. Running it again with the same key restores the input,
        /// because XOR with the same mask cancels out.
        /// </summary>
        private static string Decode(string data, string key) {
            // The key must have at least four characters, or the index throws
            // IndexOutOfRangeException. The seed is their char codes summed, which wraps if the
            // sum passes a char's range.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // % binds tighter than ^, so the mask is (seed + i * 7) % 255, which stays in
                // 0..254. For example, seed 400 at index 2 gives (400 + 14) % 255 = 159.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Asks the brain for the thought's URL and passes it through NoteLinkFormatter.Format.
        /// </summary>
        public string GetBelleRen(WelreLio.Core.Data.Thought thought) {
            return NoteLinkFormatter.Format(Brain.GetThoughtUrl(thought));
        }
        public bool UsesCloudAttachments {
            get {
                return WelreLio.Core.FeatureFlags.CloudAttachments;
            }
        }
        /// <summary>
        /// Returns the link under the selection only if it begins with the brain scheme followed by
        /// the Thought or Attachment kind name. Any other link, or no link at all, yields an empty
        /// string rather than null.
        /// </summary>
        public string SelectedBrainLink {
            get {
                string link;
                if (Organizer.Document.TryGetLinkAt(Organizer.Selection, out link)) {
                    if (link.StartsWith(WelreLio.Client.Notes.BrainLinks.Scheme + WelreLio.Client.Notes.BrainLinkKind.Thought.ToString()) || link.StartsWith(WelreLio.Client.Notes.BrainLinks.Scheme + WelreLio.Client.Notes.BrainLinkKind.Attachment.ToString())) {
                        return link;
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Link updating for the current thought and note runs only while _xx__xx_xxxxx_xxx__xx__x
        /// is true; otherwise the call does nothing.
        /// </summary>
        internal void SaveLinks() {
            if (_xx__xx_xxxxx_xxx__xx__x) {
                LinkHandler.UpdateLinks(CurrentThought, CurrentNote);
            }
        }
        /// <summary>
        /// Starts at most one polling task, because the static flag is set before Task.Run and any
        /// later constructor call returns at the check.
        /// </summary>
        private static void StartBackgroundCheck() {
            if (_x_xx_x__x__xx__xx_x___x) {
                return;
            }
            _x_xx_x__x__xx__xx_x___x = true;
            System.Threading.Tasks.Task.Run(() => {
                // The loop has no exit condition. Each pass calls MainController.CheckPendingNotes
                // and then sleeps for BackgroundCheckInterval (10000 ms).
                while (true) {
                    try {
                        MainController.CheckPendingNotes();
                    } catch (System.Exception ex) {
                        // The log text joins a decoded message with the exception's string form
                        // and is written with the value 130.
                        _x_____x_x_xxxx____x____.Write(WelreLio.Sys.Logging.LogMessage.Format(string.Concat(Decode("2\u0006æéãîÈÇÁ\u0096Þ¥¾µ±\u0094Ç\u0099\u009D\u0095hn2iRHMPO0#??\u007F\u0007\u0018\0\u0014¯úñáû\u0085ÂÜÎ¤»õö", ";gA\u0093§ûH^c-6ç;@;"), $"{ex}")), 130);
                    }
                    System.Threading.Thread.Sleep(BackgroundCheckInterval);
                }
            });
        }
        /// <summary>
        /// True only when a current window exists and reports itself active. A null window gives
        /// false.
        /// </summary>
        public static bool IsEditorWindowActive {
            get {
                BrainWindow window = MainController.CurrentWindow;
                if (window != null && window.IsActive) {
                    return true;
                }
                return false;
            }
        }
        public event System.EventHandler<Ixlerio.Editor.ContextMenuEventArgs> ContextMenuRequested;
        public Ixlerio.Editor.IIxlerioOrganizer Organizer {
            get {
                return wrapperView.Organizer;
            }
        }
        public Ixlerio.Model.NoteDocument Document {
            get {
                return Organizer.Document;
            }
        }
        public Ixlerio.Editor.IIxlerioWrapperView WrapperView {
            get {
                return wrapperView;
            }
        }
        /// <summary>
        /// Holds the flag and pushes it to the organizer: caret hiding, live spell checking and
        /// editability all follow it.
        /// </summary>
        public bool ReadOnly {
            get {
                return isReadOnly;
            }
            set {
                isReadOnly = value;
                // AlwaysHideCaret wins outright. Otherwise the caret is hidden only when
                // HideCaretWhenReadOnly is on and the view is read-only.
                if (App.Preferences.AlwaysHideCaret) {
                    Organizer.HideCaret = true;
                } else {
                    Organizer.HideCaret = App.Preferences.HideCaretWhenReadOnly ? isReadOnly : false;
                }
                // Spell checking runs only when the view is editable and LiveSpellCheck is
                // enabled.
                Organizer.SpellCheckActive = !isReadOnly && App.Preferences.LiveSpellCheck;
                Organizer.IsEditable = !isReadOnly;
                // The constructor sets ReadOnly before Toolbar is assigned, so the null check
                // avoids a NullReferenceException there. Turning read-only off does not show the
                // editing tools again here.
                if (isReadOnly && Toolbar != null) {
                    Toolbar.ShowEditingTools = false;
                }
            }
        }
        /// <summary>
        /// Does nothing when no editor is active. Otherwise _xx_x_____xx__x____x_xx is multiplied
        /// by the factor, so a value of 1.0 with factor 1.25 becomes 1.25.
        /// </summary>
        public static void ScaleActiveEditorZoom(float factor) {
            NotesEditorView editor = ActiveEditor;
            if (editor != null) {
                editor._xx_x_____xx__x____x_xx *= factor;
            }
        }
        protected static bool IsNotesPaneVisible {
            get {
                return MainController.CurrentWindow != null && MainController.CurrentWindow.NotesPane != null && MainController.CurrentWindow.NotesPane.IsVisible;
            }
        }
        /// <summary>
        /// Returns null whenever the notes pane is hidden or missing, even if the current window
        /// has an editor.
        /// </summary>
        protected static NotesEditorView ActiveEditor {
            get {
                if (!IsNotesPaneVisible) {
                    return null;
                }
                return MainController.CurrentWindow.NotesEditor;
            }
        }
        /// <summary>
        /// The editor starts read-only and only takes the requested mode when the organizer raises
        /// Loaded, which also registers it with EditorRegistry.
        /// </summary>
        public NotesEditorView(WelreLio.Client.IBrain brain, INotesHost notesHost, Ixlerio.Model.IResourceResolver resourceResolver, Ixlerio.EditorHostOptions hostOptions, bool readOnly, bool fixedScale, bool showToolbar) {
            editorState = new Ixlerio.Editor.EditorState();
            Brain = brain;
            host = notesHost;
            platformServices = App.Services.Resolve<WelreLio.Core.Services.IPlatformServices>();
            EditorWidget = App.EditorFactory.CreateEditor(hostOptions, true, out wrapperView);
            ReadOnly = true;
            Organizer.Loaded += (sender, e) => {
                ReadOnly = readOnly;
                EditorRegistry.OnEditorLoaded(this);
            };
            // For read-only editors, editing is disabled at once, without waiting for Loaded.
            if (readOnly) {
                Organizer.DisableEditing();
            }
            Document.ResourceResolver = resourceResolver;
            Document.Initialize();
            // LinkHandler must exist before the link preview callback is bound to its
            // GetLinkPreview method further down.
            LinkHandler = new WelreLio.Client.Notes.NotesLinkHandler(Brain, this);
            InitializeContextMenu();
            Organizer.DefaultFont = App.Preferences.NoteDefaultFont;
            Organizer.UndoLimit = 100;
            // Plain-text copies go through StripBrainLinks, so brain links leave only their
            // visible text.
            Organizer.PlainTextFilter = new System.Func<string, string>(StripBrainLinks);
            Toolbar = new NotesToolbar(this, readOnly);
            Toolbar.ShowFormatting = true;
            // The cast to WelreLio.Client.Brain throws InvalidCastException for any other IBrain
            // implementation.
            attachmentHandler = new WelreLio.Client.Notes.AttachmentHandler((WelreLio.Client.Brain)brain, App.Services.Resolve<Ixlerio.INoteAttachmentProvider>(), WelreLio.Core.FeatureFlags.CloudAttachments);
            Organizer.AttachmentHandler = attachmentHandler;
            // The toolbar is packed first without expanding, and the editor fills the rest of the
            // box.
            base.Spacing = 0d;
            base.PackStart(Toolbar, false);
            base.PackStart(EditorWidget, true);
            // With a fixed scale, the wrapper view is pinned to a scale of 1.
            if (fixedScale) {
                wrapperView.Scale = 1f;
            }
            if (!showToolbar) {
                Toolbar.Visible = false;
            }
            wrapperView.ContextMenuRequested += (sender, e) => {
                ContextMenuRequested?.Invoke(this, e);
            };
            // Document changes, text changes and layout changes go to separate handlers. Both
            // LayoutChanged and ContentHeightChanged are routed to OnLayoutChanged.
            Document.Changed += new System.EventHandler<Ixlerio.Model.DocumentChangedEventArgs>(OnDocumentChanged);
            wrapperView.NavigationRequested += (sender, e) => {
                NavigationRequested?.Invoke(this, new NavigationRequestedEventArgs(e.Url, e.Text, e.Modifiers));
            };
            wrapperView.KeyDown += new System.EventHandler<Ixlerio.Editor.EditorKeyEventArgs>(OnEditorKeyDown);
            Organizer.LinkActivated += new System.EventHandler<Ixlerio.Editor.LinkEventArgs>(OnLinkActivated);
            Organizer.ImageUrlResolver = new System.Func<string, string>(ResolveImageUrl);
            wrapperView.ClickCallback = new Ixlerio.Editor.ClickHandler(HandleClick);
            WrapperView.FocusChanged += new System.EventHandler<Ixlerio.Editor.FocusEventArgs>(OnFocusChanged);
            wrapperView.ScrollChanged += new System.EventHandler<Ixlerio.Editor.ScrollEventArgs>(OnScrollChanged);
            wrapperView.MouseHover += new System.EventHandler<Ixlerio.Editor.HoverEventArgs>(OnMouseHover);
            wrapperView.LayoutChanged += new System.EventHandler(OnLayoutChanged);
            Organizer.SelectionChanged += new System.EventHandler<Ixlerio.Editor.SelectionChangedEventArgs>(OnSelectionChanged);
            Organizer.TextChanged += new System.EventHandler<Ixlerio.Editor.TextChangedEventArgs>(OnTextChanged);
            Organizer.ImagePasted += new System.EventHandler<Ixlerio.Editor.ImagePastedEventArgs>(OnImagePasted);
            Organizer.DragEnterCallback = new System.Action<float, float, Ixlerio.Editor.DragInfo>(OnDragEnter);
            Organizer.DropCallback = new System.Action<float, float, Ixlerio.Editor.DragInfo>(OnDrop);
            Organizer.CanDropCallback = new System.Func<object, bool>(CanDrop);
            Organizer.DragFeedbackCallback = new Ixlerio.Editor.DragFeedbackHandler(GetDragFeedback);
            Organizer.ClipboardThoughtsReader = new System.Func<byte[], string[]>(ReadClipboardThoughtIds);
            Organizer.LinkPreviewCallback = new Ixlerio.Editor.GetLinkPreviewHandler(LinkHandler.GetLinkPreview);
            Organizer.ContentHeightChanged += new System.EventHandler(OnLayoutChanged);
            Organizer.UploadProgressCallback = new System.Action<long>(OnUploadProgress);
            // Spell checking is switched off after preferences are applied. It only comes back
            // through the ReadOnly setter once the organizer has loaded.
            ApplyPreferences();
            Organizer.SpellCheckActive = false;
            RegisterCommands();
            // Every construction calls this, but the static flag means only the first one starts
            // the loop.
            StartBackgroundCheck();
        }
        /// <summary>
        /// Replaces each markdown link whose target starts with the brain scheme by its link text.
        /// For example, "[Idea](scheme…)" becomes "Idea", while other links stay as markdown.
        /// </summary>
        private string StripBrainLinks(string text) {
            System.Collections.Generic.List<Ixlerio.Model.MarkdownLinks.LinkMatch> matches;
            bool replaced;
            // The text is rescanned after every single replacement, because it has changed. The
            // loop ends when there are no matches or when a pass finds no brain-scheme link.
            do {
                matches = Ixlerio.Model.MarkdownParser.FindLinks(text);
                if (matches.Count == 0) {
                    break;
                }
                replaced = false;
                for (int i = 0; i < matches.Count; i++) {
                    if (matches[i].Groups[2].Value.StartsWith(WelreLio.Client.Notes.BrainLinks.Scheme)) {
                        // string.Replace swaps every copy of that exact link text in one pass, not
                        // just the matched one.
                        text = text.Replace(matches[i].Text, matches[i].Groups[1].Value);
                        replaced = true;
                        break;
                    }
                }
            } while (replaced);
            // After links are handled, the document end marker is removed and markdown escapes are
            // undone, in that order.
            text = text.Replace(Ixlerio.Model.NoteDocument.EndMarker, "");
            text = Ixlerio.Model.MarkdownText.Unescape(text);
            return text;
        }
        /// <summary>
        /// Turns clipboard bytes into thought ids. It returns null when the bytes do not produce
        /// clipboard content.
        /// </summary>
        private string[] ReadClipboardThoughtIds(byte[] data) {
            WelreLio.Core.Data.ThoughtClipboard.Content content;
            string[] ids;
            // When the feature flag is on, the incoming bytes are first deserialized as a byte
            // array, and that inner array is parsed.
            if (WelreLio.Core.FeatureFlags.ClipboardDataIsSerialized) {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data)) {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Binder = new ByteArrayOnlyBinder();
                    data = (byte[])formatter.Deserialize(stream);
                }
            }
            // FromBytes may return null, in which case ids stays null and null is returned.
            content = WelreLio.Core.Data.ThoughtClipboard.Content.FromBytes(data);
            ids = null;
            if (content != null) {
                ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(content.Thoughts, (WelreLio.Core.ThoughtReference thought) => {
                    return thought.Id;
                }));
            }
            return ids;
        }
        /// <summary>
        /// Throws SerializationException for every type the formatter asks it to bind, naming that
        /// type in the message.
        /// </summary>
        private sealed class ByteArrayOnlyBinder : System.Runtime.Serialization.SerializationBinder {
            public override System.Type BindToType(string assemblyName, string typeName) {
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in clipboard data: " + typeName);
            }
        }
    }
}
