/*
 * A popup tied to an anchor widget that shows a searchable, paged preview of items and builds link
 * markup for whichever item id the user points at. The constructor trims the title and
 * InitializeView places the popup, builds the widgets and starts the first RefreshPreviewAsync.
 * Every refresh reads the format combo, search text, checkbox, title, prefix and the shared
 * offset, then stores the result in exportResult. The hover and click handlers need that result to
 * turn a point in the preview into SelectedId. Hover rewrites the link box, while click closes the
 * popup and then raises LinkSelected.
 */
using Ixlerio;
using Ixlerio._x_xxx_x__x_x___x_xx_x__;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using SkiaSharp;
using System;
using System.Threading.Tasks;
using WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____
{
    /// <summary>
    /// Carries the id that was current when the user clicked in the preview, handed to LinkSelected
    /// subscribers.
    /// </summary>
    public class ShareLinkSelectedEventArgs : EventArgs
    {
        public readonly string Id;

        public ShareLinkSelectedEventArgs(string id)
        {
            Id = id;
        }
    }

    public class ShareView : ____xxx_xx___xxxxx__x
    {
        Widget anchorWidget;
        public string SelectedId { get; private set; }
        __xxxx__xx____x_x_x____x._x____x____x_xx____xxxx arrowPosition;
        /// <summary>
        /// A public delegate field rather than an event, so holders can reassign it as well as add
        /// handlers; it is invoked with a null check after Close.
        /// </summary>
        public EventHandler<ShareLinkSelectedEventArgs> LinkSelected;
        string title;
        /// <summary>
        /// Chosen once, at construction, from IsDarkMode; the same value is both embedded in
        /// LinkMarkup and passed to every preview refresh.
        /// </summary>
        private string linkPrefix = _x_xxx____x___x__x_____x.IsDarkMode ? Decode("èóúÅÌ×", "o]LuÎC\\") : Decode("ôûâéÐ×", "_\u0080rr\u0097AIeA\u000C");
        /// <summary>
        /// Debounce stamp: each search change overwrites it, and only the delayed callback holding
        /// the matching stamp goes on to refresh.
        /// </summary>
        DateTime lastSearchChange = DateTime.UtcNow;
        /// <summary>
        /// Vertical distance between anchor and popup, 5 or 10 depending on the same flag that
        /// picks the drawing argument in the paint override.
        /// </summary>
        static readonly int PopupGap = AppDescription._x_x___xx__x_xxx_____x_ ? 5 : 10;
        static readonly string HeaderTemplate = $"{Decode("", "ú¦Ã-\u0012Õº¦L\u009B")}{Decode("ù«§½«À\u0094\u008B\u0091Ürbd|RUO\u0015U39$5\u007F\u0008\u0018\u001A\u0018¢èüþïÐÉÇ\u009A£¡\u00AD³³\u0080\u009E\u009FÙdff{3\u0004b\\\u0019-&=&=C\u001E\u0014\u0015\u000Féÿ´õÇÊ\u0090ÑÛ°«º»\u0095ÆÏ¸\u0088ko3{MA^CX0k00\u0002\u0002\0\u0011\tîªôööË\u008DÒÚ¡\u00A0¼¾\u00AD\u008C\u009FÓ\u009Dphf~zD\u0002\u0013t(;#v3\u0011\u0005\u0011Yíî®üìÐßÜ\u0098Ù§¸·²\u0080\u009C\u0083×\u0088oyu~\u0002H\\^O0)'z\u000F\r\u000CV\u0008èçóôÃÈÜÅÙ±ä", "¹ø^¬èmôCh×")}";
        

        /// <summary>
        /// Rebuilt on every hover, so the link box always reflects the current SelectedId; null
        /// until an id is known.
        /// </summary>
        string LinkMarkup
        {
            get
            {
                if (SelectedId == null)
                {
                    return null;
                }
                var linkLine = $"{Decode("õþ®\u0090\u0092\u009E\u009C<*iysP\u0006TX-.\",fM", "ðÆé.\u000B\u0092\u00907y")}{SelectedId}{Decode(");#", "ÖÒdü¼<0pJ")}";
                // With no title the body is the header plus one link line; with a title, the link
                // line appears twice, once after the title and once after the header.
                var body = string.IsNullOrEmpty(title) ?
                        $"{HeaderTemplate}{linkLine}" :
                        $"{title}{linkLine}{Decode("xs", "¢i60Hødh'\u000E\u008BÔ")}{HeaderTemplate}{linkLine}";
                return $"{SelectedId}{Decode("v{)\u0015\u0011\u0003\u0013@¦íý÷Ô\u008AÈÔÑª¦¨âñ", ".beV\u0004¨¨xjË\u0001")}{SelectedId}{Decode("\u0017UU/<b%4\u001E\u000EHK®²ëø§ÀÅÝ×Íüî", "Ý\u001AbÑn\u0015¦Ý=W{")}{linkPrefix}{Decode("®º\u00A0«", "Q\u001E6æ$¦5wyTFTß")}{body}";
            }
        }

        /// <summary>
        /// Maps a format value to display text through GetText; any value outside the five listed
        /// cases yields null. Only four of these values are added to the combo.
        /// </summary>
        string GetFormatTitle(Ixlerio._x__x_xx__xx__xxx__x__x_ format) {
            switch (format)
            {
                case Ixlerio._x__x_xx__xx__xxx__x__x_.Duplicate:
                    return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "Ôe\u0087\u0011z'âû"), 0, false);
                case Ixlerio._x__x_xx__xx__xxx__x__x_.Origin:
                    return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "\u0084ø®ú"), 0, false);
                case Ixlerio._x__x_xx__xx__xxx__x__x_.OriginReloaded:
                    return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "Ë-ãE\u001A5ú¥e"), 0, false);
                case Ixlerio._x__x_xx__xx__xxx__x__x_.Preview:
                    return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u000C&71\u000B\u000C\\?ïéúÆùÏÏÒÌÐ´ã\u009A®\u008F\u008B\u0095\u0085±`^`bNLC", "ìÂ½\u001B£É"), 0, false);
                case Ixlerio._x__x_xx__xx__xxx__x__x_.Custom:
                    return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "&ÇiSY\u0085\u000B"), 0, false);
                default:
                    return null;
            }
        }
        
        private __x___x_x__xx__xxxx_x_x_ optionCheck;
        private ComboBox formatCombo;
        private IIxlerioWrapperView previewView;
        private SearchTextEntry linkBox;
        private SearchTextEntry searchBox;
        Label rangeLabel;
        Button previousButton;
        Button nextButton;
        /// <summary>
        /// Index of the first previewed item, moved in steps of 25 by the paging buttons and reset
        /// to 0 whenever search, format or option changes.
        /// </summary>
        int offset;
        const int PopupHeight = 585;
        /// <summary>
        /// Null until the first refresh finishes; hover and click return early while it is null.
        /// </summary>
        Ixlerio._x_xxx_x__x_x___x_xx_x__._xx__x__xxx__x_x____.___x__x____x___x_x_x__xx exportResult;

        public ShareView(Widget anchor, string selectedId, string title, Point location) : base(anchor)
        {
            anchorWidget = anchor;
            SelectedId = selectedId;
            // Titles over 500 characters keep only their first 500, for example a 620-character
            // title is cut to its first 500.
            if (title != null && title.Length > 500)
            {
                title = title.Substring(0, 500);
            }
            this.title = title;

            InitializeView(location);
        }

        void InitializeView(Point location)
        {
            Width = 500;
            Height = PopupHeight;
            
            Padding = 0;

            // Point.Zero means no explicit location, so the popup is centred horizontally under
            // the anchor and flipped above it when it would run past the screen's visible bottom.
            if (location == Point.Zero)
            {
                var anchorBounds = __x_x___xx_xxx_xxx_xx___.__x_xx_x____x__x(anchorWidget);
                var popupLocation = anchorBounds.Center;
                // Shifts left by half of the 500 width, so the popup's centre lines up with the
                // anchor's centre.
                popupLocation.X += -(Width / 2);
                popupLocation.Y += anchorBounds.Height / 2 + PopupGap;
                var screenBounds = anchorWidget.ParentWindow.Screen.VisibleBounds;
                if (popupLocation.Y + Height > screenBounds.Bottom)
                {
                    // Example: anchor centre Y 700, height 40, gap 10 gives Y 730; 730 + 585
                    // passes a bottom of 1000, so Y becomes 730 - (585 + 40 + 20) = 85, ending 10
                    // above the anchor's top at 680.
                    popupLocation.Y = popupLocation.Y - (Height + anchorWidget.ScreenBounds.Height + PopupGap * 2);
                    arrowPosition = __xxxx__xx____x_x_x____x._x____x____x_xx____xxxx.__xx_x_x_x_xxx_x_xxx_x_;
                }
                else
                {
                    arrowPosition = __xxxx__xx____x_x_x____x._x____x____x_xx____xxxx._x__xxx__x_____xxxx__x__;
                }
                Location = popupLocation;
                
            }
            else
            {
                _xxxx_xx___xx_xx_xx__xx(location.X, location.Y, anchorWidget);
                arrowPosition = __xxxx__xx____x_x_x____x._x____x____x_xx____xxxx.__xx__x_x____xxxx_x___x_;
                
            }

            var container = new VBox();
            
            var panel = new VBox() { Spacing = 0, Margin = new WidgetSpacing(5, 5, 5, 5) };
            if (arrowPosition == __xxxx__xx____x_x_x____x._x____x____x_xx____xxxx.__xx_x_x_x_xxx_x_xxx_x_) // Tooltip style (top)
            {
                // The extra 17 keeps content clear of the 12-pixel band that the paint override
                // removes from the popup's bounds.
                panel.MarginBottom = 17;
            }
            else if (arrowPosition == __xxxx__xx____x_x_x____x._x____x____x_xx____xxxx._x__xxx__x_____xxxx__x__) // Tooltip style (bottom)
            {
                panel.MarginTop = 17;
            }

            panel.Spacing = 0;
            container.PackStart(panel);
            Content = container;

            var linkPanel = new VBox() { HeightRequest = 100 };
            panel.PackStart(linkPanel);

            linkBox = new SearchTextEntry((Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx)2, false, true, false);
            // Set before any preview exists, so it starts from the id passed to the constructor,
            // or null.
            linkBox._x_____xxx__xxx_x__xxx__ = LinkMarkup;
            linkBox._x_xx_xxx___x_xxx__x__x._x_xxx_x_x__xxx_xx_xxx_._xx__x_____x_xx__x__xx_(0, 0, 0, 10);
            linkPanel.PackStart(linkBox);

            var toolbar = new HBox() { MarginTop = 5, MarginBottom = 10 };
            panel.PackStart(toolbar);

            searchBox = new SearchTextEntry((Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx)(1), true, false, true) { WidthRequest = 150 };
            searchBox._xx____x___xx_xxxxx_x_xx = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("2\u0014åçýþ\u008EáÁÛÈ\u0090¯½½¼\u0092\u0082\u0086ÕPopj|Nk[U6:", ""), 0, false);
            // Search edits go through the debounce in OnSearchChanged instead of refreshing on
            // every keystroke.
            searchBox.___xx__xxx_xx_x__x_xxx += OnSearchChanged;
            searchBox.___xx___xx_xxxxx_xxxxx = true;
            toolbar.PackStart(searchBox);
            toolbar.PackStart(new _xxxx__xxx_xx_____xxx_(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "dÚ\u0010unò*"), 0, false) + Decode("ÎÛ", "")));
            formatCombo = new _xx_____xx___x_x_xxxxx_x();
            formatCombo.Items.Add(Ixlerio._x__x_xx__xx__xxx__x__x_.Duplicate, GetFormatTitle(Ixlerio._x__x_xx__xx__xxx__x__x_.Duplicate));
            formatCombo.Items.Add(Ixlerio._x__x_xx__xx__xxx__x__x_.OriginReloaded, GetFormatTitle(Ixlerio._x__x_xx__xx__xxx__x__x_.OriginReloaded)); 
            formatCombo.Items.Add(Ixlerio._x__x_xx__xx__xxx__x__x_.Origin, GetFormatTitle(Ixlerio._x__x_xx__xx__xxx__x__x_.Origin));
            formatCombo.Items.Add(Ixlerio._x__x_xx__xx__xxx__x__x_.Preview, GetFormatTitle(Ixlerio._x__x_xx__xx__xxx__x__x_.Preview));
            // The default is selected before SelectionChanged is attached, so it triggers no extra
            // refresh; the single initial refresh comes at the end of this method.
            formatCombo.SelectedItem = Ixlerio._x__x_xx__xx__xxx__x__x_.OriginReloaded;
            formatCombo.SelectionChanged += OnFormatChanged;
            toolbar.PackStart(formatCombo);

            optionCheck = new __x___x_x__xx__xxxx_x_x_(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), 0, false)) { MarginTop = 4, MarginBottom = 4 };
            optionCheck.TooltipText = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u007F+(<89K*\u001C\u0014õÛêúøÇßÝËî\u0088\u00A0¹¥±\u008F\u0092\u009DnsHzrWY", ""), 1, false);
            optionCheck.Toggled += OnOptionToggled;
            toolbar.PackStart(optionCheck);

            var previewWidget = _x_xxx____x___x__x_____x.WindowManager._xxx_x_xxxxxx____x_xx__(Ixlerio.__xxxxx__x___xxxx___x__x.MarkDown, true, out previewView);
            __x___x__xxx_x____x_x_xx._xx__xx___xx_xxx_xx____x(previewView._x_xxx_x_x__xxx_xx_xxx_);
            previewView._x_xxx_x_x__xxx_xx_xxx_._xx__x_____x_xx__x__xx_(5, 5, 5, 5);
            previewView._x_xxx_x_x__xxx_xx_xxx_._x__xxxxx__xxx_x__x____();
            previewView._x_xxx_x_x__xxx_xx_xxx_.___x_xxx_xxxx____xx___xx = true;
            previewView._x_xxx_x_x__xxx_xx_xxx_._x_x_xx__x_xx_______x__ = true;
            previewView._x_xxx_x_x__xxx_xx_xxx_._x_xx__x_____xx_xxxxx = true;
            // Click and hover both hit-test the preview and look the id up in exportResult; click
            // also ends the popup.
            previewView._xxxxx_x___xx_xx_xxx__x += OnPreviewClick;
            previewView.____xxx_____xxx___x__ += OnPreviewHover;

            previewWidget.HeightRequest = 400;
            previewWidget.Margin = new WidgetSpacing(1, 1, 1, 1);
            var previewFrame = new HBox() { BackgroundColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x };
            previewFrame.PackStart(previewWidget, true);
            panel.PackStart(previewFrame, true, true);

            // Span
            var footer = new HBox();
            footer.MarginTop = 3;
            panel.PackEnd(footer);
            
            rangeLabel = new _xxxx__xxx_xx_____xxx_();
            footer.PackStart(rangeLabel);

            previousButton = new ___x___xx_xxx_xx_x__x__x(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("rT%'=>N!\u0001\u001B\u0008ÐïýýüÒÂÆ\u0095\u0092»µ¡", "ö³>M½Hl"), 0, false));
            nextButton = new ___x___xx_xxx_xx_x__x__x(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "y{ûb¹ëÆ®\n=\u0081D\u0011"), 0, false));
            // Paging only moves offset by the page step; the refresh recomputes the range text and
            // both buttons' sensitivity from the new result.
            nextButton.Clicked += (sender, e) =>
            {
                offset += 25;
                RefreshPreviewAsync();
            };
            previousButton.Clicked += (sender, e) =>
            {
                offset -= 25;
                RefreshPreviewAsync();
            };
            footer.PackStart(previousButton);
            footer.PackStart(nextButton);

            // Not awaited, so the popup finishes building and takes focus while the first result
            // is still loading.
            RefreshPreviewAsync();
            searchBox.SetFocus();
        }

        private void OnSearchChanged(object sender, Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__x___x_____xxxxxxxxx___ e)
        {
            lastSearchChange = DateTime.UtcNow;
            var changeStamp = lastSearchChange;
            // Each change captures its own stamp; when the callback runs, it acts only if no later
            // change has replaced lastSearchChange, so a burst of typing yields one refresh that
            // restarts at the first page.
            _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(500, () =>
            {
                if (lastSearchChange == changeStamp)
                {
                    offset = 0;
                    RefreshPreviewAsync();
                }
                return false;
            });
        }

        private async Task RefreshPreviewAsync()
        {
            // The selected combo item must be a format value, since it is cast directly; search
            // text, option state, title, prefix and offset are all passed as they stand.
            exportResult = await Ixlerio._x_xxx_x__x_x___x_xx_x__._xx__x__xxx__x_x____._xx__x_xxx_____x___x_xx_(
                (Ixlerio._x__x_xx__xx__xxx__x__x_)formatCombo.SelectedItem,
                    searchBox._x_____xxx__xxx_x__xxx__,
                    optionCheck.State == CheckBoxState.On,
                    title,
                    linkPrefix,
                    offset);

            previewView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._x_x___x__x__xxxx_____x_(
                    previewView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_.__xxxxxxx__x_xxx_____xx_,
                     exportResult._xxx________x_xx_x_x_xx_);

            // Example: offset 25, 25 items returned, 60 in total gives the arguments 26, 50 and
            // 60.
            rangeLabel.Text = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), new string[]
            {
                (1 + offset).ToString(),
                (exportResult._x_x_xxxx_x____xx__xxx_x + offset).ToString(),
                (exportResult.__x_xxxx________xxx_xx_x).ToString()
            });

            // Previous is on whenever not on the first page; next is on while items remain past
            // this page, as in 60 > 25 + 25.
            previousButton.Sensitive = offset > 0;
            nextButton.Sensitive = exportResult.__x_xxxx________xxx_xx_x > offset + exportResult._x_x_xxxx_x____xx__xxx_x;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        #region event handlers

        private void OnOptionToggled(object sender, EventArgs e)
        {
            offset = 0;
            RefreshPreviewAsync();
        }

        private void OnFormatChanged(object sender, EventArgs e)
        {
            offset = 0;
            RefreshPreviewAsync();
        }

        private void OnPreviewHover(object sender, Ixlerio.____xxxxxx__x___x__x___.___xx__xxx_x_xxxxx_x__xx e)
        {
            if (exportResult == null)
            {
                return;
            }

            var hit = previewView._x_xxx_x_x__xxx_xx_xxx_._xx__xx_xx_x_x_xxxx_xxx_(new SKPoint(e.____x____x_x_x__xx__xxx_, e._x_x____xxxx___x_xxx_x__), true);
            // Hovering over a point that hits nothing still replaces SelectedId with whatever the
            // result maps that hit to.
            SelectedId = exportResult.________xx_x__x____xxxxx(hit._xxxx__x___xxx_x__x___x_);
            linkBox._x_____xxx__xxx_x__xxx__ = LinkMarkup;
        }

        private void OnPreviewClick(object sender, Ixlerio.____xxxxxx__x___x__x___.___xx__xxx_x_xxxxx_x__xx e)
        {
            if (exportResult == null)
            {
                return;
            }

            e.__xxx_xx_x__xx_x___xx_ = true;

            var hit = previewView._x_xxx_x_x__xxx_xx_xxx_._xx__xx_xx_x_x_xxxx_xxx_(new SKPoint(e.____x____x_x_x__xx__xxx_, e._x_x____xxxx___x_xxx_x__), true);
            SelectedId = exportResult.________xx_x__x____xxxxx(hit._xxxx__x___xxx_x__x___x_);
            // Closing comes first, then subscribers get the id resolved from the click point.
            Close();
            LinkSelected?.Invoke(this, new ShareLinkSelectedEventArgs(SelectedId));
        }

        #endregion

        #region drawing

        /// <summary>
        /// Rebuilds a string by XOR-ing each character with (seed + 7 * index) % 255, where seed is
        /// the sum of the key's first four characters wrapped to a char. The key must have at least
        /// four characters; empty text gives an empty string. Example: seed 100 at index 2 XORs
        /// with 114.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }

        protected override void __x__xx_x_x__x__x_xx_x_(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            // The half-pixel shift and one-pixel shrink place a one-pixel outline on pixel centres
            // so it draws crisply.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;
            bounds.Height += _x_xxxx__xxxxxx_xxx_xx_x;
            bounds.Width += __x_x__xxxx___________x_;
            if (arrowPosition == __xxxx__xx____x_x_x____x._x____x____x_xx____xxxx._x__xxx__x_____xxxx__x__)
            {
                // When the arrow value is the below-anchor case the shape starts 12 lower; in
                // every case the height loses 12, matching the 17-pixel panel margins set during
                // layout.
                bounds.Y += 12;
            }
            bounds.Height -= 12;
            ____xxx_xx___xxxxx__x._x_xx_xx__x___xxxx__xx_(context, bounds, AppDescription._x_x___xx__x_xxx_____x_ ? 5 : 0, ___xxx__x___x___x_xx_._xxx_xxxx___x_xxxx_xx_xx, arrowPosition);
        }

        #endregion drawing
    }
}
