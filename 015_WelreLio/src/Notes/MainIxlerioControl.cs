/*
 * Hosts the notes editor as a vertical box that stacks a view bar above an editor wrapper, and
 * connects the wrapper, its organizer and its text editor to this control's handlers and events.
 * The constructor builds everything in one pass. It gets the wrapper first, because Organizer and
 * Editor are both read through it. It then sets up the editor, notes service, commands and
 * synchronizer, and only after that wires callbacks and applies settings. The settings properties
 * read through to IxlerioApp.Current on each access, so they give current values rather than a
 * snapshot. A static Instance reaches the live control through App.MainPage, and one background
 * loop reports errors every ten seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.API;
using CalsaVia;
using CalsaVia.Markdown;
using WelreLio.Client;
using WelreLio.Client.Services;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Services;
using Xwt;

// ReSharper disable once CheckNamespace
namespace WelreLio.Notes {
	public partial class MainIxlerioControl : VBox, IIxlerioNotesEditor {
		/// <summary>
		/// Pause between error-report passes, in milliseconds: 10000 ms is 10 seconds.
		/// </summary>
		const int ERROR_HANDLING_SLEEP = 10000;
		/// <summary>
		/// Passed to Organizer.MaxRecentItems in the constructor.
		/// </summary>
		const int MAX_RECENT_ITEMS = 100;
		/// <summary>
		/// Set only through the out parameter of GetWrapper in the constructor; Organizer, Editor
		/// and Wrapper all read from it.
		/// </summary>
		readonly IIxlerioWrapperView _Wrapper;
		public readonly ProtocolTranslator ProtocolTranslator;
		public readonly NotesService NotesService;
		/// <summary>
		/// When null, CaretPosition falls back to the current document's position.
		/// </summary>
		private TextPosition _caretPosition;
		private PlaceholderBackside back;
		private IxlerioView webBrowser;
		private NoteSynchronizer _synchronizer;
		private CommandQueue _commandQueue;
		private bool _HelpEnabled;
		public readonly IxlerioViewBar ViewBar;
		private IxlerioHost _host;
		private readonly PluginProviderService _PluginProviderService;
		private TextPosition _anchorPosition;
		private EditorState _editorState;
		private List<Attachment> _attachments;
		private Guid _brainId;
		private bool _isLoading;
		private Note _currentNote;
		private bool _isDirty;
		private DateTime _lastSaved;

		public Widget NotesWrapper { get; private set; }

		public event EventHandler<CommandEvent> EventHasBeenTriggered;
		public event EventHandler<IxlerioMouseEventArgs> MouseClicked;
		public event EventHandler<Xwt.KeyEventArgs> KeyPressed;
		public event EventHandler<SearchSizeChangedEventArgs> SearchSizeChanged;

		public bool OpenOnClick => IxlerioApp.Current.OpenOnClick;
		public bool PinExpandedView => IxlerioApp.Current.PinExpandedView;
		public bool DarkTheme => IxlerioApp.Current.DarkTheme;
		public bool SingleClick => IxlerioApp.Current.SingleClick;
		public bool SpellCheck => IxlerioApp.Current.SpellCheck;
		public bool WordWrap => IxlerioApp.Current.WordWrap;
		public bool AutoSave => IxlerioApp.Current.AutoSave;
		public bool ShowToolbar => IxlerioApp.Current.ShowToolbar;
		public bool ShowMetadata => IxlerioApp.Current.ShowMetadata;
		public bool ShowLineNumbers => IxlerioApp.Current.ShowLineNumbers;
		public EditorFontSettings EditorFont => IxlerioApp.Current.EditorFont;
		public int HelpThreshold => IxlerioApp.Current.HelpThreshold;
		public bool ShowHelp => IxlerioApp.Current.ShowHelp;

		public ExchangeSource ExchangeSource => ProtocolTranslator.Connection.ExchangeSource;

		/// <summary>
		/// Returns the stored caret position if one is set, otherwise
		/// Organizer.CurrentDocument.Position.
		/// </summary>
		public TextPosition CaretPosition {
			get {
				if (_caretPosition == null)
					return Organizer.CurrentDocument.Position;
				return _caretPosition;
			}
		}

		public string GetNoteTitle(Note note) {
			return NoteFormatter.GetTitle(note);
		}

		public bool RemoteEnabled => CoreSettings.RemoteEnabled;

		/// <summary>
		/// Builds a key character from the sum of the first four characters of tmh, so tmh needs at
		/// least four characters or indexing throws. Each character of vo6 is then XORed with (key
		/// + index * 7) % 255. For example, a key of 10 XORs index 0 with 10 and index 1 with 17.
		/// </summary>
		static string DecodeString(string vo6, string tmh)
		{
			char k = (char)(tmh[0] + tmh[1] + tmh[2] + tmh[3]);
			var b = vo6.ToCharArray();
			for (var ii = 0; ii < b.Length; ++ii)
			{
				b[ii] = (char)(b[ii] ^ (k + ii * 7) % 255);
			}
			return new string(b);
		}

		/// <summary>
		/// Returns the editor text only when it starts with Markers.Prefix followed by the enum
		/// name Note or Attachment; any other text, or a failed read, gives an empty string.
		/// </summary>
		public string SelectedLink {
			get {
				string text;
				if (Organizer.Editor.TryGetText(Organizer.CurrentDocument, out text)) {
					if (text.StartsWith(Markers.Prefix + LinkKind.Note.ToString()) || text.StartsWith(Markers.Prefix + LinkKind.Attachment.ToString())) {
						return text;
					}
				}
				return "";
			}
		}

		internal void Refresh()
		{
			// NotesService.Show runs only while this flag is set; otherwise Refresh does nothing.
			if (__x__x__xxx__xxxxx__x__)
			{
				NotesService.Show(_currentBrain, _currentThoughtId);
			}
		}

		/// <summary>
		/// The static flag makes repeated calls return early, so each later construction does not
		/// start another loop.
		/// </summary>
		static void StartErrorHandling()
		{
			if (___xxx_xx__x__x____x___) { return; }
			___xxx_xx__x__x____x___ = true;
			Task.Run(() =>
			{
				// The loop never ends; an exception from ReportErrors is logged and the loop
				// sleeps and tries again, so one failure does not stop reporting.
				while (true)
				{
					try { App.ReportErrors(); }
					catch (Exception ex)
					{
						_xx__x_xx_______x___xx_.LogError(LogText.Format(DecodeString("\u001B\u001D\u000F\u0016\nõáàø½ÇÊÇÞ¨³î¢´\u008A\u0086\u0094ØpuavyPYXVXf,!/\rD\u0003\u0016\u0008à¬ýõÕÍÜ\u008C\u009D", "Dïoº\u0086g4") + string.Format("{0}", ex), Array.Empty<object>()), 131);
					}
					Thread.Sleep(ERROR_HANDLING_SLEEP);
				}
			});
		}

		public static bool IsMainPageReady
		{
			get
			{
				var page = App.MainPage;
				// False both when no main page exists and when it exists but is not ready.
				return page != null && page.IsReady;
			}
		}

		public IIxlerioOrganizer Organizer => _Wrapper.Organizer;
		public TextEditor Editor => Organizer.Editor;
		public IIxlerioWrapperView Wrapper => _Wrapper;

		public bool HelpEnabled {
			get => _HelpEnabled;
			// In an integration host the markdown panel is always shown. Otherwise it is shown
			// only when MarkdownPreview is on and help is enabled. For example, help on with
			// MarkdownPreview on gives a visible panel, a disabled markdown panel, a hidden
			// markdown button and a hidden help hint.
			set {
				_HelpEnabled = value;
				if (IxlerioApp.Current.ApplicationIntegrationHost)
				{
					Organizer.MarkDownPanelVisible = true;
				}
				else
				{
					Organizer.MarkDownPanelVisible = IxlerioApp.Current.MarkdownPreview ? _HelpEnabled : false;
				}
				Organizer.MarkdownPanelEnabled = !_HelpEnabled && IxlerioApp.Current.MarkdownFormat;
				Organizer.MarkDownButtonVisible = !_HelpEnabled;
				if (_HelpEnabled && ViewBar != null)
					ViewBar.ShowHelpHint = false;
			}
		}

		/// <summary>
		/// Multiplies the stored size by amount, so 1.1 grows it by ten percent. It does nothing
		/// when Instance is null.
		/// </summary>
		public static void ChangeFontSize(float amount)
		{
			var main = Instance;
			if (main != null)
			{
				main._xxx___xx_x_x_x_xx_x__ *= amount;
			}
		}

		protected static bool LocalNotesManagerAvailable => App.MainPage != null && App.MainPage.NotesManager != null && App.MainPage.NotesManager.NotesEditorIsActive;
		/// <summary>
		/// Null unless the main page, its notes manager and an active notes editor all exist.
		/// </summary>
		protected static MainIxlerioControl Instance
		{
			get
			{
				if (!LocalNotesManagerAvailable)
					return null;
				return App.MainPage.MainIxlerioControl;
			}
		}

		public MainIxlerioControl(ProtocolTranslator protocolTranslator, IxlerioHost host, EditorTheme theme, WrapperOptions wrapperOptions, bool hideView, bool hideFeatureSettings, bool showViewBar)
		{
			_commandQueue = new CommandQueue();
			ProtocolTranslator = protocolTranslator;
			_host = host;
			_PluginProviderService = IxlerioApp.ServiceLocator.Resolve<PluginProviderService>();
			// Must run before any use of Organizer or Editor, since both are read through
			// _Wrapper, which this call fills.
			NotesWrapper = IxlerioApp.Widgets.GetWrapper(wrapperOptions, true, out _Wrapper);
			HelpEnabled = true;
			Organizer.HelpClosed += (o, e) =>
			{
				// After help closes, help stays enabled only if the control was built with
				// hideView.
				HelpEnabled = hideView;
				HelpTracker.Reset(this);
			};
			if (hideView)
			{
				Organizer.HideHelp();
			}
			Editor.Theme = theme;
			Editor.Initialize();
			// Created before LinkPreviewProvider is set below, which binds to
			// NotesService.GetLinkPreview and needs the instance to exist.
			NotesService = new NotesService(ProtocolTranslator, this);
			InitializeCommands();
			Organizer.ShowLinks = IxlerioApp.Current.ShowLinks;
			Organizer.MaxRecentItems = MAX_RECENT_ITEMS;
			Organizer.MarkdownConverter = ConvertMarkdown;
			ViewBar = new IxlerioViewBar(this, hideView);
			ViewBar.Initialized = true;
			_synchronizer = new NoteSynchronizer(protocolTranslator, IxlerioApp.ServiceLocator.Resolve<INoteStore>(), CoreSettings.RemoteEnabled);
			Organizer.Synchronizer = _synchronizer;
			Spacing = 0;
			// The view bar takes its natural height and the wrapper, packed with expand true,
			// fills the rest.
			PackStart(ViewBar, false);
			PackStart(NotesWrapper, true);
			if (hideFeatureSettings)
			{
				_Wrapper.MdButtonLeftMargin = 1f;
			}
			if (!showViewBar)
			{
				ViewBar.Visible = false;
			}
			_Wrapper.SearchSizeChanged += (o, e) =>
			{
				SearchSizeChanged?.Invoke(this, e);
			};
			Editor.MouseClicked += Editor_MouseClicked;
			_Wrapper.CommandTriggered += (o, e) =>
			{
				EventHasBeenTriggered?.Invoke(this, new CommandEvent(e.IsActive, e.Command, e.Parameter));
			};
			_Wrapper.ButtonClicked += Wrapper_ButtonClicked;
			Organizer.NoteOpened += Organizer_NoteOpened;
			Organizer.LinkResolver = ResolveLink;
			_Wrapper.ClickHandler = Wrapper_Click;
			Wrapper.ExpandCollapseClicked += Wrapper_ExpandCollapseClicked;
			_Wrapper.PreferedExpandedView += Wrapper_PreferedExpandedView;
			_Wrapper.MarkdownBarFontChanged += Wrapper_MarkdownBarFontChanged;
			Organizer.OpenMessageIdRequested += Organizer_OpenMessageIdRequested;
			Organizer.PluginsRequested += Organizer_PluginsRequested;
			Organizer.OrganizerButtonClicked += Organizer_OrganizerButtonClicked;
			Organizer.DragMoved = Organizer_DragMoved;
			Organizer.DragDropped = Organizer_DragDropped;
			Organizer.CanDrop = Organizer_CanDrop;
			Organizer.DragFeedback = Organizer_DragFeedback;
			Organizer.FileTitlesProvider = GetFileTitles;
			Organizer.LinkPreviewProvider = NotesService.GetLinkPreview;
			Organizer.NoteRequested = OpenNote;
			ApplySettings();
			// Runs after ApplySettings, so the markdown panel always starts disabled whatever the
			// settings say.
			Organizer.MarkdownPanelEnabled = false;
			UpdateView();
			StartErrorHandling();
		}

		/// <summary>
		/// Repeatedly finds links and replaces the first one whose group 2 starts with
		/// Markers.Prefix by its group 1 text, then scans again. The loop stops when no match or no
		/// prefixed match is left. Replace swaps every occurrence of that match's text. Cursor
		/// markers are then removed and the result is cleaned.
		/// </summary>
		private string ConvertMarkdown(string input)
		{
			List<LinkMatch> matches;
			bool done;
			do
			{
				matches = LinkParser.FindLinks(input);
				if (matches.Count == 0) { break; }
				done = false;
				for (int ii = 0; ii < matches.Count; ++ii)
				{
					if (matches[ii].Groups[2].Value.StartsWith(Markers.Prefix))
					{
						input = input.Replace(matches[ii].Text, matches[ii].Groups[1].Value);
						done = true;
						break;
					}
				}
			} while (done);
			input = input.Replace(TextEditor.CursorMarker, "");
			input = MarkdownCleaner.Clean(input);
			return input;
		}

		/// <summary>
		/// Returns the note titles from a package, or null when FromBytes yields no contents.
		/// </summary>
		private string[] GetFileTitles(byte[] filesBytes)
		{
			NotesPackage.Contents contents;
			string[] titles;
			if (CoreSettings.UseBinaryFormatter)
			{
				// With the binary formatter setting on, the input is first read as a serialized
				// byte array, and that inner array is what FromBytes parses.
				using (MemoryStream stream = new MemoryStream(filesBytes))
				{
					BinaryFormatter binForm = new BinaryFormatter { Binder = new RejectAllTypesBinder() };
					filesBytes = (byte[])binForm.Deserialize(stream);
				}
			}
			contents = NotesPackage.Contents.FromBytes(filesBytes);
			titles = null;
			if (contents != null)
			{
				titles = contents.Notes.Select(note => note.Title).ToArray();
			}
			return titles;
		}

		/// <summary>
		/// Throws a SerializationException for any type the formatter asks it to bind, naming the
		/// type in the message.
		/// </summary>
		sealed class RejectAllTypesBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				throw new SerializationException("Unexpected type in serialized data: " + typeName);
			}
		}
	}
}
