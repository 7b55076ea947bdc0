/*
 * Builds an Xwt vertical box that shows either one attachment or one location: a toolbar row with
 * a title and controls, an optional details panel, and one content view chosen by the view type.
 * Both constructors store their inputs and then call Initialize, which lays out the toolbar, works
 * out the content path (writing a temporary HTML file for the Text type when text is available)
 * and calls CreateContentView. The close, previous and next handlers store their callback in
 * _pendingAction and dispose the box, and Dispose runs that callback before the child views are
 * released. String literals pass through Decode before use.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class PluginWindow : VBox
    {
        /// <summary>
        /// Set only by the attachment constructor and null for a location. Most of the toolbar's
        /// visibility rules and the details panel depend on whether it is null.
        /// </summary>
        public readonly _xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ Attachment;
        /// <summary>
        /// Set only by the location constructor, and null whenever Attachment is set. When non-null
        /// it is used directly as the content path.
        /// </summary>
        public readonly string Location;
        private readonly string _title;
        /// <summary>
        /// Not readonly because OnImageViewChanged recomputes it from the model before it rebuilds
        /// the content view.
        /// </summary>
        private _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x _viewType;
        private readonly _x___xxxxxx__xx_x_xx_x_x _model;
        private _xx_xxx_xxxx___x__xx_xxx _detailsPanel;
        private _xxxxxx_x___xx_x___x_xx_ _detailsButton;
        private _xxxxxx_x___xx_x___x_xx_ _openButton;
        /// <summary>
        /// Zero-based position of this attachment among _count items. The location constructor sets
        /// both to -1, so no position text is added to the title.
        /// </summary>
        private readonly int _index;
        private readonly int _count;
        private readonly Action _onClose;
        private readonly Action _onPrevious;
        private readonly Action _onNext;
        private readonly Action _onMaximize;
        /// <summary>
        /// Callback that Dispose runs once. The close, previous and next handlers set it just
        /// before calling Dispose.
        /// </summary>
        private Action _pendingAction;
        /// <summary>
        /// Path or address handed to the content view. Initialize sets it, and the Text branch
        /// there or OnImageViewChanged may replace it.
        /// </summary>
        private string _contentPath;
        private Label _titleLabel;

        public _xx_x___x_x____x_x_x_ BrowserView
        {
            get;
            private set;
        }


        public _x_xxxx__________xxxxx_ TextView
        {
            get;
            private set;
        }


        public _x_x____x_xxxxxx____xx_x PreviewView
        {
            get;
            private set;
        }


        public __x_xxxxxx____xx____xx__ HtmlView
        {
            get;
            private set;
        }


        public _xx___xxx_x_____x__x_x ImageView
        {
            get;
            private set;
        }


        public _______x__xx_x_xx______x MarkdownView
        {
            get;
            private set;
        }

        /// <summary>
        /// Null when the window shows a location instead of an attachment.
        /// </summary>
        public Guid? AttachmentId => Attachment?.__x_x__xxxx_xxx_xxxx__;

        public PluginWindow(_x___xxxxxx__xx_x_xx_x_x model, string title, _xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ attachment, int index, int count, _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x viewType, Action onClose, Action onPrevious, Action onNext, Action onMaximize)
        {
            _model = model;
            _title = title;
            Attachment = attachment;
            Location = null;
            _viewType = viewType;
            _onClose = onClose;
            _onPrevious = onPrevious;
            _onNext = onNext;
            _onMaximize = onMaximize;
            _index = index;
            _count = count;
            // Called last because Initialize reads every field assigned above, including the
            // callbacks and the index and count.
            Initialize();
        }

        public PluginWindow(_x___xxxxxx__xx_x_xx_x_x model, string title, string location, _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x viewType, Action onClose, Action onPrevious, Action onNext, Action onMaximize)
        {
            _model = model;
            _title = title;
            Attachment = null;
            Location = location;
            _viewType = viewType;
            _onClose = onClose;
            _onPrevious = onPrevious;
            _onNext = onNext;
            _onMaximize = onMaximize;
            // -1 for both fails the _count > 0 test in Initialize, so a location title never
            // carries a position suffix.
            _index = -1;
            _count = -1;
            Initialize();
        }

        private bool IsUrl
        {
            get
            {
                // True for any location, or for an attachment whose kind is BrowseWindow.
                // CreateContentView uses it to choose between the address-loading and file-loading
                // calls of each view.
                return Location != null || Attachment._x_x_xxxx_xx_xx__x_x_xxx == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.BrowseWindow;
            }
        }

        public HBox Toolbar
        {
            get;
            private set;
        }

        private void Initialize()
        {
            // Compact mode shortens the title, hides previous and next, and hides the open,
            // details and close controls further down.
            bool compact = _model.___xx__x_xxx_xx____xx_xx;
            Spacing = 0;
            Toolbar = new HBox { Spacing = 0, MarginLeft = 2, MarginRight = 2 };
            PackStart(Toolbar);
            // The details panel is packed before the content view, so it sits between the toolbar
            // and the content.
            CreateDetailsPanel();
            string name;
            if (Attachment != null)
            {
                name = Attachment._xx__xx_x_xx_x_x_xxxxxxx;
                // For a Database attachment, the display name is replaced by a localized text
                // looked up with a decoded key.
                if (Attachment._x_x_xxxx_xx_xx__x_x_xxx == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.Database)
                {
                    name = _xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode(@"FqEe\\TU-d
=,
‚ô•", "#cqc\u0099,O±¦\u0003:"), 0, false);
                }
            }
            else
            {
                name = Location;
            }
            string position = "";
            // Text is added only when there is more than one item. For example, _index 0 and
            // _count 3 put "1" and "3" between the decoded separators, while _count 1 leaves
            // position empty.
            if (_count > 0)
            {
                position = _count > 1 ? string.Concat(new[] { Decode("\u0086\u0085", "·\n9«l\u0082g"), $"{_index + 1}", Decode("u", "~A\r\u008Dæ"), $"{_count}", Decode("9", "½ÁNB}ª") }) : "";
            }
            if (!compact)
            {
                _titleLabel = new _x____xxx__x_x__x__x_xx(string.Concat(_title, Decode("ËÌÙ", "gÚáÇ\u0016°÷ßú&È"), name, position));
            }
            else
            {
                _titleLabel = new _x____xxx__x_x__x__x_xx(string.Concat(_title, Decode("\u0017\0e", "-ÌÁ{â\u000EÎË*:*c/zµM"), name));
            }
            _titleLabel.Ellipsize = EllipsizeMode.Middle;
            _titleLabel.ButtonPressed += OnTitleButtonPressed;
            _titleLabel.WidthRequest = 200;
            _xxxxxx_x___xx_x___x_xx_ closeButton = CreateButton(Decode("ÛóÉÞÑ", "\u0019e>Ûã5DÚ6·\u0096³ç&Ð"), null);
            // Instead of calling _onClose directly, the handler stores it and disposes the box, so
            // the callback runs from Dispose before the child views are released.
            closeButton._xx__x_xx__xx___xx_x___x += (sender, e) =>
            {
                _pendingAction = _onClose;
                Dispose();
            };
            _xxxxxx_x___xx_x___x_xx_ maximizeButton = CreateButton(Decode("SSO_", "\u0082ÑöÐ£c+ïÙ¡"), Decode("©Ý", ""));
            maximizeButton._xx__x_xx__xx___xx_x___x += (sender, e) =>
            {
                _onMaximize();
            };
            _xxxxxx_x___xx_x___x_xx_ previousButton = CreateButton(Decode("y[=8", "\u0092Ä<£¨\u00AD\u0089"), null);
            previousButton.MarginRight = 5;
            // Without a callback the control is shown disabled and no click handler is attached.
            // The same rule applies to next below.
            previousButton.Sensitive = _onPrevious != null;
            if (_onPrevious != null)
            {
                previousButton._xx__x_xx__xx___xx_x___x += (sender, e) =>
                {
                    _pendingAction = _onPrevious;
                    Dispose();
                };
            }
            _xxxxxx_x___xx_x___x_xx_ nextButton = CreateButton(Decode("‹†", "×\u001A6¾ñ¯"), null);
            nextButton.Sensitive = _onNext != null;
            if (_onNext != null)
            {
                nextButton._xx__x_xx__xx___xx_x___x += (sender, e) =>
                {
                    _pendingAction = _onNext;
                    Dispose();
                };
            }
            // Previous and next only appear for attachments outside compact mode, even when their
            // callbacks are set.
            previousButton.Visible = nextButton.Visible = Attachment != null && !compact;
            _detailsButton = CreateButton(Decode("íÕÃß¬\u00A0\u00A0", "yq¥\u0019*\n\u0002"), null);
            _detailsButton.__xx____xxx___xx__xxx__ = true;
            _detailsButton.__xx___x_x____x__xxxx___ = true;
            _detailsButton.Visible = Attachment != null;
            // The initial state comes from a stored setting. ToggleDetails writes the new state
            // back to it, and the setter does nothing when there is no attachment.
            DetailsVisible = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx_xx_x_x_x__xxx_x__;
            _detailsButton._xx__x_xx__xx___xx_x___x += (sender, e) =>
            {
                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xxxxxxx__xx_x__x_xx__>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
            };
            _openButton = CreateButton(Decode(@"¥®Æ", "OÊn;\u0018¶êè°Î"), Decode("6\u0010áëáò²÷ÂÞÍØ®¹\u0084©\u008D\u0099\u0095\u0085\u008Aohg5cJD^Q+?", "W?áù\u0082Y#"));
            _openButton.MarginRight = 5;
            _openButton.Visible = Attachment != null;
            _openButton._xx__x_xx__xx___xx_x___x += (sender, e) =>
            {
                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x_x_xxxx____xx_x___x_xx>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
            };
            // Database attachments and compact mode hide the open, details and close controls, and
            // force the details panel closed, whatever was set above.
            if (Attachment?._x_x_xxxx_xx_xx__x_x_xxx == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.Database || compact)
            {
                _openButton.Visible = false;
                _detailsButton.Visible = false;
                DetailsVisible = false;
                closeButton.Visible = false;
            }
            // PackStart puts close, maximize and title at the left in that order. PackEnd puts
            // each later control further left of the ones already packed at the right edge.
            Toolbar.PackStart(closeButton);
            Toolbar.PackStart(maximizeButton);
            Toolbar.PackStart(_titleLabel);
            if (previousButton != null)
            {
                Toolbar.PackEnd(previousButton);
                Toolbar.PackEnd(nextButton);
            }
            Toolbar.PackEnd(_openButton);
            Toolbar.PackEnd(_detailsButton);
            // Location wins when set. Otherwise a URL-style attachment uses one attachment member
            // and any other attachment uses a different one.
            _contentPath = Location != null ? Location : IsUrl ? Attachment._x__x_xx_xxxxx__x_______ : Attachment._____x___xx_x__x_xx_xxxx;
            // For the Text type the content is wrapped into an HTML page and written to a
            // temporary file, which then becomes the content path. If the lookup returns null, the
            // path from above is kept.
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.Text)
            {
                string text = _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________._____xxxxxxxx_x_xxx___x_(Attachment._x__x_xx_xxxxx__x_______);
                if (text != null)
                {
                    string html = BuildHtml(text, ___xx_xx_____x_x__x_x.___x_xx_xxxxx_x___xx_x_x);
                    _contentPath = WriteTempFile(html);
                }
            }
            CreateContentView();
        }

        public void RefreshBrowser()
        {
            BrowserView?._____xx_x___xxx_x__xx_();
        }


        private void OnTitleButtonPressed(object sender, ButtonEventArgs e)
        {
            // Marked handled first, so neither branch lets the press reach other handlers.
            e.Handled = true;
            // When the helper accepts the event, the attachment becomes the model's current one
            // and one of two static calls follows, depending on a model flag. A location window
            // does nothing here. This is the same sequence OpenAttachment runs.
            if (___xx__x_x_x___xxx__xx_x._xxxx__x__x__xxxxxx__(e))
            {
                if (Attachment != null)
                {
                    _model.___x_x_xxxxxxxxxx_x___x = Attachment;
                    if (_model.___xx__xx_xx_xxxxxxx__x_)
                    {
                        ___x_x__x_x_xxxx___x_xx_.__xx_xxxxxxxxx_x_xx__(null);
                        return;
                    }
                    ___x_x__x_x_xxxx___x_xx_._x_xxxxxx_xxx_x___x__x__(null, true);
                    return;
                }
            }
            else if (e.MultiplePress == 2 && ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__ != null)
            {
                ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__._x_x__xxxxx___xxx_xxx___();
            }
        }

        /// <summary>
        /// Returns a control that cannot take focus. Its icon name is built as decoded prefix +
        /// iconName + decoded suffix. Without a tooltip, one is made from a decoded prefix followed
        /// by iconName.
        /// </summary>
        private _xxxxxx_x___xx_x___x_xx_ CreateButton(string iconName, string tooltip = null)
        {
            if (tooltip == null)
            {
                tooltip = Decode(@"c
.ú±Ô∫□", "c\u001F.*ó\u0090û´Aº") + iconName;
            }
            return new _xxxxxx_x___xx_x___x_xx_(Decode("FqEe\\TU-d\u0015=,\r\u0019\u001B\u000B¬ÀýöùÀß\u009Dûµ¼®µµ\u0089\u008E\u009C\u008DQzj`tA\\\u001C", "") + iconName + Decode("ýª\u008F\u008F", "¿ÈWóßÆws\u0015b"), tooltip) { CanGetFocus = false };
        }

        /// <summary>
        /// Repeats the title-click sequence: it sets the model's current attachment, then makes one
        /// of the two static calls depending on the model flag.
        /// </summary>
        public void OpenAttachment()
        {
            if (_openButton != null)
            {
                _model.___x_x_xxxxxxxxxx_x___x = Attachment;
                if (_model.___xx__xx_xx_xxxxxxx__x_)
                {
                    ___x_x__x_x_xxxx___x_xx_.__xx_xxxxxxxxx_x_xx__(null);
                    return;
                }
                ___x_x__x_x_xxxx___x_xx_._x_xxxxxx_xxx_x___x__x__(null, true);
            }
        }

        /// <summary>
        /// Flips the panel and saves the result to the same setting Initialize reads. For a
        /// location window the getter returns false and the setter does nothing, but true is still
        /// saved.
        /// </summary>
        public void ToggleDetails()
        {
            DetailsVisible = !DetailsVisible;
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx_xx_x_x_x__xxx_x__ = DetailsVisible;
        }

        /// <summary>
        /// Reads false and ignores writes when there is no attachment, because CreateDetailsPanel
        /// only creates _detailsPanel for attachments. The setter also sets a flag on the details
        /// control so it matches the panel.
        /// </summary>
        private bool DetailsVisible
        {
            get
            {
                if (Attachment == null)
                {
                    return false;
                }
                return _detailsPanel.Visible;
            }
            set
            {
                if (Attachment == null)
                {
                    return;
                }
                _detailsPanel.Visible = value;
                _detailsButton.__xx___x_x____x__xxxx___ = value;
            }
        }

        /// <summary>
        /// Joins decoded fragments around the style, a library-provided value and the content, in
        /// that fixed order. Content is inserted as given, without escaping.
        /// </summary>
        private string BuildHtml(string content, string style)
        {
            return Decode("\tT7'=fc\u0004\u0002\u0010\u0002¢æþôñËØÖÂµ¥ª¸¨ÙÌ\u0080\u009Cu}}x=BJ^J%|iu/\u0017\u0013\u001D\u001DB¡ïõøÉÎÂØË«¨éú", "") + style + Decode(@"wx", "\nÞÀ1«Û\u008AE³Ù\u0095") + _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.____xx_____x__x____xxxxx + Decode("pp[G\u000C\u0014\u001Fèíã÷êÈÉ\u0099È«³µíþ×Ü\u0083\u0082\"; gf\u001E\u000CQ[\"#($2\u0011\u0005\u0016Tòâþðý×\u0090\u0091ÖÐë¿±«\u0087\u0088\u0084ÌÞdlwpE[_BP!a#5\u0012\u0001\u001B\u001F\u0012ê±²úÅÉÚÐÎã©´¶«\u0083\u009FÏÛnkc\u007FvH\u0017\u0014\u000B21kp`", "}gùs#·\"Ü\u0085\u007Fà") + content + Decode("LX\u001Cêèê¤\u009D\u0087ÇÂÐ¨õ", "ZxÁÛÁ\u0098S}>\u001CJ\u000EJ");
        }

        /// <summary>
        /// The file name is fixed, so every call resolves to the same path. FileMode.Create
        /// truncates any earlier file there, and the using blocks flush and close it before the
        /// path is returned.
        /// </summary>
        private string WriteTempFile(string content)
        {
            string fileName = Decode("\u009BoizprW|X]H#?z3\u0016\u0004", ">£@Ö\r+");
            string path = ___xx__x_x__x_______x.___x__x_x_x__x__x_x_xx_x.__xxxx___xx___xxxx___(fileName);
            using (FileStream stream = File.Open(path, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.WriteLine(content);
                }
            }
            return path;
        }

        /// <summary>
        /// Reallocation goes through the same width update as a bounds change.
        /// </summary>
        protected override void OnReallocate()
        {
            base.OnReallocate();
            OnBoundsChanged();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // The title width is set to the screen width minus 190 or 150, chosen by a client
            // flag, with a floor of 0. For example, a width of 600 gives 410 or 450, and a width
            // of 100 gives 0.
            if (__x_x_x_xx__xxx___xx_x._xxxx_____x_xx_xx_x_xx(this))
            {
                _titleLabel.WidthRequest = Math.Max(0, ScreenBounds.Width - (_xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x ? 190 : 150));
            }
        }

        /// <summary>
        /// Rebuilds the image view in place. It recomputes the view type for the attachment, points
        /// the content path at the attachment's other member, and removes and disposes the old view
        /// before CreateContentView packs a new one.
        /// </summary>
        private void OnImageViewChanged(object sender, EventArgs e)
        {
            _viewType = _model._xx_xxx_x_xxxxxx__xxx___(Attachment, _model.___xx__x_xxx_xx____xx_xx);
            _contentPath = Attachment._____x___xx_x__x_xx_xxxx;
            Remove(ImageView);
            ImageView.Dispose();
            CreateContentView();
        }

        /// <summary>
        /// Creates exactly one content view for _viewType and packs it to fill the remaining space.
        /// Image, BrowseWindow, Folders, DateTime, Markdown, HTML and Text each return after
        /// packing. Graph and Plugins open the details panel, and any other type throws with the
        /// type in its message.
        /// </summary>
        private void CreateContentView()
        {
            string previewPath;
            if (Attachment == null)
            {
                // A location window has no details panel, so the details control is disabled.
                _detailsButton.Sensitive = false;
            }
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.Image)
            {
                ImageView = new _xx___xxx_x_____x__x_x();
                // The change handler is attached after loading, and OnImageViewChanged detaches
                // the old view by removing and disposing it.
                ImageView._x_xxxx__xx_xx_xxx____x_(_contentPath);
                ImageView._____xx_xxx_xxx___xx_xx += OnImageViewChanged;
                PackStart(ImageView, true, true);
                return;
            }
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.BrowseWindow)
            {
                BrowserView = new _xx_x___x_x____x_x_x_();
                if (IsUrl)
                {
                    BrowserView._xxxx_x_x_xx_x_x__xx____(_contentPath);
                }
                else
                {
                    BrowserView._x__xx_x___xxxx__x_____x(_contentPath);
                }
                PackStart(BrowserView, true, true);
                return;
            }
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.Folders)
            {
                TextView = new _x_xxxx__________xxxxx_();
                // Folders shares the text view with Text. It passes IsUrl here, whereas the Text
                // branch always passes false.
                TextView._xxx_xx____xxxxx___x(_contentPath, IsUrl, __x_xxx_xxx__x_xxx___xx_._xxx_x_xxxx__xxxxx_xx___);
                PackStart(TextView, true, true);
                return;
            }
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.DateTime)
            {
                PreviewView = new _x_x____x_xxxxxx____xx_x();
                if (IsUrl)
                {
                    PreviewView.___x_xx_xx_xx_xxxxxx__(_contentPath);
                }
                else
                {
                    PreviewView._x_______x__x__xx__x___(_contentPath);
                }
                PackStart(PreviewView, true, true);
                return;
            }
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.MarkdownOnline || _viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.MarkdownOffline)
            {
                // The markdown mode depends only on whether the content path ends with a decoded
                // suffix, compared without regard to case.
                Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode mode = _contentPath.EndsWith(Decode("\u0083Ùß", "Ý*\t\u009CNí»¸å"), StringComparison.OrdinalIgnoreCase) ? Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.Online : Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.Offline;
                // Any stored theme other than Light maps to Dark.
                Ixlerio.___x___x_x___xx__xx_xxx theme = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.______xx__x_xx______xx__ == Ixlerio.___x___x_x___xx__xx_xxx.Light ? Ixlerio.___x___x_x___xx__xx_xxx.Light : Ixlerio.___x___x_x___xx__xx_xxx.Dark;
                MarkdownView = new _______x__xx_x_xx______x(_model.__xxxxxx_x_x__xxxx_x____, null, mode, theme, !_model.__xxxxxx_x_x__xxxx_x____._________xxxx____x_xxx_x(), false, !_model.___xx__x_xxx_xx____xx_xx);
                MarkdownView._xx__xx_x_xx_xxxxxx__x_x(Attachment);
                PackStart(MarkdownView, true, true);
                return;
            }
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.HTML)
            {
                HtmlView = new __x_xxxxxx____xx____xx__();
                if (IsUrl)
                {
                    HtmlView.___x_xx_x_xx_x_x_x_x_x_(_contentPath);
                }
                else
                {
                    HtmlView._xx______xxx__x_xxxx___(_contentPath);
                }
                // A setting decides whether an extra call is made on the HTML view's inner member
                // after loading.
                if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x____x___x__xx_xxx_x_)
                {
                    HtmlView._x_x____xxxxx_____x_x__x._xx_x_xx_x_____x_x_xxx_();
                }
                PackStart(HtmlView, true, true);
                return;
            }
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.Text)
            {
                TextView = new _x_xxxx__________xxxxx_();
                TextView._xxx_xx____xxxxx___x(_contentPath, false, __x_xxx_xxx__x_xxx___xx_._xxx_x_xxxx__xxxxx_xx___);
                PackStart(TextView, true, true);
                return;
            }
            if (_viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.Graph || _viewType == _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.Plugins)
            {
                // These types show the attachment through the details panel, which is forced open
                // with its control disabled. Plugins never gets a preview, and a disabled setting
                // leaves only the panel.
                DetailsVisible = true;
                _detailsButton.Sensitive = false;
                if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_x__xxx_x_xx__x_xx_x && _viewType != _xxxxxx___xxx____xx_x__x.__xx_xx_x_xxx________.___xxxxxxx______x_xx_x_x.Plugins)
                {
                    previewPath = null;
                    // The preview is produced on a worker thread. The continuation runs on the
                    // synchronization context current at this point, and it still checks for the
                    // file when the task faulted, after logging the exception.
                    Task.Run(() =>
                    {
                        previewPath = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x___xx_xxxxx_xx__xx(Attachment._____x___xx_x__x_xx_xxxx, 1024, 500).Result;
                    })
                    .ContinueWith((task) =>
                    {
                        if (task.IsFaulted)
                        {
                            Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(task.Exception.ToString()));
                        }
                        if (previewPath != null && File.Exists(previewPath))
                        {
                            // The view is built and packed on the application thread. The
                            // temporary preview file is deleted right after the view has been
                            // loaded from it.
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                PreviewView = new _x_x____x_xxxxxx____xx_x();
                                PreviewView._x_______x__x__xx__x___(previewPath);
                                PackStart(PreviewView, true, true);
                                File.Delete(previewPath);
                            }, true);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                    return;
                }
            }
            else
            {
                throw new Exception(Decode("ÉÍÏÉÈÚ¥¹±¿Â¹\u0082\u0092\u0088ohcZA]YXP\u007Fl", "‚Å√â€√ˆ€ºøßÚ©¸‰") + $"{_viewType}");
            }
        }

        /// <summary>
        /// One logger for the class, named by a decoded string.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖAszt\u007FKGTVK\u0016?1-\u000B\u000C\u0007\u0012\u000C", "\u009FvP\"v[h©"));

        private void CreateDetailsPanel()
        {
            if (Attachment != null)
            {
                // Created only for attachments, with a fixed height request of 100. Every other
                // access to _detailsPanel is guarded by an attachment check or a null-conditional.
                _detailsPanel = new _xx_xxx_xxxx___x__xx_xxx(_model);
                _detailsPanel.__x_xx_x____xxx_xx_____(Attachment);
                _detailsPanel.HeightRequest = 100;
                PackStart(_detailsPanel);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The field is cleared before the action is invoked, so the callback runs at most once
            // even if it leads back into Dispose.
            if (_pendingAction != null)
            {
                Action action = _pendingAction;
                _pendingAction = null;
                action.Invoke();
            }
            // The child views are released after the base call. Each is null-checked because only
            // the ones CreateContentView and CreateDetailsPanel built exist.
            base.Dispose(disposing);
            BrowserView?.Dispose();
            TextView?.Dispose();
            PreviewView?.Dispose();
            MarkdownView?.Dispose();
            HtmlView?.Dispose();
            ImageView?.Dispose();
            _detailsPanel?.Dispose();
        }

        /// <summary>
        /// Reverses a simple XOR cipher. The seed is the sum of the first four key characters,
        /// wrapped to a char. Character i is XORed with (seed + 7i) % 255, because % binds tighter
        /// than ^. For example, with a seed of 100, index 2 uses 114. Applying Decode again with
        /// the same key restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
