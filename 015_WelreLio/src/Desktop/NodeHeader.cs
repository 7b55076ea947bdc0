/*
 * Builds the strip shown for one thought or location: a row with close, refresh, caption, save,
 * image-refresh, details and background buttons, then an optional background image, then one
 * content view chosen by layout type. Both constructors store their arguments and call Initialize,
 * which builds the row, works out the content path or URL, and hands off to ArrangeHeaderByType. A
 * deferred layout later re-enters ArrangeHeaderByType once its view reports Ready. The close, save
 * and image-refresh buttons do not call their callbacks directly: they store the callback in
 * _onDisposeCommand and dispose the header, so Dispose runs it exactly once before tearing down
 * the child views.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Notes;
using WelreLio.Core;
using WelreLio.Diagnostics.Logging;
using WelreLio.Storage;
using Xwt;

namespace WelreLio.Desktop;

public class NodeHeader : VBox
{
	public readonly Thought Thought;
	public readonly string Location;
	private readonly string _labelPrefix;
	private HeaderContent.LayoutType _headerLayoutType;
	private readonly BrainView _brainView;
	private NodeHeaderBackgroundView _nodeHeaderBackgroundView;
	private ToolStripButton _backgroundButton;
	private ToolStripButton _detailsButton;
	/// <summary>
	/// Zero-based; it is shown to the user as a one-based position.
	/// </summary>
	private readonly int _selectedFindResultIndex;
	private readonly int _findResultCount;

	private readonly Action _onCloseCommand;
	private readonly Action _saveCommand;
	private readonly Action _refreshImageCommand;
	private readonly Action _refreshCommand;
	/// <summary>
	/// Set by a button just before Dispose, which runs it and clears it.
	/// </summary>
	private Action _onDisposeCommand;
	/// <summary>
	/// Path or URL handed to whichever content view ArrangeHeaderByType creates.
	/// </summary>
	private string _content;
	private Label _resourceLabel;

	public WebContentView WebView { get; private set; }

	public DocumentContentView DocumentView { get; private set; }

	public MediaContentView MediaView { get; private set; }

	public FileContentView FileView { get; private set; }

	public DeferredContentView DeferredView { get; private set; }

	public NoteContentView NoteView { get; private set; }

	private static string Dec(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			// Each character is XORed with (seed + 7·i) mod 255, where seed is the sum of the
			// key's first four characters; for example, with seed 300 the first character is XORed
			// with 45 and the second with 52.
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}

	public Guid? CurrentNodeId
	{
		get { return Thought?.Id; }
	}

	public NodeHeader(
		BrainView brainView,
		string labelPrefix,
		Thought thought,
		int selectedFindResultIndex,
		int findResultCount,
		HeaderContent.LayoutType headerLayoutType,
		Action onCloseCommand,
		Action saveCommand,
		Action refreshImageCommand,
		Action refreshCommand)
	{
		_brainView = brainView;
		_labelPrefix = labelPrefix;
		Thought = thought;
		Location = null;
		_headerLayoutType = headerLayoutType;
		_onCloseCommand = onCloseCommand;
		_saveCommand = saveCommand;
		_refreshImageCommand = refreshImageCommand;
		_refreshCommand = refreshCommand;
		_selectedFindResultIndex = selectedFindResultIndex;
		_findResultCount = findResultCount;
		Initialize();
	}

	/// <summary>
	/// Location-only header: the find counters are set to -1, so no find caption is added and the
	/// thought-only buttons stay hidden.
	/// </summary>
	public NodeHeader(
		BrainView brainView,
		string labelPrefix,
		string location,
		HeaderContent.LayoutType headerLayoutType,
		Action onCloseCommand,
		Action saveCommand,
		Action refreshImageCommand,
		Action refreshCommand)
	{
		_brainView = brainView;
		_labelPrefix = labelPrefix;
		Thought = null;
		Location = location;
		_headerLayoutType = headerLayoutType;
		_onCloseCommand = onCloseCommand;
		_saveCommand = saveCommand;
		_refreshImageCommand = refreshImageCommand;
		_refreshCommand = refreshCommand;
		_selectedFindResultIndex = -1;
		_findResultCount = -1;
		Initialize();
	}

	private bool IsRemoteContent
		=> Location != null || Thought.Kind == ThoughtTypes.Kind.Url;

	public HBox HeaderBox { get; private set; }

	private void Initialize()
	{
		var isCompact = _brainView.IsCompact;

		Spacing = 0;

		HeaderBox = new HBox
		{
			Spacing = 0,
			MarginLeft = 2,
			MarginRight = 2,
		};
		PackStart(HeaderBox);

		// Packed straight after HeaderBox, so the background sits between the button row and the
		// content view.
		BuildBackgroundView();

		string caption;
		if (Thought != null)
		{
			caption = Thought.Name;

			if (Thought.Kind == ThoughtTypes.Kind.Restricted)
			{
				caption = Localization.GetText(Dec("ÈéàéÀÏÊ\u0098ô©ªµ¼©\u0089\u00A0\u009A\u0088ax", ""), 0, false);
			}
		}
		else
		{
			caption = Location;
		}

		var extraCaption = "";
		// The extra caption appears only when there are two or more results; for example, index 0
		// of 3 shows position 1 and total 3.
		if (_findResultCount > 0) {
			extraCaption = _findResultCount > 1
				? $"{Dec("`o", "ÐæØ¯:à4£ê")}{_selectedFindResultIndex + 1}{Dec("e", "Ga\u00ADóÅ\u00903LÂü")}{_findResultCount}{Dec("×", "OÏñíûÖ")}"
				: "";
		}

		// Compact headers drop the find-result caption.
		if (!isCompact) {
			_resourceLabel = new LayoutSafeLabel(_labelPrefix + Dec("ers", "ÒT\u0092\u008BÌ~a") + caption + extraCaption);
		} else {
			_resourceLabel = new LayoutSafeLabel(_labelPrefix + Dec("ãôñ", "") + caption);
		}

		_resourceLabel.Ellipsize = EllipsizeMode.Middle;
		_resourceLabel.ButtonPressed += OnResourceLabelButtonPressed;
        _resourceLabel.WidthRequest = 200;

		var closeButton = BuildToolStripButton("", null);
		closeButton.Clicked += (_, _) =>
		{
            // The close callback runs from Dispose, not here, so it fires as part of tearing this
            // header down.
            _onDisposeCommand = _onCloseCommand;
			Dispose();
		};
		var refreshButton =
			BuildToolStripButton(
				Dec("\u008F·«»", ""),
				Dec("°\u0095odqyz\u000BmGN +';8\n\u001F\\6ðâàÔè×ËÒÐÒ££\u00A0", ""));
		refreshButton.Clicked += (_, _) => _refreshCommand();
		var saveButton = BuildToolStripButton(Dec("<\u001Cøó", "3}rO5Ëd)\u0013Æ§ò"), null);
        saveButton.MarginRight = 5;
        saveButton.Sensitive = _saveCommand != null;

        if (_saveCommand != null)
        {
            saveButton.Clicked += (_, _) =>
            {
				_onDisposeCommand = _saveCommand;
				Dispose();
			};
		}

		var refreshImageButton = BuildToolStripButton("", null);
		refreshImageButton.Sensitive = _refreshImageCommand != null;
		if (_refreshImageCommand != null)
		{
			refreshImageButton.Clicked += (_, _) => {
				_onDisposeCommand = _refreshImageCommand;
				Dispose();
			};
		}

        // Save and image refresh only make sense for a thought in the full-size layout.
        saveButton.Visible = refreshImageButton.Visible = Thought != null && !isCompact;

        _backgroundButton = BuildToolStripButton(Dec("IqoC@\\D", "ivU×\"\u009Do\u0006"), null);
        _backgroundButton.IsToggleButton = true;
        _backgroundButton.IsChecked = true;
		_backgroundButton.Visible = Thought != null;

		// Must come after _backgroundButton is created, because the setter also updates the
		// button's checked state; this overrides the IsChecked value set above with the stored
		// setting.
		IsBackgroundVisible = Globals.Settings.ShowHeaderBackground;

        _backgroundButton.Clicked += (_, _) => {
	        AppServices.Get<Commands.ToggleBackgroundCommand>().Execute(new CommandContext(CommandSource.NodeHeader));
        };

        _detailsButton = BuildToolStripButton(Dec("=àþø÷ñÕ", ")z\u0090Hµ±Ý\u0094øúô|\u001A"), Dec("\u0014>?\t\u0003\u0014TÕààãúÌßâË¯·«§¨\u008A\u008F\u0082ÖAdz|sMY", "\u008Fl?\u0015É¼ÒMm"));
        _detailsButton.MarginRight = 5;
        _detailsButton.Visible = Thought != null;

        _detailsButton.Clicked += (_, _) => {
	        AppServices.Get<Commands.ShowDetailsCommand>().Execute(new CommandContext(CommandSource.NodeHeader));
        };

		// Restricted thoughts and compact headers hide the details, background and close controls,
		// and force the background off without writing to settings.
		if (Thought?.Kind == ThoughtTypes.Kind.Restricted || isCompact)
		{
			_detailsButton.Visible = false;
			_backgroundButton.Visible = false;
			IsBackgroundVisible = false;
			closeButton.Visible = false;
		}

		HeaderBox.PackStart(closeButton);
		HeaderBox.PackStart(refreshButton);

		HeaderBox.PackStart(_resourceLabel);

		if (saveButton != null) {
			HeaderBox.PackEnd(saveButton);
			HeaderBox.PackEnd(refreshImageButton);
		}

		HeaderBox.PackEnd(_detailsButton);
		HeaderBox.PackEnd(_backgroundButton);

		// A location wins; otherwise URL-kind thoughts use their URL and all other thoughts use
		// their content path.
		_content = Location ?? (IsRemoteContent ? Thought.Url : Thought.ContentPath);

		// For the Html layout the fragment is wrapped in a full page using the header text colour
		// and base CSS, written to a temp file, and that file path replaces _content. If no
		// fragment is returned, _content keeps the value chosen above.
		if (_headerLayoutType == HeaderContent.LayoutType.Html)
		{
			string htmlBody = HeaderContent.GetHtmlFragment(Thought.Url);
			if (htmlBody != null)
			{
				string html = BuildHeaderHtml(htmlBody, ThemeColors.HeaderText);
				_content = WriteHtmlToTempFile(html);
			}
		}

		ArrangeHeaderByType();
	}

	public void ReloadWebView()
	{
		WebView?.Reload();
	}

	private void OnResourceLabelButtonPressed(object sender, ButtonEventArgs args)
	{
		// Marked handled in every case, so the press never reaches the parent.
		args.Handled = true;
		// The open gesture edits the thought, in the popup or the full editor depending on the
		// view's setting; location headers ignore it.
		if (MouseGestures.IsOpenGesture(args))
		{
			if (Thought != null)
			{
				_brainView.EditingThought = Thought;

				if (_brainView.UsePopupEditor)
				{
					AppServices.ShowThoughtPopup(null);
					return;
				}

				AppServices.ShowThoughtEditor(null, true);
			}
		}
		else if (args.MultiplePress == 2 && MainWindow.Current != null)
		{
			MainWindow.Current.ToggleMaximized();
		}
	}
	
	private ToolStripButton BuildToolStripButton(string text, string tooltip = null)
	{
		// When no tooltip is given, a fixed prefix followed by the button text is used.
		if (tooltip == null)
		{
			tooltip = Dec("", "\u0012×x*Àb¸Ê\u009AËhH¢@") + text;
		}

		return new ToolStripButton(Dec(
			                           "ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐO`u|GZ\u001EvJ1-02\u000C\r\u0001\u0002-öîäðÅÐ\u0080",
			                           "¡þÀ-rËG¾-{Õ¬") + text + Dec("\u000CY^P", "»\u0006ùf\u0011ËUg"),
		                           tooltip)
		{ CanGetFocus = false };
	}

	/// <summary>
	/// Does the same thing as the label's open gesture, for callers outside the header.
	/// </summary>
	public void OpenEditor()
	{
		if (_detailsButton != null)
		{
			_brainView.EditingThought = Thought;

			if (_brainView.UsePopupEditor)
			{
				AppServices.ShowThoughtPopup(null);
				return;
			}

			AppServices.ShowThoughtEditor(null, true);
		}
	}

	public void ToggleBackground()
	{
		IsBackgroundVisible = !IsBackgroundVisible;
		// Persisted, so headers built later start in this state through Initialize.
		Globals.Settings.ShowHeaderBackground = IsBackgroundVisible;
	}

	private bool IsBackgroundVisible
	{
		get
		{
			// Headers without a thought have no background view, so they report hidden and the
			// setter does nothing.
			if (Thought == null)
				return false;
			return _nodeHeaderBackgroundView.Visible;
		}
		set
		{
			if (Thought == null)
				return;
			_nodeHeaderBackgroundView.Visible = value;
			_backgroundButton.IsChecked = value;
		}
	}

	/// <summary>
	/// Builds a full page from a fixed opening, the text colour, HeaderContent.BaseCss, the body
	/// fragment and a fixed closing.
	/// </summary>
	private string BuildHeaderHtml(string body, string textColor)
	{
		return Dec("~!$:2[P\u0011\u0015åñ¯ùóÇÄÜÍ¥¿º¸¹\u008D\u009FÌßrbz`nM\nWYS5(o|B\u001A\u0004\u000E\u0012à±´øÀËÄÑÏ«¾¼½ÚÇ",
		          "ôx\u0001ÓW¯HÍ\u0013") + textColor + Dec("Yõõâ½¾", "OHS\u008EÀh\u0096") + HeaderContent.BaseCss + Dec("Ù", "Û ÝT¬\u009Eù") + body + Dec(
	          "@¬èþüæ\u0098\u0091\u009BÓ¶¤¼é", "7*¢xL9ìv");
	}

	private string WriteHtmlToTempFile(string htmlContent)
	{
		// The file name is fixed and FileMode.Create truncates, so each call overwrites the page
		// the previous call wrote.
		string fileName = Dec("74\u000C\u001D\u0015\u0019\nÓåöíÄÚ\u0081ÞÉ©", "&\u0018]¸ò\u0005'=eÒ");
		string filePath = Globals.TempFiles.GetFilePath(fileName);

		using (FileStream fs = File.Open(filePath, FileMode.Create))
		using (StreamWriter writer = new StreamWriter(fs))
		{
			writer.WriteLine(htmlContent);
		}

		return filePath;
	}

	protected override void OnReallocate()
	{
		base.OnReallocate();
		// A reallocation also recomputes the label width.
		OnBoundsChanged();
	}

	protected override void OnBoundsChanged()
	{
		base.OnBoundsChanged();

		if (LayoutHelper.IsShown(this))
		{
			// Leaves room for the buttons: 190 pixels on macOS, 150 elsewhere, clamped at zero.
			// For example, an 800-pixel header gives the label 650 on Windows, while a 100-pixel
			// header gives 0.
			_resourceLabel.WidthRequest = Math.Max(0, ScreenBounds.Width - (PlatformInfo.IsMac ? 190 : 150));
		}
	}

	/// <summary>
	/// Called when the deferred view is ready. It recomputes the layout type for the now-available
	/// thought, switches to the thought's content path, and swaps the deferred view for the real
	/// one.
	/// </summary>
	private void OnDeferredContentReady(object sender, EventArgs args)
	{
		_headerLayoutType = _brainView.GetHeaderLayoutType(Thought, _brainView.IsCompact);

		_content = Thought.ContentPath;

		base.Remove(DeferredView);

		DeferredView.Dispose();
		ArrangeHeaderByType();
	}

	/// <summary>
	/// Creates exactly one content view for the current layout type, packs it to fill the remaining
	/// space and returns. Fallback and Empty fall through to the last branch, and any other value
	/// throws.
	/// </summary>
	private void ArrangeHeaderByType()
	{
		if (Thought == null)
		{
			// Without a thought there is no background to toggle.
			_backgroundButton.Sensitive = false;
		}

		if (_headerLayoutType == HeaderContent.LayoutType.Deferred)
		{
			DeferredView = new DeferredContentView();
			DeferredView.Show(_content);
			DeferredView.Ready += OnDeferredContentReady;
			// The Ready handler replaces this placeholder once the content becomes available.
			base.PackStart(DeferredView, true, true);
			return;
		}

		if (_headerLayoutType == HeaderContent.LayoutType.Web)
		{
			WebView = new WebContentView();
			if (IsRemoteContent)
			{
				WebView.LoadUrl(_content);
			}
			else
			{
				WebView.LoadFile(_content);
			}

			base.PackStart(WebView, true, true);
			return;
		}

		if (_headerLayoutType == HeaderContent.LayoutType.Document)
		{
			DocumentView = new DocumentContentView();
			DocumentView.Load(_content, IsRemoteContent, DocumentLoadOptions.Default);
			base.PackStart(DocumentView, true, true);
			return;
		}

		if (_headerLayoutType == HeaderContent.LayoutType.Media)
		{
			MediaView = new MediaContentView();
			if (IsRemoteContent)
			{
				MediaView.LoadUrl(_content);
			}
			else
			{
				MediaView.LoadFile(_content);
			}

			base.PackStart(MediaView, true, true);
			return;
		}

		if (_headerLayoutType == HeaderContent.LayoutType.Note ||
		    _headerLayoutType == HeaderContent.LayoutType.NotePreview)
		{
			// The format is chosen by a case-insensitive file-extension check on _content.
			NoteFormat format = _content.EndsWith(Dec("\u007F5;", "@\t\u001Fèf"),
			                                      StringComparison.OrdinalIgnoreCase)
				? NoteFormat.Rich
				: NoteFormat.Plain;
			// Any setting other than Default is treated as Themed.
			NoteColorMode colorMode = Globals.Settings.NoteColorMode
                == NoteColorMode.Default ? NoteColorMode.Default : NoteColorMode.Themed;

            // The note is editable unless the brain's storage reports read-only.
            NoteView = new NoteContentView(_brainView.Brain, null, format, colorMode, !((IBrainStorage)_brainView.Brain).IsReadOnly(), false,
                !_brainView.IsCompact);
            NoteView.Load(Thought);
            base.PackStart(NoteView, true, true);
            return;
		}

		if (_headerLayoutType == HeaderContent.LayoutType.File)
		{
			FileView = new FileContentView();
			if (IsRemoteContent)
			{
				FileView.LoadUrl(_content);
			}
			else
			{
				FileView.LoadFile(_content);
			}

			if (Globals.Settings.CollapseFileToolbar)
			{
				FileView.Toolbar.Collapse();
			}

			base.PackStart(FileView, true, true);
			return;
		}

		if (_headerLayoutType == HeaderContent.LayoutType.Html)
		{
			DocumentView = new DocumentContentView();
			// Loaded as local content, because _content here is the temp file path written in
			// Initialize.
			DocumentView.Load(_content, false, DocumentLoadOptions.Default);
			base.PackStart(DocumentView, true, true);
			return;
		}

		if (_headerLayoutType == HeaderContent.LayoutType.Fallback ||
		    _headerLayoutType == HeaderContent.LayoutType.Empty)
		{
			// Fallback and Empty layouts always show the background, and lock its button so it
			// cannot be hidden.
			IsBackgroundVisible = true;

			_backgroundButton.Sensitive = false;

			if (Globals.Settings.RenderFallbackPreviews && _headerLayoutType != HeaderContent.LayoutType.Empty)
			{
				string previewPath = null;

				// The preview is rendered off the UI thread, limited to 1024 and 500. The
				// continuation logs any fault, and only if a preview file exists does it build a
				// media view on the application thread. The temp preview file is deleted once it
				// has been loaded.
				Task.Run(() => {
					previewPath = Globals.Previews.RenderToFileAsync(Thought.ContentPath, 1024, 500L).Result;
				})

				.ContinueWith(task => {
					if (task.IsFaulted) {
						Log.Error(LogMessage.Format(task.Exception.ToString()), 372);
					}

					if (previewPath != null && File.Exists(previewPath)) {
						Application.ExecuteOnApplicationThread(() => {
							MediaView = new MediaContentView();
							MediaView.LoadFile(previewPath);
							PackStart(MediaView, true, true);
							File.Delete(previewPath);
						}, true);
					}
				}, TaskScheduler.FromCurrentSynchronizationContext());
			}
		}
		else
		{
			throw new Exception(Dec("", "") + _headerLayoutType);
		}
	}

	private void BuildBackgroundView()
	{
		// Only thought headers get a background; IsBackgroundVisible relies on this field being
		// null otherwise.
		if (Thought != null)
		{
			_nodeHeaderBackgroundView = new NodeHeaderBackgroundView(_brainView);
			_nodeHeaderBackgroundView.Load(Thought);
			_nodeHeaderBackgroundView.HeightRequest = 100;

			base.PackStart(_nodeHeaderBackgroundView);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (_onDisposeCommand != null)
		{
			// Cleared before invoking, so a Dispose triggered from inside the callback does not
			// run it a second time.
			var action = _onDisposeCommand;

			_onDisposeCommand = null;

			action();
		}

		// The pending callback runs first, before base disposal and the child views are disposed.
		base.Dispose(disposing);

		WebView?.Dispose();
		DocumentView?.Dispose();
		MediaView?.Dispose();
		NoteView?.Dispose();
		FileView?.Dispose();
		DeferredView?.Dispose();
		_nodeHeaderBackgroundView?.Dispose();
	}

	/// <summary>
	/// Used by the fallback preview continuation to record render failures under code 372.
	/// </summary>
	private static readonly ILogger Log = LogManager.GetLogger(
		Dec(
			"¹\u009C\u009EAxpqq\u0008iQH)=?'p$\u0018\u0007\u001BâàâóóÐûÀÜ¶®«¢¹\u0091",
			"QéÌå&¾F&*"));
}
