/*
 * Shows one attachment, or a bare URL, as a vertical panel with a header row of buttons and a
 * title, an optional details panel and one viewer widget below them. Build lays out the header and
 * details, works out the source path or URL (for video it writes a temporary HTML page instead),
 * then calls ShowViewer, which picks the viewer from the viewer type. A pending viewer is swapped
 * for the real one when it completes. Close, next and previous store their callback in a deferred
 * action and dispose the panel, and Dispose runs that action.
 */
using Common.Viewers;
using Ixlerio;
using Ixlerio.Maps;
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.Attachments.Commands;
using WelreLio.Commands;
using WelreLio.Controls;
using WelreLio.Core;
using WelreLio.Core.Configuration;
using WelreLio.Core.Viewers;
using Xwt;

namespace WelreLio.Attachments
{
  public class AttachmentPanel : VBox
  {
    /// <summary>
    /// Exactly one of Attachment and Url is set: the attachment constructor leaves Url null, and
    /// the URL constructor leaves Attachment null.
    /// </summary>
    public readonly Attachment Attachment;
    public readonly string Url;
    private readonly string _caption;
    private AttachmentViewers.ViewerType _viewerType;
    private readonly AttachmentsView _host;
    private AttachmentDetailsPanel _detailsPanel;
    private ToolButton _detailsButton;
    private ToolButton _openButton;
    /// <summary>
    /// The URL constructor sets these to -1, so URL panels never get a position suffix in the
    /// title.
    /// </summary>
    private readonly int _index;
    private readonly int _count;
    private readonly Action _onClose;
    private readonly Action _onNext;
    private readonly Action _onPrevious;
    private readonly Action _onExpand;
    /// <summary>
    /// Set by the close, next and previous buttons just before Dispose, and run once at the start
    /// of Dispose.
    /// </summary>
    private Action _actionOnDispose;
    /// <summary>
    /// Starts as the URL, location or full path. Build can replace it with a temporary video page,
    /// and a completed pending viewer replaces it with the attachment's full path.
    /// </summary>
    private string _source;
    private Label _titleLabel;

    public BrowserView BrowserViewer { get; private set; }

    public HtmlView HtmlViewer { get; private set; }

    public TextView TextViewer { get; private set; }

    public DocumentView DocumentViewer { get; private set; }

    public PendingView PendingViewer { get; private set; }

    public MapView MapViewer { get; private set; }

    public Guid? AttachmentId
    {
      get
      {
        return this.Attachment?.Id;
      }
    }

    public AttachmentPanel(
      AttachmentsView host,
      string caption,
      Attachment attachment,
      int index,
      int count,
      AttachmentViewers.ViewerType viewerType,
      Action onClose,
      Action onNext,
      Action onPrevious,
      Action onExpand)
    {
      this._host = host;
      this._caption = caption;
      this.Attachment = attachment;
      this.Url = (string) null;
      this._viewerType = viewerType;
      this._onClose = onClose;
      this._onNext = onNext;
      this._onPrevious = onPrevious;
      this._onExpand = onExpand;
      this._index = index;
      this._count = count;
      this.Build();
    }

    /// <summary>
    /// Works out a seed from the sum of the key's first four characters, truncated to a char, and
    /// XORs each character with (seed + index * 7) % 255. With key "abcd" the seed is 394, so index
    /// 0 uses 139 and index 1 uses 146. XOR is its own inverse, so applying the same key twice
    /// gives back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }

    public AttachmentPanel(
      AttachmentsView host,
      string caption,
      string url,
      AttachmentViewers.ViewerType viewerType,
      Action onClose,
      Action onNext,
      Action onPrevious,
      Action onExpand)
    {
      this._host = host;
      this._caption = caption;
      this.Attachment = (Attachment) null;
      this.Url = url;
      this._viewerType = viewerType;
      this._onClose = onClose;
      this._onNext = onNext;
      this._onPrevious = onPrevious;
      this._onExpand = onExpand;
      this._index = -1;
      this._count = -1;
      this.Build();
    }

