/*
 * Hosts an Ixlerio note editor inside an Xwt vertical box. The constructor builds the editor
 * widget through the factory, stacks a preference strip above it, and wires organizer and wrapper
 * events and callbacks to this control's handlers, re-raising save and note-open events as its
 * own. The many setting properties read AppSettings on every access, so they follow changes
 * without being cached. Static members find the control of the loaded active document and start
 * one background loop that drains queued main-window work. Helpers strip sync-change links from
 * text and unpack tag bytes, first unwrapping a binary-serialized byte array on legacy-clipboard
 * platforms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Editor;
using WelreLio.Diagnostics.Logging;
using Xwt;

namespace WelreLio.NotesEditor;

public partial class NotesEditorControl : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Wait in milliseconds between passes of the background loop started by StartWorker.
    /// </summary>
    private const int PollIntervalMs = 10000;

    private const int DefaultLimit = 100;

    private const int InitialCount = 100;

    private readonly IIxlerioWrapperView wrapperView;

    public readonly WelreLio.BrainHost.IBrainService Service;

    public readonly WelreLio.BrainHost.SyncMessages.NoteFormatter Formatter;

    private DocumentContext currentSelection;

    private NoteListState listState;

    private ItemSelection lastSelection;

    private WelreLio.BrainHost.SyncMessages.NoteSyncBridge syncBridge;

    private EditorMode Mode;

    private bool isEditorEnabled;

    public readonly PreferenceStore Preferences;

    private EditorEventTracker eventTracker;

    private readonly WelreLio.NodeModel.Clipboards.NodeClipboard Clipboard;

    private DocumentContext pendingSelection;

    private NodeHighlight highlightedNode;

    private List<WelreLio.NodeModel.Attachments.AttachmentRecord> pendingItems;

    private Guid currentId;

    private bool isDirty;

    private WelreLio.NodeModel.AttachmentItem currentNote;

    private bool isLoaded;

    private DateTime lastRefresh;

    /// <summary>
    /// Derives one char from the sum of the key's first four chars, so the key needs at least four
    /// chars. Each char i is XORed with (sum + 7·i) % 255. For example, a sum of 10 XORs chars 0, 1
    /// and 2 with 10, 17 and 24. The mask stays below 255, so only the low byte changes. Applying
    /// the method twice with the same key returns the input.
    /// </summary>
    private static string XorDecode(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }

    public Widget BodyWidget { get; private set; }

    public DocumentContext Context
    {
        get
        {
            // With no selection set, commands act on the document's root context.
            return currentSelection ?? Organizer.Document.RootContext;
        }
    }

    public event EventHandler<NoteOpenedEventArgs> NoteOpened;

    public event EventHandler<Ixlerio.Documents.SelectionChangedEventArgs> SearchRequested;

    public event EventHandler<Ixlerio.Editor.SavedEventArgs> ContentSaved;

    public event EventHandler<KeyEventArgs> KeyPressed;

    /// <summary>
    /// These pass-throughs read AppSettings.NoteSettings on every access and hold no copy.
    /// </summary>
    public bool ShowDates => AppSettings.NoteSettings.ShowDates;

    public bool ShowIds => AppSettings.NoteSettings.ShowIds;

    public bool CanPaste => AppSettings.NoteSettings.AllowPaste;

    public bool CanDelete => AppSettings.NoteSettings.AllowDelete;

    public bool CanIndent => AppSettings.NoteSettings.AllowIndent;

    public bool CanLink => AppSettings.NoteSettings.AllowLinks;

    public bool CanFormat => AppSettings.NoteSettings.AllowFormatting;

    public bool CanSearch => AppSettings.NoteSettings.AllowSearch;

    public bool CanExport => AppSettings.NoteSettings.AllowExport;

    public bool CanPrint => AppSettings.NoteSettings.AllowPrint;

    public WelreLio.BrainHost.BrainPreferences Preferences2 => AppSettings.NoteSettings.Preferences;

    public int FontSize => AppSettings.NoteSettings.FontSize;

    public bool IsReadOnly2 => AppSettings.NoteSettings.ReadOnly;

    /// <summary>
    /// Casts Service to the concrete BrainService, so any other IBrainService implementation throws
    /// InvalidCastException here.
    /// </summary>
    public WelreLio.NodeModel.Attachments.AttachmentFolder CurrentFolder => ((WelreLio.BrainHost.BrainService)Service).Storage.ActiveFolder;

    public NoteReference NoteSelection { get; set; }

    public NoteReference ActiveNote { get; set; }

    public string Title { get; set; }

    public string Subtitle { get; set; }

    public string Footer { get; set; }

    public string GetNoteText(WelreLio.NodeModel.Attachments.NodeSyncKind kind)
    {
        // Fetches the content for the given sync kind from the service and converts it to plain
        // text.
        return NoteTextConverter.ToPlainText(Service.GetNoteContent(kind));
    }

    public bool IsEditorEnabled
    {
        get => isEditorEnabled;

        set
        {
            isEditorEnabled = value;

            // AlwaysEditable overrides everything. Otherwise the organizer is editable only when
            // both EditingAllowed and this flag are true.
            if (AppSettings.NoteSettings.AlwaysEditable)
            {
                Organizer.IsEditable = true;
            }
            else
            {
                Organizer.IsEditable = AppSettings.NoteSettings.EditingAllowed ? isEditorEnabled : false;
            }

            // The hint shows only while the editor is disabled and the setting asks for it. The
            // lock always follows the inverse of the flag.
            Organizer.ShowHint = !isEditorEnabled && AppSettings.NoteSettings.ShowReadOnlyHint;

            Organizer.IsLocked = !isEditorEnabled;

            // The constructor sets this property before Preferences is created, so the null check
            // keeps that first call from touching the store.
            if (isEditorEnabled && Preferences != null)
            {
                Preferences.IsEditing = false;
            }
        }
    }

    public string StoredContent
    {
        get
        {
            // Content counts only when it begins with the change-request prefix followed by Insert
            // or Update. A failed read or any other text gives an empty string.
            if (Organizer.Layout.TryGetContent(Organizer.Document, out string content))
            {
                string text = content;

                if (text.StartsWith(WelreLio.BrainHost.SyncMessages.ChangeRequest.Prefix + WelreLio.BrainHost.SyncMessages.ChangeKind.Insert) || text.StartsWith(WelreLio.BrainHost.SyncMessages.ChangeRequest.Prefix + WelreLio.BrainHost.SyncMessages.ChangeKind.Update))
                {
                    return text;
                }
            }

            return "";
        }
    }

    public static bool IsPremium
    {
        get
        {
            ActiveDocumentState state = MainWindow.ActiveState;

            // False both when no document state is active and when the active state is not
            // premium.
            if (state != null && state.IsPremium)
            {
                return true;
            }

            return false;
        }
    }

    public IIxlerioOrganizer Organizer => wrapperView.Organizer;

    public DocumentLayout Layout => Organizer.Layout;

    public IIxlerioWrapperView WrapperView => wrapperView;

    internal void RefreshIfReady()
    {
        // Refreshes the formatter only when IsReadOnly is true. Otherwise the call does nothing.
        if (IsReadOnly)
        {
            Formatter.Refresh(CurrentId, Anchor);
        }
    }

    private static void StartWorker()
    {
        // The static guard means the loop starts once per process, no matter how many controls are
        // constructed.
        if (isWorkerStarted)
        {
            return;
        }

        isWorkerStarted = true;
        Task.Run(async delegate
        {
            while (true)
            {
                try
                {
                    // Each pass runs one queued main-window task. A thrown exception is logged and
                    // the loop carries on.
                    MainWindow.RunNextQueuedTask();
                }
                catch (Exception e)
                {
                    logger.Error(LogMessage.Create(string.Concat(XorDecode("E\u007FmplWC^V\u001F%,!<\n\u001DP\0\u0016ìàöºÑÚÀÕØ·¸»·\u0087Ç\u008F\u0080\u0088k&axVB\u000E[S7/\"b\u007F", ""), $"{e}"), Array.Empty<object>()));
                }

                // Sleeps PollIntervalMs, which is ten seconds, between passes. The loop has no
                // exit.
                Thread.Sleep(PollIntervalMs);
            }
        });
    }

    public static void ApplyZoom(float factor)
    {
        NotesEditorControl instance = CurrentInstance;

        if (instance != null)
        {
            // The factor compounds. Starting from zoom 1.0, two calls with 1.1 give 1.21. With no
            // loaded document the call does nothing.
            instance.Zoom *= factor;
        }
    }

    protected static NotesEditorControl CurrentInstance => HasLoadedState ? MainWindow.ActiveState.NotesEditor : null;

    /// <summary>
    /// Needs an active state whose document exists and reports IsLoaded. Otherwise CurrentInstance
    /// is null.
    /// </summary>
    protected static bool HasLoadedState => MainWindow.ActiveState != null && MainWindow.ActiveState.Document != null && MainWindow.ActiveState.Document.IsLoaded;

    public NotesEditorControl(WelreLio.BrainHost.IBrainService service, EditorEventTracker tracker, LayoutOptions layoutOptions, Ixlerio.EditorOptions editorOptions, bool editable, bool fullScale, bool showPreferences)
    {
        Mode = new EditorMode();
        Service = service;
        eventTracker = tracker;
        Clipboard = AppSettings.Services.Get<WelreLio.NodeModel.Clipboards.NodeClipboard>();
        BodyWidget = AppSettings.EditorFactory.Create(editorOptions, true, out wrapperView);
        // Enabled first so the editor starts unlocked. The Loaded handler later applies the real
        // editable value.
        IsEditorEnabled = true;
        Organizer.Loaded += (object sender, EventArgs args) =>
        {
            IsEditorEnabled = editable;
            KeyHandler.SetActiveWidget(this);
        };

        if (editable)
        {
            Organizer.ActivateEditing();
        }

        // Options must be assigned before Apply so the layout uses them.
        Layout.Options = layoutOptions;
        Layout.Apply();
        // The formatter must exist before its GetLinkPreview is handed to the organizer further
        // down.
        Formatter = new WelreLio.BrainHost.SyncMessages.NoteFormatter(Service, this);
        ResetPageView();
        Organizer.SpellCheckEnabled = AppSettings.NoteSettings.SpellCheckEnabled;
        Organizer.MaxUndo = 100;
        Organizer.ReferenceResolver = ResolveReferences;
        Preferences = new PreferenceStore(this, editable);
        Preferences.AutoSave = true;
        // Casts service to BrainService, so the constructor throws for any other IBrainService
        // implementation.
        syncBridge = new WelreLio.BrainHost.SyncMessages.NoteSyncBridge((WelreLio.BrainHost.BrainService)service, AppSettings.Services.Get<Ixlerio.LinkResolver>(), WelreLio.NodeModel.PlatformFeatures.SupportsNoteSync);
        Organizer.SyncSource = syncBridge;
        Spacing = 0;
        // The preference strip sits above the editor body. Only the body is packed to expand.
        PackStart(Preferences);
        PackStart(BodyWidget, true);

        if (fullScale)
        {
            wrapperView.ScaleFactor = 1;
        }

        if (!showPreferences)
        {
            Preferences.Visible = false;
        }

        wrapperView.Saved += (object sender, Ixlerio.Editor.SavedEventArgs args) =>
        {
            ContentSaved?.Invoke(this, args);
        };

        Layout.SelectionChanged += OnSelectionChanged;

        wrapperView.NoteOpened += (object sender, Ixlerio.Editor.NoteOpenEventArgs args) =>
        {
            NoteOpened?.Invoke(this, new NoteOpenedEventArgs(args.NodeId, args.Title, args.InNewWindow));
        };

        wrapperView.Navigating += OnWrapperNavigation;

        Organizer.StateChanged += RaiseStateChanged;

        Organizer.LinkTextFormatter = FormatLinkText;

        wrapperView.Clicked = ShowContextMenu;

        WrapperView.ViewChanged += OnWrapperViewChanged;

        wrapperView.ChangeRequested += HandleChangeRequest;

        wrapperView.CommandInvoked += OnWrapperCommand;

        // OnContentChanged handles both wrapper and organizer content changes.
        wrapperView.ContentChanged += OnContentChanged;

        Organizer.ItemAdded += OnOrganizerItemAdded;

        Organizer.ItemRemoved += OnOrganizerItemRemoved;

        Organizer.ItemMoved += OnOrganizerItemMoved;

        Organizer.DragEnterHandler = HandleDragEnter;

        Organizer.OptionToggleHandler = ToggleOption;

        Organizer.DropFilter = CanAcceptDrop;

        Organizer.DragFeedback = GetDragFeedback;

        Organizer.TagDeserializer = DeserializeTags;

        Organizer.LinkPreviewProvider = Formatter.GetLinkPreview;

        Organizer.ContentChanged += OnContentChanged;

        Organizer.ItemActivated = OnItemActivated;

        ResetState();
        // Runs after ResetState so the hint stays off for the initial state, whatever the reset
        // set.
        Organizer.ShowHint = false;

        LoadInitialState();
        // Starts the shared background loop last, once the control is fully wired.
        StartWorker();
    }

    private string ResolveReferences(string text)
    {
        bool flag;

        do
        {
            // Each pass replaces at most one link whose target starts with the change-request
            // prefix, swapping it for its group 1 text, then rescans the changed text. Replace
            // also swaps every other identical occurrence. Two different such links take three
            // passes: two replacements and a final scan that finds none. The loop ends when no
            // links remain or none match.
            List<LinkPatterns.LinkMatch> list = Ixlerio.Documents.LinkParser.FindLinks(text);

            if (list.Count == 0)
            {
                break;
            }

            flag = false;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Groups[2].Value.StartsWith(WelreLio.BrainHost.SyncMessages.ChangeRequest.Prefix))
                {
                    text = text.Replace(list[i].Text, list[i].Groups[1].Value);

                    flag = true;
                    break;
                }
            }
        }
        while (flag);

        // After links are resolved, layout marker text is removed and the result is normalized.
        text = text.Replace(Ixlerio.Documents.DocumentLayout.MarkerText, "");

        text = Ixlerio.Documents.TextCleaner.Normalize(text);

        return text;
    }

    private string[] DeserializeTags(byte[] data)
    {
        if (WelreLio.NodeModel.PlatformFeatures.UsesLegacyClipboardFormat)
        {
            // On legacy-clipboard platforms the tag bytes are wrapped as a serialized byte array
            // and are unwrapped first. A malformed wrapper throws InvalidDataException, which
            // propagates to the caller.
            data = ReadSerializedByteArray(data);
        }

        WelreLio.NodeModel.Attachments.Tags.TagSet tagSet = WelreLio.NodeModel.Attachments.Tags.TagSet.FromBytes(data);

        string[] tagNames = null;

        // Returns null when the bytes do not yield a tag set. Otherwise returns the item names in
        // their order.
        if (tagSet != null)
        {
            tagNames = tagSet.Items.Select((WelreLio.NodeModel.AttachmentItem item) =>
            {
                return item.Name;
            }).ToArray();
        }

        return tagNames;
    }

    /// <summary>
    /// Follows the .NET binary serialization record layout, accepting only a stream header followed
    /// by one single-dimension primitive array. Bytes after the array, including any end record,
    /// are ignored.
    /// </summary>
    private static byte[] ReadSerializedByteArray(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            // Stream header: record type, root id, header id, major and minor version.
            if (reader.ReadByte() != 0)
            {
                throw new InvalidDataException("Unexpected serialized data format.");
            }

            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();

            // A single array of bytes: record type, object id, length and element type.
            if (reader.ReadByte() != 15)
            {
                throw new InvalidDataException("Unexpected serialized data format.");
            }

            reader.ReadInt32();
            int length = reader.ReadInt32();

            // Element type 2 is the Byte primitive. A negative length is rejected before any read.
            if (length < 0 || reader.ReadByte() != 2)
            {
                throw new InvalidDataException("Unexpected serialized data format.");
            }

            byte[] result = reader.ReadBytes(length);

            // ReadBytes returns fewer bytes when the stream runs short, so a truncated payload is
            // caught here instead of being returned cut off.
            if (result.Length != length)
            {
                throw new InvalidDataException("Unexpected serialized data format.");
            }

            return result;
        }
    }

    public bool IsSupported => WelreLio.NodeModel.PlatformFeatures.SupportsNoteSync;
}
