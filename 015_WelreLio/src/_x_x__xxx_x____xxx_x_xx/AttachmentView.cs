/*
 * Shows one attachment, or a file given by path, as a vertical panel: a header row with buttons
 * and a caption, a details panel for attachments only, and one content viewer picked by the viewer
 * kind. Both constructors store their inputs and call Build, which fills the header and details
 * panel, works out the content path and then calls CreateViewer. The close, previous and next
 * buttons store their callback in _pendingAction and dispose the view, and Dispose runs that
 * callback before anything is torn down. If the web viewer reports an invalid URL, the viewer kind
 * is chosen again and the viewer is rebuilt.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.___xx_xxx_________xx_x__;
using Xwt;
using ViewerKind = WelreLio.___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__;
using AttachmentType = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx;

namespace WelreLio._x_x__xxx_x____xxx_x_xx;

public class AttachmentView : VBox
{
    public readonly _xx_x___xx____x_x_x_x Attachment;

    public readonly string? FilePath;

    private _xxx_x______x_x__xx___? _detailsPanel;

    private readonly string _caption;

    private __xxx_____x____x_x_x__? _detailsButton;

    private __xxx_____x____x_x_x__? _actionsButton;

    /// <summary>
    /// Zero-based position of the attachment in its set; the path constructor sets it and _count to
    /// -1, which hides the position text.
    /// </summary>
    private readonly int _index;

    private readonly int _count;

    private readonly Action _closeAction;

    private readonly Action? _previousAction;

    private readonly Action? _nextAction;

    private readonly Action _openAction;

    /// <summary>
    /// Callback that Dispose runs once before disposing; the close, previous and next buttons set
    /// it just before calling Dispose.
    /// </summary>
    private Action? _pendingAction;

    /// <summary>
    /// Path or address the viewer loads. Build sets it and OnWebViewerInvalidUrl may replace it
    /// before CreateViewer runs again.
    /// </summary>
    private string? _contentPath;

    /// <summary>
    /// Not readonly because OnWebViewerInvalidUrl picks a new kind after the view is built.
    /// </summary>
    private ___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__ _viewerKind;

    private Xwt.Label? _captionLabel;

    private readonly __x___x__x_x_x_x__x_xx_ _owner;

    public _xxxxxxxxx___xx_x_x_x_x? ImageViewer { get; private set; }

    public _xxx_xxxx__x_x___x_xxx? MediaViewer { get; private set; }

    public ________xx__xx_xx_xxx_x? DocumentViewer { get; private set; }

    public ____x_x_x_xxxx_____x__x_? EmailViewer { get; private set; }

    public ___x_xx_xx_x_xx_xx_xx_x? WebViewer { get; private set; }

    public __x__xxxxxxx__x_xxx_____? ImagePreview { get; private set; }

    public Guid? AttachmentId
        => Attachment?._x___xxxxxxxxxx_xx_xx__;

    public Xwt.HBox? Header
    {
        get;
        private set;
    }

    /// <summary>
    /// Reads the first four characters of key, so key needs at least four, and sums them into a
    /// seed. Each character is XORed with (seed + i * 7) % 255, because % binds tighter than ^. For
    /// example, with a seed of 100, index 0 is XORed with 100 and index 1 with 107. Running the
    /// result through again with the same key gives back the input.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    public AttachmentView(__x___x__x_x_x_x__x_xx_ owner, string caption, _xx_x___xx____x_x_x_x attachment, int index, int count, ___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__ viewerKind, Action closeAction, Action previousAction, Action nextAction, Action openAction)
    {
        _owner = owner;
        _caption = caption;
        Attachment = attachment;
        FilePath = null;
        _viewerKind = viewerKind;
        _closeAction = closeAction;
        _previousAction = previousAction;
        _nextAction = nextAction;
        _openAction = openAction;
        _index = index;
        _count = count;
        Build();
    }

    /// <summary>
    /// For a file given by path there is no attachment and no set position, so the details panel,
    /// details and actions buttons, and previous and next buttons are not shown.
    /// </summary>
    public AttachmentView(__x___x__x_x_x_x__x_xx_ owner, string caption, string filePath, ___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__ viewerKind, Action closeAction, Action previousAction, Action nextAction, Action openAction)
    {
        _owner = owner;
        _caption = caption;
        Attachment = null;
        FilePath = filePath;
        _viewerKind = viewerKind;
        _closeAction = closeAction;
        _previousAction = previousAction;
        _nextAction = nextAction;
        _openAction = openAction;
        _index = -1;
        _count = -1;
        Build();
    }

    /// <summary>
    /// A file path always counts as local. Otherwise the attachment type decides, and this reads
    /// Attachment, so it needs one when FilePath is null.
    /// </summary>
    private bool IsLocal
        => FilePath != null || Attachment.___x_xxx_xx_xxx_xx____xx == AttachmentType.TextFile;

    /// <summary>
    /// The order of PackStart calls sets the vertical layout: header first, then the details panel,
    /// then the viewer that CreateViewer adds last.
    /// </summary>
    private void Build()
    {
        var isCompact = _owner.__xxx_x_x_x_xx__x_____xx;

        Spacing = 0;

        Header = new()
        {
            Spacing = 0,
            MarginLeft = 2,
            MarginRight = 2,
        };

        PackStart(Header);

        CreateDetailsPanel();

        string summary;
        if (Attachment is not null)
        {
            summary = Attachment._xx___x_x_xx_xx_xx__x_;

            if (Attachment.___x_xxx_xx_xxx_xx____xx == AttachmentType.Tag)
            {
                summary = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("fWJ3&)0r*\u0007\u0010\u001F\u001AÏãÚôÖÌÃ", "êò\u00A0¬À\u0097"), 0, false);
            }
        }
        else
        {
            summary = FilePath;
        }

        var position = string.Empty;
        // The position appears only when the set has more than one item, shown one-based: index 2
        // of count 5 displays 3 and 5 between the decoded separators.
        if (_count > 0)
        {
            position = _count > 1
                ? $"{DecodeString("L[", "")}{_index + 1}{DecodeString("\u0013", "+»\u0017>\u0097")}{_count}{DecodeString("é", "")}"
                : string.Empty;
        }

        if (!isCompact)
        {
            _captionLabel = new ___x__xx___xx__x_xx__x__(_caption + DecodeString("\u009Cýê", "") + summary + position);
        }
        else
        {
            _captionLabel = new ___x__xx___xx__x_xx__x__(_caption + DecodeString("", "\u0016å<uß\t\u001AlÎ´¸ìe22\u008E") + summary);
        }

        _captionLabel.Ellipsize = EllipsizeMode.Middle;

        _captionLabel.ButtonPressed += OnCaptionButtonPressed;

        _captionLabel.WidthRequest = 200;

        var closeButton = CreateButton(DecodeString("4\u0012êÿö", "£J\u008EúGzÙ\u0096Òkùê\u009F"));
        // Disposing the view runs the stored close callback from Dispose, after the callback is
        // cleared so it cannot run twice.
        closeButton._x__xxx__x_x_xxx_x__xx_ += (_, __) =>
        {
            _pendingAction = _closeAction;
            Dispose();
        };
        var openButton = CreateButton(DecodeString("Ëû÷÷", ""), DecodeString("", "Z§HÏuóá"));
        openButton._x__xxx__x_x_xxx_x__xx_ += (_, __) => _openAction();
        var previousButton = CreateButton(DecodeString("Kikn", "\u007F;\r=r<æ¥"));
        previousButton.MarginRight = 5;
        // Without a callback the button is disabled and no click handler is attached.
        previousButton.Sensitive = _previousAction is not null;
        if (_previousAction is not null)
        {
            previousButton._x__xxx__x_x_xxx_x__xx_ += (_, __) =>
            {
                _pendingAction = _previousAction;
                Dispose();
            };
        }

        var nextButton = CreateButton(DecodeString("ÞçùÕÃÞÍÌ", ""));
        nextButton.Sensitive = _nextAction is not null;
        if (_nextAction is not null)
        {
            nextButton._x__xxx__x_x_xxx_x__xx_ += (_, __) =>
            {
                _pendingAction = _nextAction;
                Dispose();
            };
        }

        // Previous and next show only for attachments outside compact mode.
        previousButton.Visible = nextButton.Visible = Attachment != null && !isCompact;

        _detailsButton = CreateButton(DecodeString("mUC_,  ", "á|'£"));
        _detailsButton._x___xxx_xxx____x__x_xxx = true;
        _detailsButton.________x___xx___x_x___ = true;
        _detailsButton.Visible = Attachment != null;
        // The details panel starts in the state kept in the shared setting that ToggleDetails
        // writes.
        DetailsVisible = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__x_xxx__xx_____xxx_x;
        _detailsButton._x__xxx__x_x_xxx_x__xx_ += (_, __) =>
        {
            _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx._x__x_x_____xx___xx__xx>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
        };

        _actionsButton = CreateButton(DecodeString("ª\u0091\u008Dhgae", ""), DecodeString("ÕñþÊÂÓ\u0095\u0096¡¿¢¹\u008D\u0098£\u0088myuejLI@\u0014\0+;?2\n\u0018", "\u0002SéRßR³¡dßh"));
        _actionsButton.MarginRight = 5;
        _actionsButton.Visible = Attachment != null;
        _actionsButton._x__xxx__x_x_xxx_x__xx_ += (_, __) =>
        {
            _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx._____xx_x_x_x_xxx_x__xx>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
        };

        // Tag attachments and compact mode hide the actions, details and close buttons and the
        // details panel, even if the setting says otherwise.
        if (Attachment?.___x_xxx_xx_xxx_xx____xx == AttachmentType.Tag || isCompact)
        {
            _actionsButton.Visible = false;
            _detailsButton.Visible = false;
            DetailsVisible = false;
            closeButton.Visible = false;
        }

        Header.PackStart(closeButton);
        Header.PackStart(openButton);
        Header.PackStart(_captionLabel);

        if (previousButton is not null)
        {
            Header.PackEnd(previousButton);
            Header.PackEnd(nextButton);
        }

        Header.PackEnd(_actionsButton);
        Header.PackEnd(_detailsButton);

        // A path is used as given. A local attachment uses one of its fields and a non-local one
        // uses another, which is also the fallback in OnWebViewerInvalidUrl.
        _contentPath = FilePath != null
            ? FilePath
            : IsLocal
                ? Attachment._xxxxx______xxx_
                : Attachment._xx__xx_x____xx_xx__xxxx;

        // For inline content the helper's result, if any, is wrapped in a page and written to a
        // temporary file, and the viewer loads that file instead.
        if (_viewerKind == ViewerKind.Inline)
        {
            var embedded = ___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x._xxx___x_xxx__xx_x______(Attachment._xxxxx______xxx_);
            if (embedded != null)
            {
                var page = BuildEmbedPage(embedded, __xxx___x__xx__xx__x_.___x___xxxxxx_x_x_xxxxxx);
                _contentPath = WriteTempFile(page);
            }
        }

        CreateViewer();
    }

    public void UpdateImageViewer()
        => ImageViewer?._xxxxxxx__x___x_x______x();

    /// <summary>
    /// The event is marked handled first so the label does not pass the press on. One press test
    /// sets the owner's current attachment and calls one of two actions depending on an owner flag;
    /// a double press calls a method on a static instance if one exists.
    /// </summary>
    private void OnCaptionButtonPressed(object? sender, ButtonEventArgs e)
    {
        e.Handled = true;
        if (___x___xxx__x__xx_xxx_xx.___xx_xxxxxx_xxxxx__xx(e))
        {
            if (Attachment != null)
            {
                _owner.__xx___x_____xx__xx_xxxx = Attachment;

                if (_owner.___xx____xxx___xx_x__)
                    _xx__xx_x__x___xx__xxx.__xx___x_xx_xx_x__xxx_xx(null);
                else
                    _xx__xx_x__x___xx__xxx._x_xxxxx___xxxxx_xx_xx(null, true);
            }
        }
        else if (e.MultiplePress == 2)
        {
            if (__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x != null)
            {
                __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.__xx_xxxx___x_x_x_xx_xx();
            }
        }
    }

    /// <summary>
    /// When no tooltip is given, it is built from a fixed prefix and the icon name. CanGetFocus is
    /// false so a click does not take keyboard focus.
    /// </summary>
    private __xxx_____x____x_x_x__ CreateButton(string iconName, string? tooltip = null)
    {
        tooltip ??= $@"{DecodeString("\u001C\t\0\u0019\u001Aìí¾ÖêÑÍÐÒ¬\u00AD¡¢ó", "")}{iconName}";
        return new($@"{DecodeString("", "Ï-:-Ìp\u0099;ä")}{iconName}{DecodeString("?hqA", "")}", tooltip)
        { CanGetFocus = false };
    }

    /// <summary>
    /// Does the same as a caption press, without the press test, and only if the actions button
    /// exists.
    /// </summary>
    public void ActivateAttachment()
    {
        if (_actionsButton != null)
        {
            _owner.__xx___x_____xx__xx_xxxx = Attachment;

            if (_owner.___xx____xxx___xx_x__)
                _xx__xx_x__x___xx__xxx.__xx___x_xx_xx_x__xxx_xx(null);
            else
                _xx__xx_x__x___xx__xxx._x_xxxxx___xxxxx_xx_xx(null, true);
        }
    }

    /// <summary>
    /// The new state is saved to the shared setting so later views open with the same state.
    /// </summary>
    public void ToggleDetails()
    {
        DetailsVisible = !DetailsVisible;
        _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__x_xxx__xx_____xxx_x = DetailsVisible;
    }

    /// <summary>
    /// Reads false and ignores writes when there is no attachment, because CreateDetailsPanel then
    /// creates no panel. Setting it also updates the details button's toggle state.
    /// </summary>
    private bool DetailsVisible
    {
        get => Attachment != null && _detailsPanel.Visible;
        set
        {
            if (Attachment == null) return;
            _detailsPanel.Visible = value;
            _detailsButton.________x___xx___x_x___ = value;
        }
    }

    /// <summary>
    /// Places the title, a shared value and the content between fixed text pieces to build the page
    /// that the inline viewer loads.
    /// </summary>
    private string BuildEmbedPage(string content, string title)
        => $@"{DecodeString("", "ê&\u0001uóvü¬")}{title}{DecodeString("«çëÌ\u008F\u008C", "")}{___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.___x_xx_x___xxx___x_xx}{DecodeString("\u007FMPR\u001BáäåòîÌßßÜ\u0092µ¤®¾ØÉÂÇ\u008E~-&+RQ\u000B\u0017\\$/8=\u0013\u0007\u001A\u0018\u0019©ù÷éÅÆÚ\u008F\u009C\u00AD¥üªº\u0096\u0088\u0095\u008F8*sy|MJFT7'4z.\n\u001F\u001A\u000Eèçá¬½ÇÎÜÍ¥µî¶¹\u008D\u009E\u0094\u008A;'ctnDC_\u0002\u001Fv=,`EW", "X\u0080Ï´_\u0015#HomÚ\u0004Ð,Ç")}{content}{DecodeString("$0DBPB|u\u007F?*\u0008\0M", "")}";

    /// <summary>
    /// The file name is fixed and FileMode.Create truncates any file already there, so each call
    /// replaces the previous page. Disposing the writer flushes and closes the stream before the
    /// path is returned.
    /// </summary>
    private string WriteTempFile(string content)
    {
        var fileName = DecodeString("\"'!\"8\n\u001F$\u0010åðëç²ËÞÜ", "\rÀî\u0084³wì\u009C8º");
        var path = _xxx_x__x__x__xxxx__xx__.TempFiles.__xx________xx___x__x(fileName);

        using (var stream = File.Open(path, FileMode.Create))
        {
            using (var writer = new StreamWriter(stream))
            {
                writer.WriteLine(content);
            }
        }

        return path;
    }

    protected override void OnReallocate() { base.OnReallocate(); OnBoundsChanged(); }

    /// <summary>
    /// When the check on this view passes, the caption width becomes the screen width minus 190 on
    /// Windows or 150 elsewhere, with a floor of 0. For example, 800 wide on Windows gives 610.
    /// </summary>
    protected override void OnBoundsChanged()
    {
        base.OnBoundsChanged();
        if (_____x_____xxx_xx_x_._x_x_xx_xx_xx_xxxx_xxxx(this))
            _captionLabel.WidthRequest = System.Math.Max(0, base.ScreenBounds.Width - (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows ? 190 : 150));
    }

    private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DecodeString("", "\u0015\u000E4þ\u009Dß??\u0096Êþ©CðþÆ$"));

    /// <summary>
    /// Picks the viewer kind again for the attachment, switches to the attachment's other address,
    /// removes and disposes the web viewer, then builds the new viewer.
    /// </summary>
    private void OnWebViewerInvalidUrl(object sender, EventArgs e)
    {
        _viewerKind = _owner._xxx__x_x_x_x__x__xx__x_(Attachment, _owner.__xxx_x_x_x_xx__x_____xx);
        _contentPath = Attachment._xx__xx_x____xx_xx__xxxx;

        Remove(WebViewer);

        WebViewer.Dispose();

        CreateViewer();
    }

    /// <summary>
    /// Each kind creates its own viewer, loads _contentPath (from a local or a remote source,
    /// depending on IsLocal, for most kinds) and packs it to fill the remaining space. Any kind not
    /// listed throws.
    /// </summary>
    private void CreateViewer()
    {
        if (Attachment == null)
        {
            _detailsButton.Sensitive = false;
        }

        if (_viewerKind == ViewerKind.Comments)
        {
            WebViewer = new ___x_xx_xx_x_xx_xx_xx_x();
            WebViewer._xx____xx_xx______x_x(_contentPath);
            WebViewer._xx__xx__x__xx_xxx____x_ += OnWebViewerInvalidUrl;
            PackStart(WebViewer, true, true);
        }
        else if (_viewerKind == ViewerKind.Image)
        {
            ImageViewer = new _xxxxxxxxx___xx_x_x_x_x();

            if (IsLocal)
                ImageViewer._xxxx____x__xx___xx___x(_contentPath);
            else ImageViewer._xxxxx____xxxxxxx__xx_x(_contentPath);

            PackStart(ImageViewer, true, true);
        }
        else if (_viewerKind == ViewerKind.Audio)
        {
            MediaViewer = new _xxx_xxxx__x_x___x_xxx();
            MediaViewer._xx___x_x___x____xx_x___(_contentPath, IsLocal, _x_xx__xxx________xx____._xx__xxxx_x____x__xx____);
            PackStart(MediaViewer, true, true);
        }
        else if (_viewerKind == ViewerKind.Video)
        {
            DocumentViewer = new ________xx__xx_xx_xxx_x();

            if (IsLocal)
                DocumentViewer.______xx_x__x__x_xx_xxx(_contentPath);
            else DocumentViewer._x_x__xx__x_xxxx_xxxxx_x(_contentPath);

            PackStart(DocumentViewer, true, true);
        }
        else if (_viewerKind == ViewerKind.Photo || _viewerKind == ViewerKind.VectorImage)
        {
            // The format depends only on a case-insensitive check of the path's ending; every
            // other path is treated as raster.
            var format = _contentPath.EndsWith(DecodeString("ñ\u008B\u0089", "#X\u0089Ú?\u0085Ô"), System.StringComparison.OrdinalIgnoreCase) ? Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_xxxx__xxx_xx_xx_.Vector : Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_xxxx__xxx_xx_xx_.Raster;
            var mode = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx_xxxx_x_x_x_________ == Ixlerio._xxxx__x_x_x_x____x_xxx_.None ? Ixlerio._xxxx__x_x_x_x____x_xxx_.None : Ixlerio._xxxx__x_x_x_x____x_xxx_.All;
            ImagePreview = new(_owner._____xx_x_xxxx__x_x_xx_x, null, format, mode, !_owner._____xx_x_xxxx__x_x_xx_x._xx_x_xxxx_xx__xx_x__xx_(), false, !_owner.__xxx_x_x_x_xx__x_____xx);
            ImagePreview.___xxxx__x_x_x_xx_xxx_(Attachment);

            PackStart(ImagePreview, true, true);
        }
        else if (_viewerKind == ViewerKind.Email)
        {
            EmailViewer = new ____x_x_x_xxxx_____x__x_();

            if (IsLocal)
                EmailViewer._x_x__x_xx__xxx___x__xx_(_contentPath);
            else EmailViewer._x____x__xx_xx_xxxxxx___(_contentPath);

            if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__xx___x_x__x_xx__x___)
                EmailViewer.____x_xxx_x_xxxx_x___._____x______xxx_x___x_xx();

            PackStart(EmailViewer, true, true);
        }
        else if (_viewerKind == ViewerKind.Inline)
        {
            MediaViewer = new();
            MediaViewer._xx___x_x___x____xx_x___(_contentPath, false, _x_xx__xxx________xx____._xx__xxxx_x____x__xx____);

            PackStart(MediaViewer, true, true);
        }
        else if (_viewerKind == ViewerKind.Document || _viewerKind == ViewerKind.PlainText)
        {
            // Documents and plain text always show details and cannot hide them.
            DetailsVisible = true;
            _detailsButton.Sensitive = false;

            if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_xxxxxxx__xx_x_xx_xx && _viewerKind != ViewerKind.PlainText)
            {
                string? previewPath = null;
                // The preview, with arguments 1024 and 500, is made on a pool thread. The
                // continuation runs on the scheduler of the calling thread's synchronization
                // context, so this must be called where one exists. If the task faults, the error
                // is logged and previewPath stays null, so no viewer is added.
                Task.Run(() => previewPath = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.___xx______x_x_xxx__xx_x(Attachment._xx__xx_x____xx_xx__xxxx, 1024, 500).Result).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        Logger._xxxxx_xx__x_xx_xx__xxx_($"{task.Exception}");
                    }

                    if (previewPath is { } && File.Exists(previewPath))
                    {
                        // Waits until the viewer is built on the application thread. The preview
                        // file is deleted only after the viewer has loaded it.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            DocumentViewer = new();
                            DocumentViewer._x_x__xx__x_xxxx_xxxxx_x(previewPath);
                            PackStart(DocumentViewer, true, true);
                            File.Delete(previewPath);
                        }, true);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }
        else
        {
            throw new System.Exception($"{DecodeString("Vdt`oCN@^&i\0%;\u0013\u0005\u0016\rÀëûÿòÊ\u0091\u0092", "\u0098\u00854°göä\u000C")}{_viewerKind}");
        }
    }

    /// <summary>
    /// Does nothing without an attachment, which leaves _detailsPanel null. DetailsVisible guards
    /// against that.
    /// </summary>
    private void CreateDetailsPanel()
    {
        if (Attachment == null)
        {
            return;
        }
        _detailsPanel = new(_owner);
        _detailsPanel._xxxxx_x_xx_x_x_x_xx___(Attachment);
        _detailsPanel.HeightRequest = 100;

        PackStart(_detailsPanel);
    }

    /// <summary>
    /// The pending callback is cleared before it is invoked, so a second Dispose inside it does not
    /// run it again. It runs before the base and the viewers are disposed. The null-conditional
    /// calls skip viewers that were never created.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (_pendingAction != null)
        {
            var action = _pendingAction;

            _pendingAction = null;

            action();
        }

        base.Dispose(disposing);
        ImageViewer?.Dispose();
        MediaViewer?.Dispose();
        DocumentViewer?.Dispose();
        ImagePreview?.Dispose();
        EmailViewer?.Dispose();
        WebViewer?.Dispose();
        _detailsPanel?.Dispose();
    }
}