    /// <summary>
    /// Every panel built from a URL counts as external; an attachment panel is external only when
    /// its kind is Url.
    /// </summary>
    private bool IsExternal
    {
      get
      {
        if (this.Url == null)
          return this.Attachment.Kind == AttachmentTypes.Kind.Url;
        return true;
      }
    }

    public HBox Header { get; private set; }

    /// <summary>
    /// The packing order sets the layout: the header goes first, the details panel (attachments
    /// only) sits under it, and ShowViewer packs the viewer last so it fills the remaining space.
    /// </summary>
    private void Build()
    {
      // In embedded mode the navigation, open, details and close buttons are hidden, and the title
      // has no position suffix.
      bool flag = this._host.IsEmbedded;
      this.Spacing = 0.0;
      this.Header = new HBox()
      {
        Spacing = 0.0,
        MarginLeft = 2.0,
        MarginRight = 2.0
      };
      this.PackStart(this.Header);
      this.CreateDetailsPanel();
      string tituloCompleto;
      if (this.Attachment != null)
      {
        tituloCompleto = this.Attachment.Name;
        if (this.Attachment.Kind == AttachmentTypes.Kind.Internal)
          tituloCompleto = Localization.GetText(AttachmentPanel.Decode("uZ5>5<\u0007G9\u001A\u001FâéÚôïÇÛÓÎ", "u\u008AÂu\u00A0Å¤ÂY"), 0, false);
      }
      else
        tituloCompleto = this.Url;
      string str = "";
      // A suffix appears only for more than one item, with a 1-based index. Index 2 of count 5
      // shows 3 and 5 between the decoded separators, and count 1 or -1 gives an empty suffix.
      if (this._count > 0)
        str = this._count > 1 ? AttachmentPanel.Decode("\u000B\u001A", "¯A°\u0089jd\u0083") + $"{this._index + 1}" + AttachmentPanel.Decode(":", "a1õ\u008C£r\u008EÆí") + $"{this._count}" + AttachmentPanel.Decode("z", "Ó,\u009E´¡$F\u0091a0ö") : "";
      if (!flag)
        this._titleLabel = new ClickableLabel(this._caption + AttachmentPanel.Decode("\r\n\u001B", "") + tituloCompleto + str);
      else
        this._titleLabel = new ClickableLabel(this._caption + AttachmentPanel.Decode("ñæÿ", "$\u001A%n\u0015") + tituloCompleto);
      this._titleLabel.Ellipsize = EllipsizeMode.Middle;
      this._titleLabel.ButtonPressed += new EventHandler<ButtonEventArgs>(this.OnTitleButtonPressed);
      this._titleLabel.WidthRequest = 200.0;
      ToolButton closeButton = this.CreateButton(AttachmentPanel.Decode("8îæãò", "º²¢kJ"), null);
      // The callback is not run here. It is stored so that Dispose invokes it after the panel
      // starts tearing down.
      closeButton.Clicked += (sender, e) =>
      {
        this._actionOnDispose = this._onClose;
        this.Dispose();
      };
      ToolButton expandButton = this.CreateButton(AttachmentPanel.Decode("", ""), AttachmentPanel.Decode("\u001F\u000C\u0007\u001C\u0019\u0011â£ÕïÖÈÓßÓ\u00A0¢§ô®\u0098\u008A\u0098¼qxryIEJXI", ""));
      // Unlike the other buttons, expand calls its callback directly without disposing the panel,
      // and without a null check.
      expandButton.Clicked += (sender, e) => this._onExpand();
      ToolButton nextButton = this.CreateButton(AttachmentPanel.Decode("", "K²\u000EËI\u000C1q"), (string) null);
      nextButton.MarginRight = 5.0;
      // Without a callback the button is shown disabled and gets no click handler.
      nextButton.Sensitive = this._onNext != null;
      if (this._onNext != null)
        nextButton.Clicked += (sender, e) =>
        {
          this._actionOnDispose = this._onNext;
          this.Dispose();
        };
      ToolButton previousButton = this.CreateButton(AttachmentPanel.Decode("KPLF^Q0?", "\u0008lt2"), (string) null);
      previousButton.Sensitive = this._onPrevious != null;
      if (this._onPrevious != null)
        previousButton.Clicked += (sender, e) =>
        {
          this._actionOnDispose = this._onPrevious;
          this.Dispose();
        };
      // Navigation buttons are shown only for real attachments outside embedded mode.
      nextButton.Visible = previousButton.Visible = this.Attachment != null && !flag;
      this._detailsButton = this.CreateButton(AttachmentPanel.Decode("\u0017ì½¾¨ò¯\u0080\u0099", "<T\u0082Ö"), (string) null);
      this._detailsButton.IsToggle = true;
      this._detailsButton.IsActive = true;
      this._detailsButton.Visible = this.Attachment != null;
      // This overrides the IsActive value just set, using the saved setting. For URL panels the
      // setter returns early, and the button is hidden anyway.
      this.DetailsVisible = Globals.Settings.ShowAttachmentDetails;
      this._detailsButton.Clicked += (sender, e) => App.GetCommand<ToggleAttachmentDetailsCommand>().Execute(new CommandArgs(CommandOrigin.Button));
      this._openButton = this.CreateButton(AttachmentPanel.Decode("x#3':2\u0010", "\u009B.2=Ï~²_Ñ2 "), AttachmentPanel.Decode("ã³¨±°²ª°¼¶®¨¤ÿª¬¤¨¬²®©«¦¹¾¶©ñÆ¶¾¡¿¤¨¯ÿ¢®ÍÖÉÒÓ²¼ãõöÑÅÉÜÉÀ±Ó¢²¯²À½³ÎÁÎÜÉÀ\u00A0§²¡\u00AD°Ò¬ª¸ÚÚ¯»Ì½±³¿¹ÇÐÍÁÌÔöýý££«Û´¯È³Ñ¨´ÌÆ±Í®º¾´™", " Â Yo"));
      this._openButton.MarginRight = 5.0;
      this._openButton.Visible = this.Attachment != null;
      this._openButton.Clicked += (sender, e) => App.GetCommand<OpenAttachmentCommand>().Execute(new CommandArgs(CommandOrigin.Button));
      // && binds tighter than ||, so this reads as an internal attachment, or embedded mode for
      // any panel.
      if (this.Attachment != null && this.Attachment.Kind == AttachmentTypes.Kind.Internal || flag)
      {
        this._openButton.Visible = false;
        this._detailsButton.Visible = false;
        this.DetailsVisible = false;
        closeButton.Visible = false;
      }
      this.Header.PackStart(closeButton);
      this.Header.PackStart(expandButton);
      this.Header.PackStart(this._titleLabel);
      if (nextButton != null)
      {
        this.Header.PackEnd(nextButton);
        this.Header.PackEnd(previousButton);
      }
      this.Header.PackEnd(this._openButton);
      this.Header.PackEnd(this._detailsButton);
      // URL panels load the URL. Attachments load their Location when external, otherwise their
      // FullPath.
      this._source = this.Url != null ? this.Url : (this.IsExternal ? this.Attachment.Location : this.Attachment.FullPath);
      if (this._viewerType == AttachmentViewers.ViewerType.Video)
      {
        // If no video id can be taken from the location, _source stays as computed above and the
        // video viewer loads it directly.
        string sourceBaseRunCode = AttachmentViewers.GetVideoId(this.Attachment.Location);
        if (sourceBaseRunCode != null)
        {
          string temporaryDatabaseFullName = this.BuildVideoPage(sourceBaseRunCode, HtmlResources.VideoPageHead);
          // The generated page is written to disk so the HTML viewer loads it as a local file.
          this._source = this.WriteTemporaryPage(temporaryDatabaseFullName);
        }
      }
      this.ShowViewer();
    }

