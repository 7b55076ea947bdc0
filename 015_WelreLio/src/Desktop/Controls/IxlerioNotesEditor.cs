/*
 * Hosts a web-view note editor in a vertical box, with a drawer packed above it, and connects the
 * view's organizer to this control's handlers. The constructor creates the web view, loads the
 * note store from the given source, and builds the WelreLioNotesEditor and the drawer. It then
 * subscribes to organizer and view events and assigns callbacks for pasting, copying, dropping and
 * link previews. Most status properties read straight through to DesktopApp.State, so they report
 * shared application state rather than anything held by this instance. A static flag keeps later
 * instances from starting a second background loop, which calls BioProject.WorkerThreadCall every
 * ten seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Ixlerio;
using Ixlerio.Notes;
using Ixlerio.Search;
using WelreLio.Logging;
using WelreLio.Data;
using WelreLio.Data.Model;
using WelreLio.Data.Services;
using WelreLio.Views;
using WelreLio.Views.Notes;


namespace WelreLio.Desktop.Controls
{
    public partial class IxlerioNotesEditor : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Pause in milliseconds between worker loop passes, so 10000 gives one pass about every
        /// ten seconds.
        /// </summary>
        private const int NewNoteCheckInterval = 10000;
        /// <summary>
        /// Passed to Organizer.MaxHistoryCount in the constructor.
        /// </summary>
        private const int _maxHistoryCount = 100;

        private readonly IIxlerioWrapperView m_webView;
        public readonly KnowledgeSpaces Spaces;
        public readonly WelreLioNotesEditor Editor;
        private IxlerioDocument m_document;
        private KKeyboardInfo m_keyboardInfo;
        private IxlerioSearchBox m_overlaySearchBox;
        private WelreLioLinkProvider m_linkProvider;
        private IxlerioNoteHistory m_history;
        private bool _hasFocus;
        public readonly WelreLioDrawer Drawer;
        private VertexInfo m_organiserObjectInfo;
        private readonly DataService m_dataService;
        private IxlerioDocument m_previousDocument;
        private NoteState m_noteState;
        private const int MaxDrawerResults = 100;
        private List<DrawerSearchResult> _drawerSearchResults;
        private Guid _selectedSearchResult;
        private bool _needOpenNewNote;
        private ThoughtEntry m_selectedObject;
        private bool _skipRepeatedKeystrokeOnSearchAsLinkSettings;
        private DateTime _timeUserTextEntered;

        public Widget Container
        {
            get;
            private set;
        }

        public event EventHandler<ExportNoteFileEventArgs> ExportNoteFile;
        public event EventHandler<SearchableFetchReleatedEventArgs> SearchableFetchReleased;
        public event EventHandler<KeyEventArgs> KeyPressed;

        /// <summary>
        /// These properties keep no local copy. Each read goes to DesktopApp.State, so two editors
        /// report the same values.
        /// </summary>
        public bool HasNotes
        {
            get
            {
                return DesktopApp.State.HasNotes;
            }
        }

        public bool HasKeyboardActiveNote
        {
            get
            {
                return DesktopApp.State.HasKeyboardActiveNote;
            }
        }

        public bool HasActiveNoteEditor
        {
            get
            {
                return DesktopApp.State.HasActiveNoteEditor;
            }
        }

        public bool CanPerformXLink
        {
            get { return DesktopApp.State.CanPerformXLink; }
        }

        public bool CanPerformReverseXLink
        {
            get { return DesktopApp.State.CanPerformReverseXLink; }
        }

        public bool CanPerformReleaseControllerItem
        {
            get { return DesktopApp.State.CanPerformReleaseControllerItem; }
        }

        public bool CanPerformDeleteControllerItem
        {
            get { return DesktopApp.State.CanPerformDeleteControllerItem; }
        }

        public bool CanPerformBreakNoteLink
        {
            get { return DesktopApp.State.CanPerformBreakNoteLink; }
        }

        public bool CanPerformDeleteControllerBranch
        {
            get { return DesktopApp.State.CanPerformDeleteControllerBranch; }
        }

        public bool CanPerformDuplicateControllerItem
        {
            get { return DesktopApp.State.CanPerformDuplicateControllerItem; }
        }

        public WelreLioKeyboardControl KeyboardControl
        {
            get
            {
                return DesktopApp.State.KeyboardControl;
            }
        }

        public int KeyboardMode
        {
            get
            {
                return DesktopApp.State.KeyboardMode;
            }
        }

        public bool IsKeyboardActive
        {
            get
            {
                return DesktopApp.State.IsKeyboardActive;
            }
        }

        public ThoughtInfo ActiveThought
        {
            get
            {
                // The cast throws InvalidCastException if Spaces holds a KnowledgeSpaces that is
                // not a BrainSpaces. The constructor makes the same cast when it builds the link
                // provider.
                return ((BrainSpaces)Spaces).Brain.ActiveThought;
            }
        }

        public IxlerioLocation CurrentLocation
        {
            get;
            set;
        }

        public IxlerioLocation PreviousLocation
        {
            get;
            set;
        }

        public string NoteEditorText
        {
            get;
            set;
        }

        public string LastBeltString
        {
            get;
            set;
        }

        public string LastBeltGroupNames
        {
            get;
            set;
        }

        public IxlerioDocument CurrentDocument
        {
            get
            {
                // Until m_document is set, callers get the organizer's own document instead of
                // null.
                if (m_document == null)
                {
                    return Organizer.Document;
                }
                return m_document;
            }
        }

        public string NextIndexPath(IIxlerioKnowledgeSpaceSearchResult _result)
        {
            // Resolves the result to its first link, then takes that link's first index path.
            return IndexPaths.GetFirstIndexPath(Spaces.ResolveFirstLink(_result));
        }

        public bool IsOverlaySearchActive
        {
            get
            {
                return DataSettings.IsOverlaySearchActive;
            }
        }

        public string MsgStoreNoteBackup
        {
            get
            {
                string result;
                // Returns a backup only when one exists and its text begins with
                // NoteMessages.Prefix followed by the name of one of the two flush notification
                // values. Any other backup, or no backup at all, gives an empty string.
                if(Organizer.NoteStore.TryGetBackup(Organizer.Document, out result))
                {
                    if(result.StartsWith(NoteMessages.Prefix + SEND_NOTIFICATION_TYPE.BEFORE_FLUSH_BROWSER_NOTE.ToString())||
                        result.StartsWith(NoteMessages.Prefix + SEND_NOTIFICATION_TYPE.BEFORE_FLUSH_BROWSER_NOTE_FORCE.ToString()))
                    {
                        return result;
                    }
                }
                return "";
            }
        }

        internal void PerformUndo()
        {
            // Undo runs only while this flag is set, and it uses the stored m_undoDocument and
            // m_undoSelection.
            if (__xx___xxx_xxxxxx____xx_)
            {
                Editor.Undo(m_undoDocument, m_undoSelection);
            }
        }

        private static void StartWorkerThread()
        {
            // A static flag, so the loop below is started by the first editor built and later
            // constructors return here.
            if (_xx___x_xx_xxx_xx_xxxxx == true)
                return;

            _xx___x_xx_xxx_xx_xxxxx = true;

            Task.Run(async () =>
            {
                // The loop never exits. An exception from one pass is logged and the next pass
                // still runs after the pause.
                while (true)
                {
                    try
                    {
                        BioProject.WorkerThreadCall();
                    }
                    catch (Exception excp)
                    {
                        _x_x_x___x_xx____xx___x.Error(LogMessage.Format($"{excp}"));
                    }

                    System.Threading.Thread.Sleep(NewNoteCheckInterval);
                }
            });
        }

        public static bool IsOverlaySearchBoxChild
        {
            get
            {
                KeyboardContext keyboardInfo = BioProject.MainKeyboardInfo;
                // False both when there is no main keyboard info and when it is not marked as an
                // overlay search child.
                if (keyboardInfo != null && keyboardInfo.IsOverlaySearchChild)
                {
                    return true;
                }
                return false;
            }
        }

        public event EventHandler<IxlerioNotesEditorSaved> _OnNote_Updated_;

        public IIxlerioOrganizer Organizer
        {
            get
            {
                return m_webView.Organizer;
            }
        }

        public IxlerioNoteStore NoteStore
        {
            get
            {
                return Organizer.NoteStore;
            }
        }

        public IIxlerioWrapperView WebView
        {
            get
            {
                return m_webView;
            }
        }

        public bool HasFocus
        {
            get { return _hasFocus; }
            set
            {
                // In edit mode, editing is always enabled. In links mode, editing follows focus.
                // In every other mode, it is disabled.
                _hasFocus = value;

                if (DesktopApp.State.ModeIsEdit)
                {
                    Organizer.IsEditingEnabled = true;
                }
                else
                {
                    Organizer.IsEditingEnabled = DesktopApp.State.ModeIsLinks ? _hasFocus : false;
                }

                // The view-focus flag is true only when this editor lacks focus and the app is in
                // view mode, and organizer key handling is likewise the inverse of focus.
                Organizer.OnNoteEditorViewHasFocus = !_hasFocus && DesktopApp.State.ModeIsView;

                Organizer.IsActiveForKeys = !_hasFocus;

                // The null check matters because the constructor sets HasFocus before Drawer is
                // assigned.
                if (_hasFocus && Drawer != null)
                    Drawer.CanShow = false;
            }
        }

        public static void ScaleFontSize(float _scale)
        {
            // Does nothing when no overlay editor is available. The scale multiplies the current
            // value, so two calls with 1.2 give 1.44 times the start value.
            IxlerioNotesEditor overlaySearchBox = OverlaySearchBox;

            if(overlaySearchBox != null)
                overlaySearchBox._xxx_xxx_____x_x__x__x__ *= _scale;
        }


        protected static bool HasSearchBox
        {
            get
            {
                // A search box with no target counts as absent.
                return
                    BioProject.MainKeyboardInfo != null &&
                    BioProject.MainKeyboardInfo.OverlaySearchBox != null &&
                    BioProject.MainKeyboardInfo.OverlaySearchBox.HasTarget;
            }
        }
        protected static IxlerioNotesEditor OverlaySearchBox
        {
            get
            {
                if (!HasSearchBox)
                {
                    return null;
                }
                // Returns the overlay notes editor, not the search box itself, and only when
                // HasSearchBox holds.
                return BioProject.MainKeyboardInfo.OverlayNotesEditor;
            }
        }

        public IxlerioNotesEditor(KnowledgeSpaces _organizer, VertexInfo organizerObjectInfo, IxlerioNoteSource _noteSource, IxlerioViewOptions _webViewOptions, bool _addNoEditMenuOption, bool _allowCloseNote, bool _amIOwner)
        {
            // The web view must be created before HasFocus is set, because Organizer and NoteStore
            // are read through m_webView.
            m_history = new IxlerioNoteHistory();
            Spaces = _organizer;
            m_organiserObjectInfo = organizerObjectInfo;
            m_dataService = DesktopApp.Services.Resolve<DataService>();
            Container = DesktopApp.WebViews.CreateWebView(_webViewOptions, true, out m_webView);

            HasFocus = true;

            // Each activation resets focus to the no-edit-menu flag and then notifies the focus
            // manager.
            Organizer.Activated += (sender, e) =>
            {
                HasFocus = _addNoEditMenuOption;
                ValviDexManager.NotifyFocusChanged(this);
            };

            if (_addNoEditMenuOption)
            {
                Organizer.EnableNoEditMenu();
            }

            // The source has to be assigned before Load so the store reads from it.
            NoteStore.Source = _noteSource;
            NoteStore.Load();

            // Built before the organizer callbacks are assigned, because GetLinkPreview is bound
            // to this editor further down.
            Editor = new WelreLioNotesEditor(Spaces, (IIxlerioNotesEditor)this);

            InitialiseEditor();

            Organizer.Settings = DesktopApp.State.EditorSettings;
            Organizer.MaxHistoryCount = _maxHistoryCount;
            Organizer.PasteFilter = CleanPastedText;

            Drawer = new WelreLioDrawer(this, _addNoEditMenuOption);
            Drawer.CanPerformEnterStepIn = true;

            m_linkProvider = new WelreLioLinkProvider((BrainSpaces)Spaces, DesktopApp.Services.Resolve<IxlerioLinkResolver>(), DataSettings.IsOverlaySearchActive);
            Organizer.LinkProvider = m_linkProvider;

            Spacing = 0;
            PackStart(Drawer, false);
            PackStart(Container, true);

            // Closable notes let the web view expand to fill space.
            if (_allowCloseNote)
            {
                m_webView.ExpandFactor = 1f;
            }

            // Non-owners get a hidden drawer.
            if (!_amIOwner)
            {
                Drawer.Visible = false;
            }

            // Forwards the view's refresh arguments unchanged to _OnNote_Updated_ subscribers.
            m_webView.PerformRefresh += (sender, e) =>
            {
                if(_OnNote_Updated_ != null)
                    _OnNote_Updated_(this, e);
            };

            NoteStore.SearchableFetchReleased += OnSearchableFetchReleased;

            // Repackages the view's file name, format and content into this control's own export
            // event.
            m_webView.ExportRequested += (sender, e) =>
            {
                if (ExportNoteFile != null)
                    ExportNoteFile(this, new ExportNoteFileEventArgs(e.FileName, e.Format, e.Content));
            };

            m_webView.MenuActivate += m_webView_MenuActivate;
            Organizer.LinkClicked += Organizer_LinkClicked;
            Organizer.CopyFilter = FilterCopiedText;
            // Clicked and the Drag and Read callbacks are assigned rather than added, so they
            // replace any handler already set.
            m_webView.Clicked = OnWebViewClicked;
            WebView.ContextMenuRequested += OnContextMenuRequested;
            m_webView.FocusChanged += OnWebViewFocusChanged;
            m_webView.KeyPressed += OnWebViewKeyPressed;
            // OnContentChanged is subscribed to both the web view and the organizer, so it can run
            // for changes reported by either one.
            m_webView.ContentChanged += OnContentChanged;
            Organizer.SelectionChanged += Organizer_SelectionChanged;
            Organizer.LinkActivated += Organizer_LinkActivated;
            Organizer.ImageRequested += Organizer_ImageRequested;
            Organizer.DragEntered = OnDragEntered;
            Organizer.DragMoved = OnDragMoved;
            Organizer.CanAcceptDrop = CanAcceptDrop;
            Organizer.DragFeedback = OnDragFeedback;
            Organizer.ReadDroppedLinks = ReadDroppedLinks;
            Organizer.GetLinkPreview = Editor.GetLinkPreview;
            Organizer.ContentChanged += OnContentChanged;
            Organizer.NoteSizeChanged = OnNoteSizeChanged;

            LoadSettings();

            // Set after LoadSettings, so the organizer starts with this flag cleared whatever the
            // earlier HasFocus call set.
            Organizer.OnNoteEditorViewHasFocus = false;

            RegisterShortcuts();

            StartWorkerThread();
        }

        private string CleanPastedText(string _text)
        {
            List<IxlerioMarkup.LinkMatch> matches;
            bool replaced;

            // Each pass rewrites at most one link kind, then rescans, because the replacement
            // changes the text and earlier match data no longer applies. The loop ends when no
            // matches remain or when a scan finds no link whose second group starts with
            // NoteMessages.Prefix.
            do
            {
                matches = IxlerioLinkParser.FindLinks(_text);

                if (matches.Count == 0)
                {
                    break;
                }

                replaced = false;

                for (int n = 0; n < matches.Count; n++)
                {
                    if (matches[n].Groups[2].Value.StartsWith(NoteMessages.Prefix))
                    {
                        // Replace swaps every occurrence of this exact link text for its first
                        // group, so duplicates go in one pass.
                        _text = _text.Replace(matches[n].Text, matches[n].Groups[1].Value);
                        replaced = true;
                        break;
                    }
                }
            } while (replaced);

            // Removes placeholder markers before normalizing, so the pasted text carries none of
            // them.
            _text = _text.Replace(IxlerioNoteStore.PlaceholderMarker, "");
            _text = IxlerioText.Normalize(_text);

            return _text;
        }

        private string[] ReadDroppedLinks(byte[] _data)
        {
            ClipboardFormats.LinkList links;
            string[] result;

            // The legacy wrapper is stripped first, and it throws InvalidDataException when the
            // data does not have the expected layout.
            if (DataSettings.UseLegacyClipboardFormat)
            {
                _data = ReadLegacyByteArray(_data);
            }

            links = ClipboardFormats.LinkList.Parse(_data);

            result = null;

            // A null parse result is passed on as null, not as an empty array. Otherwise the item
            // names are returned in the order the list gives them.
            if (links != null)
            {
                result = links.Items.Select(item => item.Name).ToArray();
            }

            return result;
        }

        // The legacy format holds one byte array in the binary serialization layout:
        // a 17-byte stream header followed by a single primitive array record of bytes.
        private static byte[] ReadLegacyByteArray(byte[] _data)
        {
            const byte ArraySinglePrimitiveRecord = 15;
            const byte BytePrimitiveType = 2;

            using (BinaryReader reader = new BinaryReader(new MemoryStream(_data)))
            {
                // On input shorter than 17 bytes this returns fewer bytes without error, and the
                // following ReadByte throws EndOfStreamException.
                reader.ReadBytes(17);

                if (reader.ReadByte() != ArraySinglePrimitiveRecord)
                    throw new InvalidDataException();

                // One four-byte value is read and ignored before the length.
                reader.ReadInt32();
                int length = reader.ReadInt32();

                // A negative length is rejected here, because ReadBytes would throw on it.
                if (reader.ReadByte() != BytePrimitiveType || length < 0)
                    throw new InvalidDataException();

                byte[] result = reader.ReadBytes(length);

                // ReadBytes returns fewer bytes at end of stream instead of throwing, so a
                // truncated payload is caught by this length check.
                if (result.Length != length)
                    throw new InvalidDataException();

                return result;
            }
        }
    }
}
