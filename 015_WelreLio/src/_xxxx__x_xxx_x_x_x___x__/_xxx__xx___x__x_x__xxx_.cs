/*
 * Builds a vertical panel that shows either one item or one path, with a header row above a viewer
 * control. Each constructor stores its inputs and calls Initialize. Initialize fills the header
 * with the title label and buttons, adds a details panel when there is an item, works out the
 * location to load, and calls CreateViewer. CreateViewer picks one viewer control by the viewer
 * kind, loads the location into it and packs it below; a failure event from one of these controls
 * makes OnWebViewFailed rebuild with a kind the host chooses. The close, next and previous
 * handlers store their callback as the pending action and dispose the panel, and Dispose runs that
 * callback before tearing down the child controls.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using Ixlerio;
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio._x_x_x______xxx_x_x__xx;
    using WelreLio._x_xx___x___x____x_xx_;
    using WelreLio._xx_x____xx_x_x__x___x;
    using WelreLio._xx_xxxx_xxxxx_x___xxx;
    using WelreLio._xxx_x__xx_x_x_x_x___xx;
    using WelreLio._xxxx__x_x_x___xx_x__x;
    using WelreLio._x_____xx_xx_x_xx___x_;
    using WelreLio._xxxx__x_xxx_x_x_x___x__;
    using WelreLio._x_____x___x__x_x___xx_;
    using WelreLio._xxxx_xx_x__x_x_xx_x__;
    using WelreLio._x____x_x__x_x_x__x___;
    using WelreLio._x_____x_x_x__x_xxx_xx;
    using WelreLio._x_____xx__xxx_x_xx__x;
    using WelreLio._xx_x_x____xx___x_x_xx;
    using WelreLio._x_xx___xxx__x_xxx_xx__;
    using WelreLio.Core.Primitives.Geometry;
    using WelreLio._x_x_x__xxx_x__x__xxx;

    public class _xxx__xx___x__x_x__xxx_ : Xwt.VBox
    {
        /// <summary>
        /// Created once per type, from a logger name that DecodeText produces during type
        /// initialization.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeText("j-)\u0011(\0\u0001\u0001X9áøùíÏ×\u0080ôÈ·«²°²\u0083\u0083\u0080«qogqzQHF", "8&íñ¸K\u009A"));

        /// <summary>
        /// The item passed to the second constructor. It is null when the panel is built from a
        /// path, and in that case the details panel is never created and DetailsVisible reports
        /// false.
        /// </summary>
        public readonly WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ ___x_____xxxxxx_______x;
        /// <summary>
        /// The path passed to the first constructor, or null otherwise. IsFile and the location
        /// choice in Initialize test it before they touch the item.
        /// </summary>
        public readonly string _xx_x____x_x___x__xx_x_x;
        private readonly string _titlePrefix;
        /// <summary>
        /// Not readonly because OnWebViewFailed replaces it with the kind the host picks, then
        /// rebuilds the viewer.
        /// </summary>
        private WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_ _viewerKind;
        private readonly ___xx__xx____x_xx_x___x _host;

        private _xxx_x_xxx__x_____x_xx _detailsPanel;
        private __xxxxxx_x__xxxx_xx___xx _detailsButton;
        private __xxxxxx_x__xxxx_xx___xx _openButton;
        /// <summary>
        /// Zero-based position and total used for the title text. The path constructor sets both to
        /// -1, which leaves the position text empty.
        /// </summary>
        private readonly int _index;
        private readonly int _count;

        private readonly System.Action _closeAction;
        private readonly System.Action _nextAction;
        private readonly System.Action _previousAction;
        private readonly System.Action _expandAction;
        /// <summary>
        /// Callback that Dispose runs once. The close, next and previous handlers set it just
        /// before they call Dispose.
        /// </summary>
        private System.Action _pendingAction;

        /// <summary>
        /// What the viewer loads: the path, one of two item properties, or the temporary HTML file
        /// written in Initialize.
        /// </summary>
        private string _location;
        private Xwt.Label _titleLabel;

        /// <summary>
        /// These viewer properties are set only by the CreateViewer branch matching the kind, or by
        /// the thumbnail continuation. The rest stay null, so Dispose reaches each one through a
        /// null-conditional call.
        /// </summary>
        public ___xx__x__xx_xxxx____xx_ __x_x_______x_xx_xx_x__x { get; private set; }
        public __xxx__x__xx___xxxx_xxxx _____xxx_xx_xxxxx_xx_xx_ { get; private set; }
        public __x_xxx_x_x_x_x__xx___x _xxxxxxx__x___x_x_____x { get; private set; }
        public ___xx_x___xx___x_x__xxx __xx___x__x_x___xxx____ { get; private set; }
        public _xx_xx__x_____xx_x_ ___x_xx_xx___x___xxxx_xx { get; private set; }
        public _x_x_xx_xxxx__x___xx_xx_ _xx_x_xxx__xx_x_x_xxxx__ { get; private set; }

        /// <summary>
        /// Null for a path panel, because the item is null and the null-conditional access stops
        /// there.
        /// </summary>
        public Guid? __x____x_xxx_x_xxx__xx__ => ___x_____xxxxxx_______x?.___x_xx_____x_xx_x__x_xx;
        /// <summary>
        /// Packed first, so it sits above the details panel and the viewer that are packed after
        /// it.
        /// </summary>
        public Xwt.HBox _xx_xxxx__x_xxxx_xxxx__ { get; private set; }

        /// <summary>
        /// Path constructor. With no item, the details panel is not created, and the open, details,
        /// next and previous buttons end up hidden. Every field that Initialize reads is assigned
        /// before the call.
        /// </summary>
        public _xxx__xx___x__x_x__xxx_(___xx__xx____x_xx_x___x host, string titlePrefix, string path, WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_ viewerKind, System.Action closeAction, System.Action nextAction, System.Action previousAction, System.Action expandAction)
        {
            _host = host;
            _titlePrefix = titlePrefix;
            ___x_____xxxxxx_______x = null;
            _xx_x____x_x___x__xx_x_x = path;
            _viewerKind = viewerKind;
            _closeAction = closeAction;
            _nextAction = nextAction;
            _previousAction = previousAction;
            _expandAction = expandAction;
            _index = -1;
            _count = -1;
            Initialize();
        }
        /// <summary>
        /// Item constructor. The index and count feed the position text, which is shown only when
        /// count is above 1 and the host is not embedded.
        /// </summary>
        public _xxx__xx___x__x_x__xxx_(___xx__xx____x_xx_x___x host, string titlePrefix, WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ item, int index, int count, WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_ viewerKind, System.Action closeAction, System.Action nextAction, System.Action previousAction, System.Action expandAction)
        {
            _host = host;
            _titlePrefix = titlePrefix;
            ___x_____xxxxxx_______x = item;
            _xx_x____x_x___x__xx_x_x = null;
            _viewerKind = viewerKind;
            _closeAction = closeAction;
            _nextAction = nextAction;
            _previousAction = previousAction;
            _expandAction = expandAction;
            _index = index;
            _count = count;
            Initialize();
        }

        /// <summary>
        /// Derives a seed by adding the first four characters of the key and keeping the low 16
        /// bits. Each character is then XORed with (seed + 7·i) mod 255, because % binds tighter
        /// than ^. For example, seed 400 gives mask 145 at i = 0 and 152 at i = 1. Applying the
        /// same key twice returns the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private bool IsFile
        {
            get
            {
                // True for a path panel, or when the item's kind equals this one value. The ||
                // skips reading the item once a path is set.
                return (_xx_x____x_x___x__xx_x_x != null || ___x_____xxxxxx_______x._x_xxxxxx_xxx_xxxx_xxxxx == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.____x___x_x___xx___x);
            }
        }

        private void Initialize()
        {
            // Embedded hosts get a title without the position text. They also have the close,
            // open, details, next and previous buttons hidden.
            var isEmbedded = _host._______xx_x_x__xx___x_;

            Spacing = 0;

            _xx_xxxx__x_xxxx_xxxx__ = new Xwt.HBox
            {
                Spacing = 0,
                MarginLeft = 2,
                MarginRight = 2,
            };
            PackStart(_xx_xxxx__x_xxxx_xxxx__);

            {
                // Must run before DetailsVisible is assigned below, because the setter writes to
                // the panel created here. It also packs that panel directly under the header row.
                AddDetailsPanel();

                string title;

                if (___x_____xxxxxx_______x != null)
                {
                    title = ___x_____xxxxxx_______x._x_xx_x_x___x_xxx;

                    // Items of this kind show a fixed text looked up through GetText instead of
                    // their own title.
                    if (___x_____xxxxxx_______x._x_xxxxxx_xxx_xxxx_xxxxx == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__x_xxxxxxxx_x__x_xx_xx)
                    {
                        title = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeText("úÛ¶¿²½\u0084Æ¦\u009B\u009CbiZtoG[SN", "ß²\\È©ñB"), 0, false);
                    }
                }
                else
                {
                    title = _xx_x____x_x___x__xx_x_x;
                }

                string position;

                // Shows the one-based position only for two or more entries. For example, index 2
                // with count 5 shows 3 and 5 between the decoded separators. Count 1, or -1 from
                // the path constructor, gives empty text.
                if (_count > 0)
                {
                    position = _count > 1
                        ? $"{DecodeText("\u0012\u0011", "ÛÐÚÑ")}{_index + 1}{DecodeText("Á", "l1ª¦K\n")}{_count}{DecodeText("\u000C", "0M¯÷¼·\u0083\r\\ü\u0096Îå")}"
                        : "";
                }
                else
                {
                    position = "";
                }

                if (isEmbedded)
                {
                    _titleLabel = new ______x_x_xxx______x__x(string.Concat(_titlePrefix, DecodeText("\u0018\u0001f", "¡¿\u0016Àæ£×@V\u0003!"), title));
                }
                else
                {
                    // The non-embedded title appends the position text. The embedded form above
                    // omits it and uses a different separator.
                    _titleLabel = new ______x_x_xxx______x__x(string.Concat(_titlePrefix, DecodeText(".+<", "\u001DØØ?Û÷>´"), title, position));
                }

                // Middle ellipsis keeps both ends of a long title visible. The 200 width request
                // may be replaced by OnBoundsChanged once the panel has bounds.
                _titleLabel.Ellipsize = Xwt.EllipsizeMode.Middle;

                _titleLabel.ButtonPressed += OnTitleButtonPressed;
                _titleLabel.WidthRequest = 200;

                // Close and expand always get handlers. Next and previous get one only when their
                // callback exists, and otherwise stay in the row greyed out.
                var closeButton = CreateButton(DecodeText("ÆàüéÄ", ""));
                closeButton.___xx___xx__xxx______x += OnCloseClicked;

                var expandButton = CreateButton(DecodeText("Myuy", "£¿%y\u0003Û"), DecodeText("", ""));
                expandButton.___xx___xx__xxx______x += OnExpandClicked;

                var nextButton = CreateButton(DecodeText("jüÐÂÔ×\u0093\u008F\u0095\u0091I{", "%joá½\u0099Þ\u0007på"));

                nextButton.MarginRight = 5;
                nextButton.Sensitive = _nextAction != null;

                if (_nextAction != null)
                {
                    nextButton.___xx___xx__xxx______x += OnNextClicked;
                }


                var previousButton = CreateButton(DecodeText("ûÀÜ¶®¡\u00A0¯", "³ö"));
                previousButton.Sensitive = _previousAction != null;

                if (_previousAction != null)
                {
                    previousButton.___xx___xx__xxx______x += OnPreviousClicked;
                }

                // Navigation is shown only for an item panel in a host that is not embedded, even
                // when the buttons are disabled.
                nextButton.Visible = previousButton.Visible = ___x_____xxxxxx_______x != null && isEmbedded == false;

                _detailsButton = CreateButton(DecodeText("Z@XRS-;", "Õ;w\u0095l\u0082"));

                // Both flags are set on the details button first. DetailsVisible then rewrites the
                // second flag to match the panel's state.
                _detailsButton._xxx______xx_x_x_x____x_ = true;
                _detailsButton.__x___xx_xxxxxx_xx_xxx = true;
                _detailsButton.Visible = ___x_____xxxxxx_______x != null;

                // Restores the details state saved by the toggle method. For a path panel the
                // setter does nothing.
                DetailsVisible = _x_xx__xx__x_xxx___x_xx_.Settings.__x_x__xx____x__xx_____x;

                // The details and open buttons call MainMenu commands with a mouse source rather
                // than methods of this panel.
                _detailsButton.___xx___xx__xxx______x += (sender, e) => MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__xxxx__x_xxxx_xx_xx_x_x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));

                _openButton = CreateButton(DecodeText("XCSGZR0", "¡WVÉ"), DecodeText("\u008A¼½\u008F\u0085\u0096ÖToa`{K^aJP6(&/\u000B\u000C\u0003Y?æøúõÏÛ", "\u0010ºú\t\u008B¹X"));
                _openButton.MarginRight = 5;
                _openButton.Visible = ___x_____xxxxxx_______x != null;

                _openButton.___xx___xx__xxx______x += (sender, e) => MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__x_x_xx_x__x__x_xxx_xx>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));


                {
                    WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ currentItem = ___x_____xxxxxx_______x;

                    // Items of that kind and embedded hosts lose the open, details and close
                    // buttons and collapse the details panel. This block runs after the earlier
                    // Visible assignments, so its values win.
                    if (currentItem?._x_xxxxxx_xxx_xxxx_xxxxx == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__x_xxxxxxxx_x__x_xx_xx || isEmbedded == true)
                    {
                        _openButton.Visible = false;
                        _detailsButton.Visible = false;
                        DetailsVisible = false;

                        closeButton.Visible = false;
                    }

                }

                // Close, expand and the title pack from the start. Each later PackEnd goes further
                // left, so the row ends with next at the far right, followed leftwards by
                // previous, open and details.
                _xx_xxxx__x_xxxx_xxxx__.PackStart(closeButton);
                _xx_xxxx__x_xxxx_xxxx__.PackStart(expandButton);
                _xx_xxxx__x_xxxx_xxxx__.PackStart(_titleLabel);
                if (nextButton != null)
                {
                    _xx_xxxx__x_xxxx_xxxx__.PackEnd(nextButton);
                    _xx_xxxx__x_xxxx_xxxx__.PackEnd(previousButton);
                }
                _xx_xxxx__x_xxxx_xxxx__.PackEnd(_openButton);
                _xx_xxxx__x_xxxx_xxxx__.PackEnd(_detailsButton);
            }

            // The path wins if it was given. Otherwise IsFile chooses between two item properties.
            // Later steps can overwrite this value.
            _location = _xx_x____x_x___x__xx_x_x != null
                ? _xx_x____x_x___x__xx_x_x
                : IsFile
                ? ___x_____xxxxxx_______x._x_xx__x______x__x__x_
                : ___x_____xxxxxx_______x._xxx__x__x_xxx___x_x__xx;

            // For this kind, the item's content is wrapped in HTML and written to a temporary
            // file. If the content is null, _location keeps the value chosen above.
            if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.____xxxx_xxxx)
            {
                var content = WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.___xx__xx_x_x___x__x__xx(___x_____xxxxxx_______x._x_xx__x______x__x__x_);

                if (content != null)
                {
                    // The second argument is a GuiColors value, and BuildHtml inserts it where its
                    // title parameter goes.
                    var html = BuildHtml(content, GuiColors.__x_x_xx_xxxx_x_x_x_xxx_);
                    _location = WriteTempHtml(html);
                }
            }

            // Runs last, because each viewer reads _location and _viewerKind and is packed below
            // the header and the details panel.
            CreateViewer();
        }
        /// <summary>
        /// Forwards the call to that viewer only when CreateViewer created one.
        /// </summary>
        public void _x_xx_x__xxx_xxx__xxxx()
        {
            __x_x_______x_xx_xx_x__x?.___x_xxx__x_xxxxxxx_xx_x();
        }

        /// <summary>
        /// primary click on title
        /// </summary>
        private void OnTitleButtonPressed(object sender, Xwt.ButtonEventArgs args)
        {
            // Marked handled before either branch, so the press does not propagate past the label.
            args.Handled = true;

            // When the helper accepts the press and there is an item, the host's selection is set
            // to the item. One of two MainMenu calls then runs, depending on the host flag. A path
            // panel does nothing here.
            if (_xxx_x_xx__x_x___xxx__._x__xxxxxx__xxxxxxx_x(args))
            {
                if (___x_____xxxxxx_______x != null)
                {
                    _host.____xx_xx___xx_xxx__xxx = ___x_____xxxxxx_______x;
                    if (_host._x___x___x_xxx__xx_x_x__ == true)
                    {
                        MainMenu.__xxx__xx______xxx_xxx_x(null);
                    }
                    else
                    {
                        MainMenu._____xx__xxx__x_(null, true);
                    }
                }
            }
            else if (args.MultiplePress == 2)
            {
                // A double press calls into the main window instead, but only if one is present.
                if (DesktopMainWindow.___x___xxxxxx_x_xxx_xx__ != null)
                {
                    DesktopMainWindow.___x___xxxxxx_x_xxx_xx__.__x_x____x_x____x__xxx();
                }
            }
        }


        /// <summary>
        /// A null tooltip is replaced by a fixed prefix followed by the icon name. Passing an
        /// explicit tooltip skips that.
        /// </summary>
        private __xxxxxx_x__xxxx_xx___xx CreateButton(string iconName, string tooltip = null)
        {
            if (tooltip == null)
            {
                tooltip = DecodeText("ß\u0011ÿ", "!\u0093÷.") + iconName;
            }

            // The icon resource name is a fixed prefix, the icon name and a fixed suffix.
            // CanGetFocus false keeps keyboard focus off the header buttons.
            return new __xxxxxx_x__xxxx_xx___xx(
                DecodeText("qDVx3)&8s \u000E\u0001\u0012ôèþ»ÕÎËÖÝÌè\u008C\u00A0¯\u0083\u008A\u0098\u009A\u009BhyDiG_YRIk", "½Ô©è]#") + iconName + DecodeText("Ðvcs", "{¬8\u009EM©\u0014±Ãâ²Ï8\u0001\u00A0Ñ"),
                tooltip)
            {
                CanGetFocus = false
            };
        }


        /// <summary>
        /// Runs the same selection step as a primary title click. It is gated on the open button
        /// having been created, not on the item.
        /// </summary>
        public void __x____xx_x__x_x__x_x__x()
        {
            if (_openButton != null)
            {
                _host.____xx_xx___xx_xxx__xxx = ___x_____xxxxxx_______x;
                if (_host._x___x___x_xxx__xx_x_x__ == true)
                {
                    MainMenu.__xxx__xx______xxx_xxx_x(null);
                }
                else
                {
                    MainMenu._____xx__xxx__x_(null, true);
                }
            }
        }

        /// <summary>
        /// Flips the panel and saves the new state to settings, so panels built later start in the
        /// same state.
        /// </summary>
        public void _x____x_x__xx____x_xxx()
        {
            DetailsVisible = !DetailsVisible;
            _x_xx__xx__x_xxx___x_xx_.Settings.__x_x__xx____x__xx_____x = DetailsVisible;
        }

        /// <summary>
        /// Reads and writes the details panel only when there is an item, because AddDetailsPanel
        /// creates the panel only then. The setter keeps the details button's flag in step with the
        /// panel.
        /// </summary>
        private bool DetailsVisible
        {
            get
            {
                if (___x_____xxxxxx_______x == null)
                {
                    return false;
                }
                return _detailsPanel.Visible;
            }
            set
            {
                if (___x_____xxxxxx_______x == null)
                {
                    return;
                }
                _detailsPanel.Visible = value;

                _detailsButton.__x___xx_xxxxxx_xx_xxx = value;
            }
        }

        /// <summary>
        /// Concatenates fixed markup fragments around the title, a static value from the same class
        /// as the viewer kinds, and the body. The body is inserted as given.
        /// </summary>
        private string BuildHtml(string body, string title)
        {
            return DecodeText("q</\u000F\u0005NK\u001CêèêºÎÆÌÙÓ°®ª\u00AD\u008D\u0082\u0080\u0080Á#ywmUU@\u0015Z\"&\"=dAM\u0007\u000Fûåõª¹ÇÍÐÑ¦º\u00A0£³\u0080ÑÒ", "V\u0016hxVÞ]")
                + title
                + DecodeText("i%%2MN", "Òjt\u0097")
                + WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_._x___x_x_xxxx_____xxx_
                + DecodeText("catv?\u0005\u0008\u0019\u001Eòèûûø\u008EÙØÂÚüíæë\u0092\u0091ÐÅÎvu/;@HS\\Y7#&4\u0005E\u001D\u0013\ráêæ£\u0080ÉÁ\u0098Î¦º´¹«ÝÍ\u0096\u009A`avjpSCP\u00162&#>*\u000C\u0003\u001D@¡ëêøéÁÙ\u0092Ú¥©º°®ØÊ\u009C\u0099r`g{&\u0003\u001AA@\u0004as", "\u009CµÒ\u001C*{]?ÝJW")
                + body
                + DecodeText("\"\nN\\^8vsy5\u0010\u0006\u001EG", "c!ÔÄ\u008D");
        }


        /// <summary>
        /// Create the html
        /// </summary>
        private String WriteTempHtml(String html)
        {
            // A fixed file name, so each call overwrites the same file in the folder that the
            // helper resolves.
            String fileName = DecodeText("\u0010\u0015ïüêøéòÂ×Î¥µà½¨\u008E", "\n¦¥\u001Dº½ßa");
            String filePath = _x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx._xxx__xxxx_xxx_xx_x_(fileName);
            // FileMode.Create truncates an existing file or creates a new one. WriteLine adds a
            // trailing newline after the markup.
            using (System.IO.FileStream stream = System.IO.File.Open(filePath, System.IO.FileMode.Create))
            {
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                {
                    writer.WriteLine(html);
                }
            }

            return filePath;
        }

        /// <summary>
        /// Treats a reallocation like a bounds change, so the title width is recalculated in both
        /// cases.
        /// </summary>
        protected override void OnReallocate()
        {
            base.OnReallocate();
            OnBoundsChanged();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            if (TitleBarLayoutHelper._x_xx_______x_xxxxxxx__x(this))
            {
                // Leaves room for the buttons. For example, a width of 800 gives 610 on Windows
                // and 650 elsewhere. Max keeps the request at 0 when the panel is narrower than
                // that allowance.
                _titleLabel.WidthRequest = Math.Max(0, ScreenBounds.Width - (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows ? 190 : 150));
            }
        }


        private void OnWebViewFailed(object sender, System.EventArgs e)
        {
            // The host picks a replacement kind for the item and the location falls back to an
            // item property. The failed control is removed and disposed before CreateViewer packs
            // the new one.
            _viewerKind = _host.____x_x__x_x_xx___x__xx(___x_____xxxxxx_______x, _host._______xx_x_x__xx___x_);
            _location = ___x_____xxxxxx_______x._xxx__x__x_xxx___x_x__xx;
            Remove(___x_xx_xx___x___xxxx_xx);
            ___x_xx_xx___x___xxxx_xx.Dispose();
            CreateViewer();
        }


        private void CreateViewer()
        {
            string thumbnailPath;

            // A path panel has no details, so the details button is also disabled, not only
            // hidden.
            if (___x_____xxxxxx_______x == null)
            {
                _detailsButton.Sensitive = false;
            }


            if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.___x_x___x____x____x__)
            {
                // This is the one branch that subscribes to a failure event. That event leads to
                // OnWebViewFailed, which swaps in a different viewer.
                ___x_xx_xx___x___xxxx_xx = new _xx_xx__x_____xx_x_();
                ___x_xx_xx___x___xxxx_xx._______xx__xx____xxx__xx(_location);
                ___x_xx_xx___x___xxxx_xx._xx____x___x_xxx__x___x_ += OnWebViewFailed;
                PackStart(___x_xx_xx___x___xxxx_xx, true, true);
            }
            else if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.__x______x)
            {
                __x_x_______x_xx_xx_x__x = new ___xx__x__xx_xxxx____xx_();
                // Paths and file items use one loader and other items use another. The same split
                // recurs in the branches below.
                if (IsFile == true)
                {
                    __x_x_______x_xx_xx_x__x.__x__x__xxxxx__x_xxxxx_(_location);
                }
                else
                {
                    __x_x_______x_xx_xx_x__x.___xx__x___xxx_x___x__xx(_location);
                }
                PackStart(__x_x_______x_xx_xx_x__x, true, true);
            }
            else if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.____x___x_x___xx___x)
            {
                _____xxx_xx_xxxxx_xx_xx_ = new __xxx__x__xx___xxxx_xxxx();
                // Passes IsFile so the control itself tells a file location from any other.
                _____xxx_xx_xxxxx_xx_xx_.________x_xxxx_x__xx___x(_location, IsFile, WebViewPlacement.___xxx_xx__x_x________);
                PackStart(_____xxx_xx_xxxxx_xx_xx_, true, true);
            }
            else if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.____x___x_x_x__x__x_xxx)
            {
                _xxxxxxx__x___x_x_____x = new __x_xxx_x_x_x_x__xx___x();
                if (IsFile == true)
                {
                    _xxxxxxx__x___x_x_____x._xxx_xxx__xx_____x___xx_(_location);
                }
                else
                {
                    _xxxxxxx__x___x_x_____x._x__xx__x__x__xx__x_xxxx(_location);
                }
                PackStart(_xxxxxxx__x___x_x_____x, true, true);
            }
            else if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.__x_x___x___x__x_x || _viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_._xx_xxx_x____xx_x)
            {
                // A location ending in the decoded suffix opens as formatted text, and any other
                // as plain.
                var format = _location.EndsWith(DecodeText("\u001DW%", "ÒT\u0003\t\rºHù"), StringComparison.OrdinalIgnoreCase)
                    ? Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Formatted
                    : Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Plain;
                // A setting of None is kept as None. Any other value becomes All.
                var mode = _x_xx__xx__x_xxx___x_xx_.Settings.____xxx_xxxxxxx_xxx__x_x == Ixlerio.__xx__xxxx_x_____xxxxxx.None
                    ? Ixlerio.__xx__xxxx_x_____xxxxxx.None
                    : Ixlerio.__xx__xxxx_x_____xxxxxx.All;
                // The last argument is the negation of the host's embedded flag. The item is
                // assigned only after construction.
                _xx_x_xxx__xx_x_x_xxxx__ = new _x_x_xx_xxxx__x___xx_xx_(_host._xx_xx_x_xx____xx_xx_x_, null, format, mode, !_host._xx_xx_x_xx____xx_xx_x_._x___x___x___xx_x______(), false, !_host._______xx_x_x__xx___x_);
                _xx_x_xxx__xx_x_x_xxxx__._____x_x_xx_xx___xx_xxx_(___x_____xxxxxx_______x);
                PackStart(_xx_x_xxx__xx_x_x_xxxx__, true, true);
            }
            else if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.____x___x_x_x___x_xxx)
            {
                __xx___x__x_x___xxx____ = new ___xx_x___xx___x_x__xxx();
                if (IsFile == true)
                {
                    __xx___x__x_x___xxx____._x_xx_x_x___xxxxx_xx__(_location);
                }
                else
                {
                    __xx___x__x_x___xxx____.__xxxx_x__x_x___x__x(_location);
                }
                // Runs one extra call on a member of this viewer, but only when the setting is on.
                if (_x_xx__xx__x_xxx___x_xx_.Settings._x_x____xx_x___xx__x_x_)
                {
                    __xx___x__x_x___xxx____.______x_x__x_xxxxxxxx_xx._x__xx__xx_x__xx_xx_x__();
                }
                PackStart(__xx___x__x_x___xxx____, true, true);
            }
            else if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.____xxxx_xxxx)
            {
                _____xxx_xx_xxxxx_xx_xx_ = new __xxx__x__xx___xxxx_xxxx();
                // Uses the same control as the earlier branch, but the file flag is always false
                // here.
                _____xxx_xx_xxxxx_xx_xx_.________x_xxxx_x__xx___x(_location, false, WebViewPlacement.___xxx_xx__x_x________);
                PackStart(_____xxx_xx_xxxxx_xx_xx_, true, true);
            }
            else if (_viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.________x_ || _viewerKind == WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.__x___x_x_x_x___x__x)
            {
                // In this branch the details are forced open and the button that would toggle them
                // is disabled.
                DetailsVisible = true;
                _detailsButton.Sensitive = false;


                // The thumbnail is produced off the UI thread, only when the setting is on and the
                // kind is not the second one listed above.
                if (_x_xx__xx__x_xxx___x_xx_.Settings._xxxx_xx_x_x_xx_x_xxx_x && _viewerKind != WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_.__x___x_x_x_x___x__x)
                {
                    thumbnailPath = null;

                    Task.Run(() =>
                    {
                        // Blocks on .Result inside the pool task. The values 1024 and 500L are
                        // passed as given.
                        thumbnailPath = _x_xx__xx__x_xxx___x_xx_.Platform.__x_x_xxx__x_xxxx_xxxx(___x_____xxxxxx_______x._xxx__x__x_xxx___x_x__xx, 1024, 500L).Result;
                    }).ContinueWith(task =>
                {
                    // A fault is logged, but the check below still runs. thumbnailPath stays null
                    // in that case, so nothing is packed.
                    if (task.IsFaulted)
                    {
                        Log.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(task.Exception.ToString()));
                    }
                    if (thumbnailPath != null)
                    {
                        if (System.IO.File.Exists(thumbnailPath))
                        {
                            // The control is created and packed on the application thread. The
                            // thumbnail file is deleted once the viewer has been given its path.
                            Xwt.Application.ExecuteOnApplicationThread(() =>
                            {
                                _xxxxxxx__x___x_x_____x = new __x_xxx_x_x_x_x__xx___x();
                                _xxxxxxx__x___x_x_____x._x__xx__x__x__xx__x_xxxx(thumbnailPath);
                                this.PackStart(_xxxxxxx__x___x_x_____x, true, true);
                                System.IO.File.Delete(thumbnailPath);
                            }, true);
                        }
                    }
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                    return;
                }
            }
            else
            {
                // Any kind not handled above stops construction with an exception whose message
                // includes the kind.
                throw new Exception(DecodeText("", "") + $"{_viewerKind}");
            }


        }

        /// <summary>
        /// Does nothing for a path panel. For an item, it fills the panel from the item, fixes its
        /// height at 100 and packs it right after the header row.
        /// </summary>
        private void AddDetailsPanel()
        {
            if (___x_____xxxxxx_______x != null)
            {
                _detailsPanel = new _xxx_x_xxx__x_____x_xx(_host);
                _detailsPanel.____x_xxx_xx_xx_x___xxx_(___x_____xxxxxx_______x);
                _detailsPanel.HeightRequest = 100;
                this.PackStart(_detailsPanel);
            }
        }

        /// <summary>
        /// The pending action runs before anything is disposed. The child viewers and the details
        /// panel are disposed after the base call.
        /// </summary>
        protected override void Dispose(System.Boolean disposing)
        {
            if (_pendingAction != null)
            {
                // Copied and cleared before the call, so reaching Dispose again from inside the
                // callback does not run it twice.
                var action = _pendingAction;
                _pendingAction = null;
                action();
            }
            base.Dispose(disposing);
            __x_x_______x_xx_xx_x__x?.Dispose();
            _____xxx_xx_xxxxx_xx_xx_?.Dispose();
            _xxxxxxx__x___x_x_____x?.Dispose();
            _xx_x_xxx__xx_x_x_xxxx__?.Dispose();
            __xx___x__x_x___xxx____?.Dispose();
            ___x_xx_xx___x___xxxx_xx?.Dispose();
            _detailsPanel?.Dispose();
        }

        private void OnCloseClicked(object sender, System.EventArgs e)
        {
            // The close callback runs from inside Dispose, before the base disposal, not directly
            // in this handler.
            _pendingAction = _closeAction;
            Dispose();
        }

        private void OnExpandClicked(object sender, System.EventArgs e)
        {
            // Expand calls its callback directly and leaves the panel alive, unlike close, next
            // and previous.
            _expandAction();
        }

        private void OnNextClicked(object sender, System.EventArgs e)
        {
            _pendingAction = _nextAction;
            Dispose();
        }

        private void OnPreviousClicked(object sender, System.EventArgs e)
        {
            _pendingAction = _previousAction;
            Dispose();
        }
    }
}