    public void ReloadBrowser()
    {
      this.BrowserViewer?.Reload();
    }

    /// <summary>
    /// Marking the event handled first stops the label's press from reaching parent widgets. An
    /// open click selects the attachment in the host and either edits it externally or opens it; a
    /// double press on a URL panel or other click toggles window maximization.
    /// </summary>
    private void OnTitleButtonPressed(object sender, ButtonEventArgs e)
    {
      e.Handled = true;
      if (MouseGestures.IsOpenClick(e))
      {
        if (this.Attachment == null)
          return;
        this._host.SelectedAttachment = this.Attachment;
        if (this._host.UseExternalEditor)
          App.EditSelectedAttachment((Action) null);
        else
          App.OpenSelectedAttachment((Action) null, true);
      }
      else if (e.MultiplePress == 2 && AppWindow.Current != null)
        AppWindow.Current.ToggleMaximized();
    }

    /// <summary>
    /// The icon resource name is a decoded prefix, the icon name and a decoded suffix. With no
    /// tooltip, one is built from a decoded prefix plus the icon name. The button cannot take
    /// focus, so clicking it leaves keyboard focus where it was.
    /// </summary>
    private ToolButton CreateButton(
      string iconName,
      string toolTip = null)
    {
      if (toolTip == null)
        toolTip = AttachmentPanel.Decode("vS.'06;H,\0\u000FãêøúûËØ\u009D", "") + iconName;
      return new ToolButton(AttachmentPanel.Decode(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¯\u0080\u0095\u009Cfy?YkRLWS/,>#\u000E\u0017\t\u0005\u0013äÿ¡", "") + iconName + AttachmentPanel.Decode("\u009BÌ\u00AD\u00AD", "×\u0094½\u008B\"KZ+TOÀ"), toolTip)
      {
        CanGetFocus = false
      };
    }

    /// <summary>
    /// Follows the same selection then edit-or-open path as an open click on the title.
    /// </summary>
    public void OpenAttachment()
    {
      if (this._openButton == null)
        return;
      this._host.SelectedAttachment = this.Attachment;
      if (this._host.UseExternalEditor)
        App.EditSelectedAttachment((Action) null);
      else
        App.OpenSelectedAttachment((Action) null, true);
    }

    /// <summary>
    /// The new state is written to settings, and Build reads that setting, so panels created later
    /// start with the same visibility.
    /// </summary>
    public void ToggleDetails()
    {
      this.DetailsVisible = !this.DetailsVisible;
      Globals.Settings.ShowAttachmentDetails = this.DetailsVisible;
    }

    /// <summary>
    /// The details panel exists only for attachments (see CreateDetailsPanel), so without one the
    /// getter reports false and the setter does nothing.
    /// </summary>
    private bool DetailsVisible
    {
      get
      {
        if (this.Attachment == null)
          return false;
        return this._detailsPanel.Visible;
      }
      set
      {
        if (this.Attachment == null)
          return;
        this._detailsPanel.Visible = value;
        this._detailsButton.IsActive = value;
      }
    }

    /// <summary>
    /// Concatenates decoded HTML fragments around the supplied head, the shared player options and
    /// the video id.
    /// </summary>
    private string BuildVideoPage(
      string videoId,
      string pageHead)
    {
      return AttachmentPanel.Decode("r=(\u000E\u0006OD\u001Dééí»ÍÇÓØÐ±©«®\u008C\u008D\u0081\u0083À\"~vnTZA\u0016[%'!<[@N\u0006\u0008úæô¥¸ÄÌ×Ð¥»¿¢°\u0081ÖÓ", "Î\u0088\u009EX") + pageHead + AttachmentPanel.Decode("Úw{|?<", "L÷JlÙ4xU\u0007") + AttachmentViewers.PlayerOptions + AttachmentPanel.Decode("PP»§ìôÿÈÍÃ×Ê¨©ù¨\u008B\u0093\u0095ÍÞ4=dc\u0002\u001B\0GF~l1;\u0002\u0003\u0008\u0004\u0012ñåö´ÒÂÞÐÝ·ðñ¶°Ë\u009F\u0091\u008Bfke#?DLWP%;?\"0\u0001A\u0003\u0015òáûÿòÊ\u0091\u0092Ú¥©º°®Ã\u0089\u0094\u0096tb|.<NKC_V(wtk\u0012\u0011KP@", "ùÖê¶ì\u008C") + videoId + AttachmentPanel.Decode("¸¤ðöÄÞ\u0090\u0089\u0093«¾¼´á", "EE§R?\u001C");
    }

    /// <summary>
    /// FileMode.Create overwrites any earlier file at the same temporary path. The full path is
    /// returned so it can become the viewer source.
    /// </summary>
    private string WriteTemporaryPage(string content)
    {
      string str = AttachmentPanel.Decode("", "/fÖX¾Ù¸");
      string fullPath = Globals.TempFiles.GetPath(str);
      using (FileStream stream = File.Open(fullPath, FileMode.Create))
      {
        using (StreamWriter streamWriter = new StreamWriter((Stream) stream))
        {
          streamWriter.WriteLine(content);
        }
      }
      return fullPath;
    }

    /// <summary>
    /// Forwarding here means the title width is also recomputed when the container reallocates, not
    /// only on bounds changes.
    /// </summary>
    protected override void OnReallocate()
    {
      base.OnReallocate();
      this.OnBoundsChanged();
    }

    protected override void OnBoundsChanged()
    {
      base.OnBoundsChanged();
      if (!WidgetHelper.IsRealized(this))
        return;
      // Reserves 190 pixels on Mac and 150 elsewhere for the buttons, clamped at zero. An 800-wide
      // panel gives a 650-wide title off Mac, and a 120-wide one gives 0.
      this._titleLabel.WidthRequest = Math.Max(0.0, this.ScreenBounds.Width - (WelreLio.Core.Platform.IsMac ? 190.0 : 150.0));
    }

    private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(AttachmentPanel.Decode(":ºÁM\t\u001F\t", "RºÁM\t\u001F\t"));

    /// <summary>
    /// Asks the host for the now-known viewer type, switches the source to the downloaded full
    /// path, then removes and disposes the pending view before showing the real viewer.
    /// </summary>
    private void OnPendingViewerCompleted(object sender, EventArgs e)
    {
      this._viewerType = this._host.GetViewerType(this.Attachment, this._host.IsEmbedded);
      this._source = this.Attachment.FullPath;
      this.Remove(this.PendingViewer);
      this.PendingViewer.Dispose();
      this.ShowViewer();
    }

    /// <summary>
    /// Each branch creates one viewer and packs it to expand and fill. For browser, text and
    /// document viewers, IsExternal decides between loading a URL and loading a file.
    /// </summary>
    private void ShowViewer()
    {
      if (this.Attachment == null)
        this._detailsButton.Sensitive = false;
      if (this._viewerType == AttachmentViewers.ViewerType.Pending)
      {
        this.PendingViewer = new PendingView();
        this.PendingViewer.Start(this._source);
        this.PendingViewer.Completed += new EventHandler(this.OnPendingViewerCompleted);
        this.PackStart(this.PendingViewer, true, true);
      }
      else if (this._viewerType == AttachmentViewers.ViewerType.Browser)
      {
        this.BrowserViewer = new BrowserView();
        if (this.IsExternal)
          this.BrowserViewer.LoadUrl(this._source);
        else
          this.BrowserViewer.LoadFile(this._source);
        this.PackStart(this.BrowserViewer, true, true);
      }
      else if (this._viewerType == AttachmentViewers.ViewerType.Html)
      {
        this.HtmlViewer = new HtmlView();
        this.HtmlViewer.Load(this._source, this.IsExternal, ZoomMode.FitWidth);
        this.PackStart(this.HtmlViewer, true, true);
      }
      else if (this._viewerType == AttachmentViewers.ViewerType.Text)
      {
        this.TextViewer = new TextView();
        if (this.IsExternal)
          this.TextViewer.LoadUrl(this._source);
        else
          this.TextViewer.LoadFile(this._source);
        this.PackStart(this.TextViewer, true, true);
      }
      else if (this._viewerType == AttachmentViewers.ViewerType.Map || this._viewerType == AttachmentViewers.ViewerType.MapArchive)
      {
        // The format is Compressed when the source ends with the decoded extension
        // (case-insensitive), otherwise Standard.
        MapFormat navigationMapType = this._source.EndsWith(AttachmentPanel.Decode("Á\u009B\u0099", "þ\u00144¨ß@"), StringComparison.OrdinalIgnoreCase) ? MapFormat.Compressed : MapFormat.Standard;
        // Any layout setting other than Default is turned into Compact.
        MapLayout navigationMapType2 = Globals.Settings.MapLayout == MapLayout.Default ? MapLayout.Default : MapLayout.Compact;
        // The map is editable only when the brain is not read-only. The last flag is on only
        // outside embedded mode.
        this.MapViewer = new MapView(this._host.Brain, null, navigationMapType, navigationMapType2, !((WelreLio.Data.Brain) this._host.Brain).IsReadOnly(), false, !this._host.IsEmbedded);
        this.MapViewer.LoadAttachment(this.Attachment);
        this.PackStart(this.MapViewer, true, true);
      }
      else if (this._viewerType == AttachmentViewers.ViewerType.Document)
      {
        this.DocumentViewer = new DocumentView();
        if (this.IsExternal)
          this.DocumentViewer.LoadUrl(this._source);
        else
          this.DocumentViewer.LoadFile(this._source);
        if (Globals.Settings.ShowDocumentSidebar)
          this.DocumentViewer.Sidebar.Show();
        this.PackStart(this.DocumentViewer, true, true);
      }
      else if (this._viewerType == AttachmentViewers.ViewerType.Video)
      {
        this.HtmlViewer = new HtmlView();
        // The video source here is a local file (the generated page or the original path), so it
        // is loaded as non-external.
        this.HtmlViewer.Load(this._source, false, ZoomMode.FitWidth);
        this.PackStart(this.HtmlViewer, true, true);
      }
      else
      {
        // Only Other and NoPreview reach the fallback; any other unhandled type throws with the
        // type name.
        if (this._viewerType != AttachmentViewers.ViewerType.Other && this._viewerType != AttachmentViewers.ViewerType.NoPreview)
          throw new Exception(AttachmentPanel.Decode("", "ç ¬¶dÎ\u001B²:") + $"{this._viewerType}");
        // With no viewer, the details become the visible content, and the toggle is disabled so
        // they cannot be hidden.
        this.DetailsVisible = true;
        this._detailsButton.Sensitive = false;
        if (Globals.Settings.PreviewUnknownFiles && this._viewerType != AttachmentViewers.ViewerType.NoPreview)
        {
          string fileTemporaryDatabaseFile = (string) null;
          // The preview is built on a thread-pool thread. The continuation logs a failure, gives
          // up if no file was produced, and otherwise creates the text viewer on the application
          // thread and deletes the temporary preview file once it is loaded.
          Task.Run(() =>
          {
            // Blocking on Result is off the UI thread here, and any failure surfaces through
            // IsFaulted in the continuation.
            fileTemporaryDatabaseFile = Globals.Previews.CreateTextPreviewAsync(this.Attachment.FullPath, 1024, 500L).Result;
          }).ContinueWith(it =>
          {
            if (it.IsFaulted)
              Log.Error(WelreLio.Sys.Logging.LogText.Format(it.Exception.ToString()), 372);
            if (fileTemporaryDatabaseFile == null || !File.Exists(fileTemporaryDatabaseFile))
              return;
            Application.ExecuteOnApplicationThread(() =>
            {
              this.TextViewer = new TextView();
              this.TextViewer.LoadFile(fileTemporaryDatabaseFile);
              this.PackStart(this.TextViewer, true, true);
              File.Delete(fileTemporaryDatabaseFile);
            }, true);
          }, TaskScheduler.FromCurrentSynchronizationContext());
        }
      }
    }

    private void CreateDetailsPanel()
    {
      if (this.Attachment == null)
        return;
      this._detailsPanel = new AttachmentDetailsPanel(this._host);
      this._detailsPanel.SetAttachment(this.Attachment);
      this._detailsPanel.HeightRequest = 100.0;
      this.PackStart(this._detailsPanel);
    }

    /// <summary>
    /// The deferred action is cleared before it runs, so a re-entrant Dispose cannot run it twice.
    /// It runs before the base and child viewers are disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (this._actionOnDispose != null)
      {
        Action action = this._actionOnDispose;
        this._actionOnDispose = (Action) null;
        action();
      }
      base.Dispose(disposing);
      this.BrowserViewer?.Dispose();
      this.HtmlViewer?.Dispose();
      this.TextViewer?.Dispose();
      this.MapViewer?.Dispose();
      this.DocumentViewer?.Dispose();
      this.PendingViewer?.Dispose();
      this._detailsPanel?.Dispose();
    }
  }
}
