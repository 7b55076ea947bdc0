/*
 * Shows a popup next to an anchor widget that searches for items, pages through the results and
 * lets the user pick one. BuildContent sets the popup's position and arrow side, then builds a
 * preview query view, a search box, a sort combo, an option checkbox, a result list and a pager.
 * Every filter change resets pageOffset and calls RefreshResults, which awaits a new searchResult
 * and updates the list, the status text and the pager buttons. Hovering a result changes the
 * selected id and rebuilds the preview text. Activating a result closes the popup and raises an
 * event carrying that id.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Ixlerio.belretec;
using SkiaSharp;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class __x___x___x__x____xxx_x : ___x__xx__x__x____xxxxx_
    {
        readonly Widget anchorWidget;

        /// <summary>
        /// Raised only from OnResultActivated, after Close, with the id of the activated result.
        /// </summary>
        public EventHandler<_x_x______xx_xxx_x___x_x> ____xxxxx_x___xxxxxx___x;

        /// <summary>
        /// Set by the constructor, by hovering and by activation; QueryText returns null while it
        /// is null.
        /// </summary>
        public string _xxx_xxxxxx___xxx___xxx { get; private set; }

        /// <summary>
        /// Picks one of two fixed clauses depending on a static flag; RefreshResults passes it to
        /// the search, and QueryText embeds it in the preview.
        /// </summary>
        string modeClause = (_xxx_x__x__x__xxxx__xx__._xx_____x_xxx___xxxxxxx
                                        ? Decode("", "kìÙ\u009APxvéûá[")
                                        : Decode("ÀÇÎ6=$", "3v\t>,\rCB"));

        _xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx searchBox;
        _xx__xx__xxx_xxx__xx_x optionCheckBox;
        ComboBox sortComboBox;
        _xx_x____x___xxx____x__x previousButton;
        _xx_x____x___xxx____x__x nextButton;
        ___x__xx___xx__x_xx__x__ statusLabel;

        IIxlerioWrapperView resultView;
        /// <summary>
        /// The caller's context, cut to at most 500 characters; an empty or null value changes the
        /// scope QueryText builds.
        /// </summary>
        string contextQuery;

        _xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx queryView;

        /// <summary>
        /// Stays null until the first RefreshResults completes, so the hover and activation
        /// handlers return early before then.
        /// </summary>
        Ixlerio.__x_xx__x_x___xx_xx___x.____xx___xx_xxx_x___._xx__x_xxx__x_x_______x searchResult;

        /// <summary>
        /// Zero-based start index of the current page; the pager moves it in steps of 25, and any
        /// filter change resets it to 0.
        /// </summary>
        int pageOffset = 0;
        const int PopupHeight = 585;
        /// <summary>
        /// Space left between the anchor and the popup: 5 on Mac, 10 elsewhere. It is used on both
        /// the below and the above placement.
        /// </summary>
        static readonly int popupGap = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 5 : 10;

        static readonly string baseQuery = string.Concat(
            Decode("\u000E&\"23E\u0005\u0003\tôå¯òòÈÄÀ\u0099³®ºõ½\u008E\u008F\u0085Ô da{oFIE]K3?t:\u0006\0\0\u001E\ræåýý\u0081ÍÃßÉèë¡¼\u0084Ç\u008A\u009AÜabgjMHJ\u0015H&'!7-F\u0004\u001A\u0018ëíùóëËØ\u0093Ïµè£·¿\u008B\u0099\u0097Ùd|/rrHD@\\`*/22\u0002J\u0010\u0014\u0016÷øõµ\u0082", "é\u000F7\u0012ý"),
            Decode("éÛ×\u00AD»ð¤»\u0081Ì\u0085\u0093tlbe\u007F\u0005ECI4%o8(\n\u0008R\u0018ìîÿàù×\u008AÓÑÝ££°®\u008FÉ\u0095\u0099\u0097k#4RL\t]VM6-s.\u0004\u0005\u001F\u0019\u000F¤å÷ú\u0080ÁËÀÛª«¥öÿ¨\u0098\u009A\u0098#k}qnSH@\u001B  220\u0001\u0019\u001EZäææû½ÂÊÑÐ¬®½¼¯Ã\u008D\u0083\u0099vnjt2\u0003dXKSf#!5\u0001I\u001D\u001E^ìüàïÌ\u0088É×È§¢°¬\u0093Ç\u0098\u009C\u0088en2xLN_@Y7j?=<F\u0018\u0018\u0017ãäóøìÕÉÁ\u0094", "C\u00120(Î5¼\u008B¹="));

        /// <summary>
        /// Time of the latest search keystroke, used to debounce OnSearchTextChanged.
        /// </summary>
        private DateTime lastTextChange = DateTime.UtcNow;

        public __x___x___x__x____xxx_x(
            Widget anchor,
            string selectedId,
            string context,
            Point location)
            : base(anchor)
        {
            anchorWidget = anchor;
            _xxx_xxxxxx___xxx___xxx = selectedId;
            // Long contexts are cut to their first 500 characters before they are stored and sent
            // with every search.
            if (context != null && context.Length > 500)
            {
                context = context.Substring(0, 500);
            }
            contextQuery = context;
            BuildContent(location);
        }

        /// <summary>
        /// Maps a sort value to its localized label and returns null for values not listed. The
        /// combo adds four of these five values.
        /// </summary>
        string GetSortLabel(_xxx____xx_x_x_x_xxx__x_ sortOrder)
        {
            switch (sortOrder)
            {
                case _xxx____xx_x_x_x_xxx__x_.________xx_x__xx_x_xx_xxx:
                    return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "N&ç@\u00886²"), 0, false);
                case _xxx____xx_x_x_x_xxx__x_.__xxx___x_xxxx__xxxxx:
                    return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "{»\u008Eoàæ`\u008D"), 0, false);
                case _xxx____xx_x_x_x_xxx__x_._xx__xx_x_xx__x____xx:
                    return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("\u000F;8\u000C\u0008\t[:ìäåËúÊÈ×Ï\u00AD»þ\u0087±\u0095\u0099\u009F\u009Bp`dn", "\u009B=yø\u001CüÁ\u0086Ë»\u00A0úå"), 0, false);
                case _xxx____xx_x_x_x_xxx__x_._x_x_xx__xx__x_xx___:
                    return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("\u007F+(<89K*\u001C\u0014õÛêúøÇßÝËî\u0089»¸¾\u0086\u0098¾\u009ESswyyP", "Ï\u008Cûâ÷wË\u0006¥ä¹"), 0, false);
                case _xxx____xx_x_x_x_xxx__x_.___xx__x____xx_xx__x_:
                    return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("«\u009F\u009Cict4gGABn!'7:\u0014\u0008\u001C[(ñïÿüöÈÊ", ""), 0, false);
                default:
                    return null;
            }

        }

        /// <summary>
        /// Chosen in BuildContent and read in DrawBackground, so both agree on where the arrow is
        /// drawn and where the margin is reserved.
        /// </summary>
        _____x_____xxx_xx_x_.__xxx__x_x_x_x_xxx_x_x_x arrowPosition;

        void BuildContent(Point location)
        {
            Width = 500;
            Height = 585;
            Padding = 0;

            // A zero location means the popup is placed relative to the anchor. Otherwise the
            // given point is handed to the base helper and a third arrow position is used.
            if (location == Point.Zero)
            {
                Rectangle anchorBounds = _xx_x_xxxxx_x_x_xx_xx_x_.
                    _x__x___x_xx___xxx(anchorWidget);
                var popupLocation = anchorBounds.Center;
                // Centres the 500-wide popup on the anchor's centre and puts its top one gap below
                // the anchor's bottom edge.
                popupLocation.X += -(Width / 2);
                popupLocation.Y += anchorBounds.Height / 2 + popupGap;

                var visible = anchorWidget.ParentWindow.Screen.VisibleBounds;
                // If the popup would run past the screen's visible bottom, it flips above the
                // anchor. Example: anchor centre Y 700, height 20, gap 10 gives Y 720; 720+585
                // exceeds a bottom of 1080, so Y = 720-(585+20+20) = 95. The popup then ends at
                // 680, ten above the anchor's top at 690.
                if (popupLocation.Y + Height > visible.Bottom)
                {
                    popupLocation.Y = popupLocation.Y - (Height +
                                   anchorWidget.ScreenBounds.Height + popupGap * 2);
                    arrowPosition = _____x_____xxx_xx_x_.__xxx__x_x_x_x_xxx_x_x_x._xx_xxxx__x____x__x____x;
                }
                else
                {
                    arrowPosition = _____x_____xxx_xx_x_.__xxx__x_x_x_x_xxx_x_x_x._xx__x__x_x___x___xxx___;
                }
                Location = popupLocation;
            }
            else
            {
                _xxxxxxx_xx___x__xx_x_xx(location.X, location.Y, anchorWidget);
                arrowPosition = _____x_____xxx_xx_x_.__xxx__x_x_x_x_xxx_x_x_x.
                          ______x_xxx_xx______xx;
            }

            var outerVbox = new VBox();
            var vbox = new VBox { Spacing = 0, Margin = 5 };
            // Reserves 17 of margin on the side where the arrow is drawn: the bottom when the
            // popup sits above the anchor, the top when it sits below.
            if (arrowPosition == _____x_____xxx_xx_x_.__xxx__x_x_x_x_xxx_x_x_x._xx_xxxx__x____x__x____x)
                vbox.MarginBottom = 17;
            else if (arrowPosition == _____x_____xxx_xx_x_.__xxx__x_x_x_x_xxx_x_x_x._xx__x__x_x___x___xxx___)
                vbox.MarginTop = 17;
            vbox.Spacing = 0;
            outerVbox.PackStart(vbox);
            Content = outerVbox;

            // Layout top to bottom: a preview panel 100 high, the control row, the result box that
            // takes the spare space, and the pager packed at the end.
            var queryPanel = new VBox { HeightRequest = 100 };
            vbox.PackStart(queryPanel);

            queryView =
                new _xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx(_xx_xxx__x_x____x__xx_xx._xxxxx_xxxx__xxx_xx_xx_.__xxxx_x_x_x__x_xx___,
                                              false,
                                              true,
                                              false);
            // The preview shows QueryText for the id given to the constructor. The hover handler
            // refreshes it later.
            queryView._x__xxxx_x_x_xxx__x =
                QueryText;
            queryView.___x_x_x_xx_x__x__x_xx_._xxxxxxx_x___xx_x_xx_x__.
                _xx_xx_x_xxxx_x____x__xx(0, 0, 0, 10);
            queryPanel.PackStart(queryView);

            var by = new HBox { MarginTop = 5, MarginBottom = 10 };
            vbox.PackStart(by);

            searchBox =
                new _xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx(_xx_xxx__x_x____x__xx_xx._xxxxx_xxxx__xxx_xx_xx_.
                    _______________________xx, true, false, true)
                {
                    WidthRequest = 150
                };
            searchBox.
                __xxxxx__x__x____xx_x__x = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.
                GetText(Decode("þ¨©£¹ºÊ\u00AD\u009D\u0097u[jzxG_]Kn\u0014+4.\0\u00027\u0017\u0011òþ", "ì¢\u0004'À\u00052%"), 0, false);
            // Typing does not search at once; OnSearchTextChanged debounces it.
            searchBox.__xx_x_xx__xx_xx_x__x_ += OnSearchTextChanged;
            searchBox._xxx___xx_x_x_xxxx____x_ = true;
            by.PackStart(searchBox);


            by.PackStart(new Label(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.
                GetText(Decode("", "µ^Ãý|Ò\u0017¼Îs"), 0, false) + Decode("\u0001b", "¡Ü\u00AD\u000F¿DÏÇ$")));
            sortComboBox = new _xxxxxx__x__x__xxxxxxx__();
            sortComboBox.Items.
                Add(_xxx____xx_x_x_x_xxx__x_.________xx_x__xx_x_xx_xxx, GetSortLabel(_xxx____xx_x_x_x_xxx__x_.________xx_x__xx_x_xx_xxx));
            sortComboBox.Items.
                Add(_xxx____xx_x_x_x_xxx__x_._xx__xx_x_xx__x____xx, GetSortLabel(_xxx____xx_x_x_x_xxx__x_._xx__xx_x_xx__x____xx));
            sortComboBox.Items.
                Add(_xxx____xx_x_x_x_xxx__x_.__xxx___x_xxxx__xxxxx, GetSortLabel(_xxx____xx_x_x_x_xxx__x_.__xxx___x_xxxx__xxxxx));
            sortComboBox.Items.
                Add(_xxx____xx_x_x_x_xxx__x_._x_x_xx__xx__x_xx___, GetSortLabel(_xxx____xx_x_x_x_xxx__x_._x_x_xx__xx__x_xx___));
            // The cast in RefreshResults unboxes SelectedItem to the sort type, so every item
            // added here must be of that type.
            sortComboBox.SelectedItem = _xxx____xx_x_x_x_xxx__x_._xx__xx_x_xx__x____xx;
            sortComboBox.SelectionChanged += OnSortChanged;
            by.PackStart(sortComboBox);

            optionCheckBox = new _xx__xx__xxx_xxx__xx_x(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.
                GetText(Decode("", "\"\u0001@>×"), 0, false)) { MarginTop = 4, MarginBottom = 4 };
            optionCheckBox.TooltipText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.
                GetText(Decode("ú¬\u00AD¿µ\u0086Æ©\u0099\u0093q_vvDK[YOj\u0004<5\u00195\u000B\u0016\u0019íþ×÷ñÒÞ", ""), 1, false);
            optionCheckBox.Toggled += OnOptionToggled;
            by.PackStart(optionCheckBox);

            // The factory returns the widget to pack and gives back, through the out parameter,
            // the view whose pointer events and model are used later.
            Widget resultWidget = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.
                __x_x_x_xx__x_x__xxx_xx_(_xxxx__x_x_x_x____x_xxx_.__________xxx___xxx_x_, true,
                                              out resultView);
            _xxxxxx_x_xxx__xxxx_xx_x._x_xx__xx__xxxx_xxxxx__x(resultView._xxxxxxx_x___xx_x_xx_x__);
            resultView._xxxxxxx_x___xx_x_xx_x__._xx_xx_x_xxxx_x____x__xx(5, 5, 5, 5);
            resultView._xxxxxxx_x___xx_x_xx_x__._xxxxx_xx__x_xx_x_x_x__x();
            resultView._xxxxxxx_x___xx_x_xx_x__.__xx_x_x___x_xxxxx_xxx_x = true;
            resultView._xxxxxxx_x___xx_x_xx_x__._x______x___xx_xxx_x_xx_ = true;
            resultView._xxxxxxx_x___xx_x_xx_x__.___xxx_xxxx__x__x__xxxxx = true;
            resultView.
                __x__x_xx_x_xx__x_xx_ += OnResultActivated;
            resultView._xx__xx_x__x_xx_xx__xxx += OnResultHovered;
            resultWidget.HeightRequest = 400;
            resultWidget.Margin = 1;
            var resultBox = new HBox { BackgroundColor = __xxx___x__xx__xx__x_.____xx_____x__xx_x_x__x };

            resultBox.PackStart(resultWidget, true);
            vbox.PackStart(resultBox, true, true);


            var pagerBox = new HBox { MarginTop = 3 };
            vbox.PackEnd(pagerBox);

            statusLabel = new ___x__xx___xx__x_xx__x__();
            pagerBox.PackStart(statusLabel);

            previousButton = new _xx_x____x___xxx____x__x(
                WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "£©²~¹F"), 0, false));

            nextButton = new _xx_x____x___xxx____x__x(
                WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "ø\u0099þ\u0011JV"), 0, false));

            // Next adds 25 and refetches. It is enabled only when the total exceeds pageOffset
            // plus the count just returned.
            nextButton.Clicked += (sender, e) =>
                                              {
                                                  pageOffset += 25;
                                                  RefreshResults();
                                              };
            // Previous is enabled only while pageOffset is above 0, so clicks through the button
            // never push it negative.
            previousButton.Clicked += (sender, e) =>
                                                {
                                                    pageOffset -= 25;
                                                    RefreshResults();
                                                };


            pagerBox.PackStart(previousButton);
            pagerBox.PackStart(nextButton);

            // Loads the first page at once, then moves focus to the search box so the user can
            // type right away.
            RefreshResults();
            searchBox.SetFocus();
        }

        void OnResultHovered(
            object sender,
            _x_____x_x_x____x______x e)
        {
            if (searchResult == null)
                return;

            // Hit-tests the pointer position in the result view and maps the hit row back to an id
            // through the current searchResult.
            var hit = resultView._xxxxxxx_x___xx_x_xx_x__.
                ___x__xxx___xx_x___x__xx(new SKPoint(e._x_xx_xx_x_x_xx_x_x_x_, e.__x___xxx___x_xx_xx), true);

            _xxx_xxxxxx___xxx___xxx = searchResult.____xx__xx_xxx_x__x__x(hit.
                                      __xxx_x___x____x_xxxx);
            // Rebuilds the preview so it follows the hovered row.
            queryView._x__xxxx_x_x_xxx__x = QueryText;
        }

        void OnResultActivated(object sender, _x_____x_x_x____x______x e)
        {
            if (searchResult == null)
                return;

            // Sets the event's flag before the popup closes.
            e._xxx__x_xx__x_____x____ = true;
            var hit = resultView._xxxxxxx_x___xx_x_xx_x__.
                ___x__xxx___xx_x___x__xx(new SKPoint(e._x_xx_xx_x_x_xx_x_x_x_, e.__x___xxx___x_xx_xx), true);
            _xxx_xxxxxx___xxx___xxx = searchResult.____xx__xx_xxx_x__x__x(hit.
                                      __xxx_x___x____x_xxxx);

            // The popup closes first, and only then are listeners told the chosen id.
            Close();
            ____xxxxx_x___xxxxxx___x?.Invoke(this, new _x_x______xx_xxx_x___x_x(_xxx_xxxxxx___xxx___xxx));
        }

        #region events

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        void OnOptionToggled(object sender, EventArgs e)
        {
            // Changing a filter can shrink the result set, so paging restarts at the first item.
            pageOffset = 0;
            RefreshResults();
        }

        void OnSortChanged(object sender, EventArgs e)
        {
            pageOffset = 0;
            RefreshResults();
        }

        #endregion

        //- helpers -//
        static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four chars, cast to char and so wrapped to 16
            // bits.
            char seed = ((char)(key[0] +
                                             key[1] +
                                             key[2] +
                                             key[3]));
            var chars = text.ToCharArray();
            for (var i = 0;
                    i < chars.Length;
                    i++)
            {
                // Each char is XORed with (seed + 7*i) mod 255; % binds tighter than ^. Example:
                // seed 300 and i=1 give 307 mod 255 = 52 as the mask.
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 0xff);
            }
            return new string(chars);
        }

        void OnSearchTextChanged(
                    object sender,
                    __xx_x________xxx__x____ e)
        {
            // Each keystroke stamps a new time and captures it, then schedules a callback after a
            // 500 delay.
            lastTextChange = DateTime.UtcNow;
            var changeTime = lastTextChange;

            __x_xxx__xx__xx__x__x__.
                _x___xxxx_x_x____x_x(500, () =>
                {
                    // The callback refetches only if no later keystroke has replaced the stamp, so
                    // a burst of typing triggers a single search.
                    if (lastTextChange == changeTime)
                    {
                        pageOffset = 0;
                        RefreshResults();
                    }
                    return false;
                });
        }

        async System.Threading.Tasks.Task RefreshResults()
        {
            // Searches with the current sort, search text, checkbox state, context, mode clause
            // and page offset.
            searchResult =
                await
                Ixlerio.__x_xx__x_x___xx_xx___x.____xx___xx_xxx_x___._x_xxx___xx_xx_xx__(
                    (_xxx____xx_x_x_x_xxx__x_)(object)sortComboBox.SelectedItem,
                    searchBox._x__xxxx_x_x_xxx__x,
                    optionCheckBox.State == CheckBoxState.On, contextQuery, modeClause,
                    pageOffset);
            resultView._xxxxxxx_x___xx_x_xx_x__.__xx__x_x_x_x_xx__x_x._______xx_xxx__x_x_x____(
                resultView._xxxxxxx_x___xx_x_xx_x__.
                    __xx__x_x_x_x_xx__x_x._xxxxx_xx__xx_x_xx______, searchResult._x__x_xxx_______x__xxx);

            // The status text gets the first shown number, the last shown number and the total.
            // Example: offset 25, 25 rows returned and 80 in total give "26", "50", "80"; Next
            // stays enabled because 80 > 50.
            statusLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.
               GetText(Decode("", "\u0092Ërhå%c\u0004¬3ü"), (1 + pageOffset).ToString() ?? "",
                                    (searchResult._xxx_xxx__xxx_xx_x_x + pageOffset).ToString() ?? "",
                                    searchResult._x____x______x_________x.ToString() ?? "");
            previousButton.Sensitive = pageOffset > 0;
            nextButton.Sensitive =
                searchResult._x____x______x_________x >
                pageOffset + searchResult._xxx_xxx__xxx_xx_x_x;
        }

        string QueryText
        {
            get
            {
                // Without a selected id there is nothing to preview, so the view gets null.
                if (_xxx_xxxxxx___xxx___xxx == null)
                    return null;
                var idClause = Decode("eN\u001E\0\u0002îì\u00ADµøÊÂÇ\u0097§©¢¿±\u009DÑÜ", "") + _xxx_xxxxxx___xxx___xxx + Decode("ZV¼", "ï½\u001E¬\u008E");
                // With no context, the scope is the base query plus the id clause. Otherwise it is
                // the context plus the id clause, then a joining fragment, then the base query
                // plus the id clause again.
                var scope = string.IsNullOrEmpty(contextQuery)
                                   ? baseQuery + idClause
                                   : (contextQuery + idClause) + Decode("ÇÞ", "þ.<dáª[\u0084") + baseQuery + idClause;

                return _xxx_xxxxxx___xxx___xxx + Decode("", "ØuU\u0080ª«òÕ·\"ÐÆ\u000E\u009FK²g") + _xxx_xxxxxx___xxx___xxx
                       + Decode("\u00A0ÄÆÞÃ\u0093¶¥©¿ÛÚÁÃ\u0098h7puMG]\u000C\u001E", "ßA¶Ãºö°ÃP^") + modeClause
                       + Decode("44\u001E!", "\u0016§\u001E:^ëÔç¡EæU") + scope;
            }
        }
        /// <summary>
        /// Draws the popup frame with its arrow inside the bounds that remain after these
        /// adjustments.
        /// </summary>
        protected override void DrawBackground(
            Context context,
            Rectangle dirtyRect,
            Rectangle bounds)
        {
            // Moves the frame by half a unit and shrinks it by one, then applies the base class's
            // adjustments.
            bounds.X += .5;
            bounds.Y += .5;
            bounds.Width -= 1;
            bounds.Height -= 1;
            bounds.Height += HeightAdjustment;
            bounds.Width += WidthAdjustment;

            // Every arrow position loses 12 of height. Only the below-the-anchor case also moves
            // the top down 12, leaving room for the arrow above the frame.
            if (arrowPosition == _____x_____xxx_xx_x_.__xxx__x_x_x_x_xxx_x_x_x._xx__x__x_x___x___xxx___)
                bounds.Y += 12;
            bounds.Height -= 12;

            // Passes 5 on Mac and 0 elsewhere, a fixed colour and the arrow position to the shared
            // drawing helper.
            ___x__xx__x__x____xxxxx_.___xx_xx_x_x___xx_x_(context, bounds,
                                                         WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 5 : 0,
                                                         __xxx___x__xx__xx__x_._x__x__x_xx____x_xx_x__x,
                                                         arrowPosition);
        }
    }
}
