/*
 * Hosts the notes panel: a vertical box that stacks a toolbar over an editor widget made by the
 * desktop factory, and the constructor wires that widget's organizer and wrapper view to this
 * class's handlers and filters. The settings properties read DesktopApp.Settings on every access
 * rather than caching. The IsEditing setter maps the edit flag and the settings onto the
 * organizer's editing, read-only and hint flags. Static members reach the active brain instance
 * through AppLifecycleManager, and the constructor starts one shared background loop. Text
 * exported from the editor passes through StripInternalLinks, and clipboard data through
 * GetClipboardNodeNames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xwt;
using Ixlerio;
using Ixlerio.Editing;
using Ixlerio.NotesEditor;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Clipboard;
using WelreLio.Core.Services;
using WelreLio.Main;
using WelreLio.Main.Notes;

namespace WelreLio.Desktop
{
	/// <summary>
	/// Notes panel: a toolbar above the rich text notes editor.
	/// </summary>
	public partial class NotesEditorWithNotesView : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Milliseconds the background loop sleeps between passes, so OngoingIterator runs about
		/// every 10 seconds.
		/// </summary>
		private const int BackgroundLoopInterval = 10000;

		private readonly IIxlerioWrapperView wrapperView;

		public readonly AppBrowser Browser;

		public readonly NotesHeader HeaderController;

		private FilePath baseFolder;
		private EditorSession editorSession;
		private PendingChange pendingChange;
		private NotesContentProvider contentProvider;
		private NoteEditorContext editorContext;
		private bool isEditing;

		public readonly NotesToolbar EditorToolbar;

		private NotesHost host;
		private readonly NoteStorageService noteStorage;
		private FilePath lastFolder;
		private LoadRequest pendingLoad;

		/// <summary>
		/// Undo limit assigned to the organizer in the constructor.
		/// </summary>
		private const int DefaultUndoLimit = 100;
		private List<Attachment> pendingAttachments;
		private Guid currentNodeId;
		private bool isLoading;
		private ICoreNode currentNode;
		private bool isDirty;
		private DateTime lastChangeTime;

		public Widget EditorWidget { get; private set; }

		public event EventHandler<NoteLinkEventArgs> NoteLinkActivated;

		public event EventHandler<DocumentChangedEventArgs> ContentChanged;

		public new event EventHandler<Xwt.KeyEventArgs> KeyPressed;

		public bool SpellCheckEnabled
		{
			get
			{
				return DesktopApp.Settings.NotesSpellCheck;
			}
		}

		public bool AutoCorrectEnabled
		{
			get
			{
				return DesktopApp.Settings.NotesAutoCorrect;
			}
		}

		public bool SmartQuotesEnabled
		{
			get
			{
				return DesktopApp.Settings.NotesSmartQuotes;
			}
		}

		public bool AutoLinkEnabled
		{
			get
			{
				return DesktopApp.Settings.NotesAutoLink;
			}
		}

		public bool ShowFormattingBar
		{
			get
			{
				return DesktopApp.Settings.NotesShowFormattingBar;
			}
		}

		public bool PasteAsPlainText
		{
			get
			{
				return DesktopApp.Settings.NotesPasteAsPlainText;
			}
		}

		public bool ShowImages
		{
			get
			{
				return DesktopApp.Settings.NotesShowImages;
			}
		}

		public bool WrapLongLines
		{
			get
			{
				return DesktopApp.Settings.NotesWrapLongLines;
			}
		}

		public bool ShowTableBorders
		{
			get
			{
				return DesktopApp.Settings.NotesShowTableBorders;
			}
		}

		public bool UseSystemFont
		{
			get
			{
				return DesktopApp.Settings.NotesUseSystemFont;
			}
		}

		public FontSpec NotesFont
		{
			get
			{
				return DesktopApp.Settings.NotesFont;
			}
		}

		public int FontSize
		{
			get
			{
				return DesktopApp.Settings.NotesFontSize;
			}
		}

		public bool RightToLeft
		{
			get
			{
				return DesktopApp.Settings.NotesRightToLeft;
			}
		}

		public BrainData ActiveBrain
		{
			get
			{
				return Browser.Context.Brain;
			}
		}

		/// <summary>
		/// Returns the explicit base folder when one is set and otherwise falls back to the
		/// organizer's current page folder, so while baseFolder is null the result follows page
		/// changes.
		/// </summary>
		public FilePath BaseFolder
		{
			get
			{
				if (baseFolder != (FilePath)null)
				{
					return baseFolder;
				}
				return Organizer.CurrentPage.Folder;
			}
		}

		public string GetNotePagePath(ICoreNode node)
		{
			return Cache.getCacheNotePageFilepath(node);
		}

		public bool SyncEnabled
		{
			get
			{
				return Globals.SyncEnabled;
			}
		}

		/// <summary>
		/// Returns the current page's source link only when it begins with the note link scheme
		/// followed by the File or Folder enum name, such as the scheme plus "File"; any other
		/// link, or no link at all, yields an empty string rather than null.
		/// </summary>
		public string AttachmentLink
		{
			get
			{
				string link;
				if (Organizer.Document.TryGetSourceLink(Organizer.CurrentPage, out link))
				{
					if (link.StartsWith(NoteLinks.Scheme + NoteLinkKind.File.ToString()) ||
						link.StartsWith(NoteLinks.Scheme + NoteLinkKind.Folder.ToString()))
					{
						return link;
					}
				}
				return "";
			}
		}

		/// <summary>
		/// Refreshes the header with HeaderTitle and HeaderIcon only while __x__x_xxx__x_x_x_xx_x_
		/// is true, and otherwise does nothing.
		/// </summary>
		internal void RefreshHeader()
		{
			if (__x__x_xxx__x_x_x_xx_x_)
			{
				HeaderController.Refresh(HeaderTitle, HeaderIcon);
			}
		}

		/// <summary>
		/// Builds a one-character key from the sum of the first four characters of keyText, then
		/// XORs the character at index i with (key + i*7) % 255, so the mask shifts along the
		/// string; for key 100 and i = 2 the mask is 114.
		/// </summary>
		private static string DecodeString(string text,
			string keyText)
		{
			char key = (char)(keyText[0] +
								keyText[1] +
								keyText[2] +
								keyText[3]);
			
			char[] ret = text.ToCharArray();
			for (int i1 = 0; i1 < ret.Length; i1++)
			{
				ret[i1] = (char)(ret[i1] ^ ((key + i1 * 7) % 255));
			}
			
			return new string(ret);
		}

		/// <summary>
		/// The static flag makes every call after the first return at once, so repeated
		/// construction does not start further loops.
		/// </summary>
		private static void StartBackgroundLoop()
		{
			if (________x_xx_x____x__x_x)
			{
				return;
			}
			
			________x_xx_x____x__x_x = true;
			
			// The task never ends: each pass calls OngoingIterator, logs any exception instead of
			// letting it stop the loop, then sleeps BackgroundLoopInterval on a thread-pool
			// thread.
			Task.Run(() =>
			{
				while (true)
				{
					try
					{
						AppLifecycleManager.OngoingIterator();
					}
					catch (Exception e)
					{
						_xx_x_______x_x_xx___x_x.LogNoFormat(LogText.Format(DecodeString("ÕïýÀÜÇÓ®¦ïµ¼\u0091\u008C\u009A\u008D!\u007Fg\u007FqA\u000BBK/$+&/\n\u0004\u0016X\u001Eóùû¶ÑÈÆÒ\u009E«£§¿\u0092ÒÏ", "") + string.Format("{0}", e)), 131);
					}
					
					System.Threading.Thread.Sleep(BackgroundLoopInterval);
				}
			});
		}

		/// <summary>
		/// True only when an active brain instance state exists and reports busy; a missing state
		/// counts as not busy.
		/// </summary>
		public static bool IsActiveBrainBusy
		{
			get
			{
				BrainInstanceState state = AppLifecycleManager.ActiveBrainInstanceState;
				if (state != null && state.IsBusy)
				{
					return true;
				}
				return false;
			}
		}

		public event EventHandler<EditorSelectionEventArgs> SelectionChanged;

		public IIxlerioOrganizer Organizer
		{
			get
			{
				return wrapperView.Organizer;
			}
		}

		public NoteDocument Document
		{
			get
			{
				return Organizer.Document;
			}
		}

		public IIxlerioWrapperView WrapperView
		{
			get
			{
				return wrapperView;
			}
		}

		public bool IsEditing
		{
			get
			{
				return isEditing;
			}
			// Worked cases: with NotesAlwaysEditable set, AllowEditing is true whatever the value;
			// otherwise it equals the value only when NotesEditInPlace is on and is false when it
			// is off. IsReadOnly is always the inverse of the value, and the read-only hint shows
			// only when not editing and its setting is on.
			set
			{
				isEditing = value;
				
				if (DesktopApp.Settings.NotesAlwaysEditable)
				{
					Organizer.AllowEditing = true;
				}
				else
				{
					Organizer.AllowEditing = 
						DesktopApp.Settings.NotesEditInPlace ? isEditing : false;
				}
				
				Organizer.ShowReadOnlyHint = !isEditing && DesktopApp.Settings.NotesShowReadOnlyHint;
				Organizer.IsReadOnly = !isEditing;
				
				// The null check matters because the constructor sets IsEditing before
				// EditorToolbar is created.
				if (isEditing && EditorToolbar != null)
				{
					EditorToolbar.IsExpanded = false;
				}
			}
		}

		/// <summary>
		/// Multiplies _xx___x__x_xx_x__x_x___x on the active editor by factor, so two calls with
		/// 1.25 give about 1.5625 times the start value; with no visible notes editor it does
		/// nothing.
		/// </summary>
		public static void ScaleZoom(float factor)
		{
			NotesEditorWithNotesView box = ActiveEditor;
			if (box != null)
			{
				box._xx___x__x_xx_x__x_x___x *= factor;
			}
		}
		
		/// <summary>
		/// Each step of the chain is null-checked before the pane's IsNotesVisible flag is read, so
		/// the result is false instead of an exception when no instance or pane exists.
		/// </summary>
		protected static bool HasActiveEditor
		{
			get
			{
				return AppLifecycleManager.ActiveBrainInstanceState != null &&
					AppLifecycleManager.ActiveBrainInstanceState.Pane != null &&
					AppLifecycleManager.ActiveBrainInstanceState.Pane.IsNotesVisible;
			}
		}

		protected static NotesEditorWithNotesView ActiveEditor
		{
			get
			{
				if (!HasActiveEditor)
				{
					return null;
				}
				return AppLifecycleManager.ActiveBrainInstanceState.NotesEditor;
			}
		}

		/// <summary>
		/// Order matters: the wrapper view is created first because Organizer and Document read
		/// through it, the header exists before its GetLinkPreview is hooked up, and the background
		/// loop starts last.
		/// </summary>
		public NotesEditorWithNotesView(AppBrowser browser, NotesHost notesHost, DocumentFormat format, ContentSource source, bool startEditing, bool fixedScale, bool showToolbar)
		{
			editorContext = new NoteEditorContext();
			Browser = browser;
			host = notesHost;
			noteStorage = DesktopApp.Services.Resolve<NoteStorageService>();
			
			EditorWidget = DesktopApp.Factory.CreateWrapperView(source, true, out wrapperView);
			// Runs the setter's side effects on the organizer while the toolbar does not exist
			// yet.
			IsEditing = true;

			Organizer.EditModeToggled += (sender, e) =>
			{
				IsEditing = startEditing;
				EditorEvents.RaiseEditModeChanged(this);
			};
			
			if (startEditing)
			{
				Organizer.ToggleEditMode();
			}

			Document.Format = format;
			Document.Reset();

			HeaderController = new NotesHeader(Browser, (IIxlerioNotesEditor)this);
			InitializeEditor();

			Organizer.PasteMode = DesktopApp.Settings.NotesPasteMode;
			Organizer.UndoLimit = DefaultUndoLimit;
			Organizer.ExportFilter = new Func<string, string>(StripInternalLinks);

			EditorToolbar = new NotesToolbar(this, startEditing);
			EditorToolbar.FollowsEditor = true;

			contentProvider = new NotesContentProvider(browser, DesktopApp.Services.Resolve<IResourceStore>(), Globals.SyncEnabled);
			Organizer.ContentProvider = (IIxlerioContentListOperationProvider)contentProvider;

			Spacing = 0d;
			PackStart((Widget)EditorToolbar, false);
			PackStart(EditorWidget, true);

			// fixedScale pins the wrapper view's scale at 1.
			if (fixedScale)
			{
				wrapperView.Scale = 1f;
			}
			
			if (!showToolbar)
			{
				((Widget)EditorToolbar).Visible = false;
			}
			
			// mirror events to external world
			wrapperView.SelectionChanged += (sender, e) =>
			{
				SelectionChanged?.Invoke(this, e);
			};
			
			Document.Changed += OnDocumentChanged;
			
			wrapperView.LinkActivated += (sender, e) =>
			{
				NoteLinkActivated?.Invoke(this,
					new NoteLinkEventArgs(e.Address, e.Label, e.Options));
			};
			
			wrapperView.ImageRequested += OnImageRequested;
			Organizer.StatusChanged += OnStatusChanged;
			Organizer.PasteFilter = new Func<string, string>(FilterPastedText);
			wrapperView.ClickCallback = new ClickHandler(OnEditorClicked);
			WrapperView.ContextMenuRequested += OnContextMenuRequested;
			wrapperView.FilesDropped += OnFilesDropped;
			wrapperView.FocusChanged += OnFocusChanged;
			Organizer.SaveRequested += OnSaveRequested;
			Organizer.HistoryChanged += OnHistoryChanged;
			Organizer.SearchRequested += OnSearchRequested;
			Organizer.ZoomChanging = new Action<float, float, ZoomTarget>(OnZoomChanging);
			Organizer.ZoomChanged = new Action<float, float, ZoomTarget>(OnZoomChanged);
			Organizer.CanAcceptDrop = new Func<object, bool>(AcceptsDrop);
			Organizer.DragFeedback = new DragFeedbackHandler(OnDragFeedback);
			Organizer.ClipboardNodeNames = new Func<byte[], string[]>(GetClipboardNodeNames);
			Organizer.LinkPreview = new GetLinkPreviewHandler(HeaderController.GetLinkPreview);
			Organizer.ProgressChanged = new Action<long>(OnProgressChanged);

			SubscribeToAppEvents();
			// Forces the read-only hint off regardless of what the IsEditing setter chose earlier.
			Organizer.ShowReadOnlyHint = false;
			ApplyEditorSettings();
			StartBackgroundLoop();
		}

		/// <summary>
		/// Replaces the first anchor whose third part starts with the note link scheme by its
		/// second part, then rescans, because the text has changed; string.Replace also removes
		/// identical copies of that anchor at once. With two different internal anchors and one
		/// external one, scan one and scan two each replace one, and scan three finds only the
		/// external anchor and stops. Afterwards the caret marker is removed and the HTML
		/// normalized.
		/// </summary>
		private string StripInternalLinks(string text)
		{
			List<HtmlParser.Match> matches;
			bool replaced;
			do
			{
				matches = HtmlScanner.FindAnchors(text);
				if (matches.Count == 0)
				{
					break;
				}
				replaced = false;
				for (int i = 0; i < matches.Count; i++)
				{
					if (matches[i].Parts[2].Value.StartsWith(NoteLinks.Scheme))
					{
						text = text.Replace(matches[i].Text, matches[i].Parts[1].Value);
						replaced = true;
						break;
					}
				}
			} while (replaced);
			
			text = text.Replace(NoteDocument.CaretMarker, "");
			text = HtmlText.Normalize(text);
			return text;
		}

		/// <summary>
		/// Returns the names of the nodes in the clipboard payload, or null when
		/// ClipboardContent.FromBytes yields null; with the legacy format flag the bytes are first
		/// unwrapped from their serialized byte-array envelope.
		/// </summary>
		private string[] GetClipboardNodeNames(byte[] data)
		{
			if (Globals.LegacyClipboardFormat)
			{
				data = ReadSerializedByteArray(data);
			}
			
			ClipboardContent content = ClipboardContent.FromBytes(data);
			string[] names = null;
			if (content != null)
			{
				names = content.Nodes.Select(node => node.Name).ToArray();
			}
			return names;
		}

		// Reads a byte array stored in the .NET binary serialization format
		// without deserializing arbitrary types.
		private static byte[] ReadSerializedByteArray(byte[] data)
		{
			using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
			{
				// The stream must start with the header record, type 0, whose 16 bytes hold four
				// 32-bit header fields that are skipped unread.
				if (reader.ReadByte() != 0)
				{
					throw new SerializationException("Unexpected clipboard data header.");
				}
				reader.ReadBytes(16);
				// Record type 15 is a single-dimension array of primitives; after it come a 32-bit
				// object id, which is ignored, and the element count.
				if (reader.ReadByte() != 15)
				{
					throw new SerializationException("Clipboard data is not a byte array.");
				}
				reader.ReadInt32();
				int length = reader.ReadInt32();
				// Primitive type 2 marks byte elements, and a negative count is rejected too.
				// Input that is too short makes ReadByte or ReadInt32 throw EndOfStreamException,
				// while ReadBytes returns fewer bytes if the stream ends early.
				if (reader.ReadByte() != 2 || length < 0)
				{
					throw new SerializationException("Clipboard data is not a byte array.");
				}
				return reader.ReadBytes(length);
			}
		}
	}
}
