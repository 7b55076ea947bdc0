/*
 * Shows a popup next to an anchor widget with a paged list of result nodes for a text selection,
 * and reports the node the user clicks. The user can filter the list with a query, a mode and a
 * checkbox. The constructor stores the anchor, topic and shortened context, then builds the
 * layout, placing the popup below or above its anchor and recording which side needs room for the
 * arrow. Each change of query, mode, checkbox or page goes through RefreshResults, which fetches
 * the current page into _result and updates the view, the page label and the paging buttons.
 * Moving the mouse over a node updates Topic and the prompt text; clicking closes the popup and
 * raises NodeChosen.
 */
using SkiaSharp;
using System;
using System.Threading.Tasks;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.__xx____x__xx_xxxxx__x_x;
using WelreLio.___xxxx_x_xx___xxxx_x_x;
using Ixlerio;
using Ixlerio.______xxxx_xx__xx_x____;
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using Ixlerio._xx_x_xx____x_xxxx___x_;
using Xwt;
using Xwt.Drawing;
using WelreLio.___xxxxxx_xx___x_x____x_x.__x_xxx_xxxx_xxx_xx_x___x;
using WelreLio.___x_xxx_xx_xx_xxx_x._x_xx_x_x_xxxxxxxx__xx___x__xxx;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    /// <summary>
    /// Carries the topic of the node the user clicked to NodeChosen subscribers.
    /// </summary>
    public class NodeChosenEventArgs : EventArgs
    {
        public readonly string Name;

        public NodeChosenEventArgs(string name)
        {
            Name = name;
        }
    }

    public class TextSelectionPopup : __xx_xx_xxxxxxx_____xx_x
    {
        private Widget _anchor;

        /// <summary>
        /// Chosen once in BuildContent and read again when the frame is drawn, so the body margins
        /// and the painted arrow strip stay on the same side.
        /// </summary>
        private _x__xxx_xx____xx__x__x.__xxx_x____xx_xxxxxx___ _arrowPosition;

        public EventHandler<NodeChosenEventArgs> NodeChosen;

        /// <summary>
        /// Holds at most 500 characters, because the constructor cuts longer input, and may be
        /// null.
        /// </summary>
        private string _contextText;

        private ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_ _promptEditor;
        private ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_ _queryEditor;

        private ComboBox _modeCombo;

        private __xx_x_x__x__x_x___xxx_ _includeOldNodesCheck;

        private IIxlerioWrapperView _wrapperView;
        private Label _pageLabel;
        private Button _previousButton;
        private Button _nextButton;

        /// <summary>
        /// Index of the first result on the current page. The paging buttons move it in steps of
        /// 25, and any change of filter resets it to 0.
        /// </summary>
        private int _offset = 0;

        private const int PopupHeight = 585;

        /// <summary>
        /// Latest page returned by RefreshResults. It stays null until the first fetch finishes, so
        /// the mouse handlers check it before hit testing.
        /// </summary>
        private _xx_x__xxxx__x_xx_xxx_x.__x__x_x___xx_x_x_xxxxx _result;

        public string Topic { get; private set; }

        private string _promptQualifier = __x__x____xx__x___x___xx._x_x_xx___x___x_xxxx__ ? Decode("", "ù«\u0013\u0018_ÉþÛg¹ôã\u000F\n^") : Decode("\u0007\u000Eu|cj", "");

        /// <summary>
        /// Time of the latest query edit. A delayed refresh compares it with its own captured copy
        /// to find out whether a newer edit came later.
        /// </summary>
        private DateTime _lastEditTime = System.DateTime.UtcNow;

        public TextSelectionPopup(Widget anchor, string topic, string contextText, 
            Point location)
            : base(anchor)
        {
            _anchor = anchor;
            Topic = topic;

            // A null context is kept as null. Only non-null text longer than 500 characters is cut
            // to its first 500 characters.
            if (contextText != null)
                if (contextText.Length > 500)
                    contextText = contextText.Substring(0, 500);

            _contextText = contextText;

            BuildContent(location);
        }

        /// <summary>
        /// Returns a localized title for each mode offered in the combo and for Move, and null for
        /// any other value.
        /// </summary>
        private string GetModeTitle(Ixlerio._xx___xx_x_xxx___x_x mode)
        {
            switch (mode)
            {
                case Ixlerio._xx___xx_x_xxx___x_x.Info:
                    return _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("\u00173\0\u0004\0\u0011SÂäüíóÂÂÐß·¥£ö\u009E\u008A\u009D\u009C\u009Aaoeq|GAXB", "®³Î\""), 0, false);
                case Ixlerio._xx___xx_x_xxx___x_x.Translate:
                    return _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("MyvrJK\u001D|.&;\u00058\u0008\u000E\u0011\rïõ\u00A0ÛùÔÏÂÌù¯¿§¯", "Ô\u001Bi¯Ï¸\u0084E"), 0, false);
                case Ixlerio._xx___xx_x_xxx___x_x.XmlGenerate:
                    return _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("2\u0014åçýþ\u008EáÁÛÈ\u0090¯½½¼\u0092\u0082\u0086ÕSeamsG_]O;", ""), 0, false);
                case Ixlerio._xx___xx_x_xxx___x_x.Correct:
                    return _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("øª«½·¸È«\u009B\u0095wYttzEY[Il\u0007%:<\0\u001E<\u001CÒüöúø×", "¹\\\u0084\"ý×"), 0, false);
                case Ixlerio._xx___xx_x_xxx___x_x.Move:
                    return _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("YMJ^V'i\u0008:2\u00179\u0014\u0014\u001Aåùûé\u008CýÂÒÐ¡¥½½", ""), 0, false);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Must run after the constructor has set _anchor, Topic and _contextText, because
        /// positioning and the first prompt and refresh read them.
        /// </summary>
        void BuildContent(Point location)
        {
            Width = 500;
            Height = PopupHeight;

            Padding = 0;

            // Point.Zero means the caller gave no location, so the popup is centred under the
            // anchor, or flipped above it if it would run past the bottom of the screen.
            if (location == Point.Zero)
            {
                var anchorBounds = _x_xxxxxxxx___x__x_x___x.__xx_x_x__x_xxxxx__x____(_anchor);

                var position = anchorBounds.Center;
                // Shifts the popup left by half its width (250 for a width of 500) so it sits
                // centred on the anchor.
                position.X += -Width / 2;
                position.Y += anchorBounds.Height / 2
                    + ArrowGap;

                var screenBounds = _anchor.ParentWindow.Screen.VisibleBounds;

                // Example with ArrowGap 10, an anchor centred at Y 700 and 20 high, and a screen
                // bottom at 800: Y starts at 720, and 720 + 585 passes 800. So Y becomes 720 -
                // (585 + 20 + 20) = 95. The popup then spans 95 to 680, ending 10 above the anchor
                // top at 690.
                if (position.Y + Height > screenBounds.Bottom)
                {
                    position.Y = (position.Y - (Height + _anchor.ScreenBounds.Height + ArrowGap * 2));
                    _arrowPosition = _x__xxx_xx____xx__x__x.__xxx_x____xx_xxxxxx___._xxx_x__x__x_xxxxx__xx_;
                }
                else
                    _arrowPosition = _x__xxx_xx____xx__x__x.__xxx_x____xx_xxxxxx___._xx___xxxx_xxxxxxxx_;

                Location = position;
            }
            else
            {
                // With an explicit location the popup is placed there, and the third arrow value
                // is used, which adds no extra body margin.
                _x_x__xx_____xx_xx_x(location.X, location.Y, _anchor);
                _arrowPosition = _x__xxx_xx____xx__x__x.__xxx_x____xx_xxxxxx___._xx_xxxx_x_xx_x__xxxx__x;
            }

            var root = new VBox();
            Content = root;

            var body = new VBox { Spacing = 0, Margin = 5 };
            // The 17-unit margin keeps the content clear of the arrow strip: at the bottom when
            // the popup was flipped above the anchor, at the top when it sits below.
            if (_arrowPosition == _x__xxx_xx____xx__x__x.__xxx_x____xx_xxxxxx___._xxx_x__x__x_xxxxx__xx_)
                body.MarginBottom = 17;
            else if (_arrowPosition == _x__xxx_xx____xx__x__x.__xxx_x____xx_xxxxxx___._xx___xxxx_xxxxxxxx_)
                body.MarginTop = 17;

            body.Spacing = 0;
            root.PackStart(body);

            var promptBox = new VBox { HeightRequest = 100 };
            body.PackStart(promptBox);

            _promptEditor = new ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._______x__x__xx_x_x_x___.MultiLine, false, true, 
                false);
            // Prompt returns null while Topic is null.
            _promptEditor.___xx__x___x___x_xxx__xx = Prompt;
            _promptEditor.___x_x_xxx_xx_xx_xxx_x.__x__xx_xxxxxx__xx___x_.___x_____xx_xxxxx_x__xxx(0, 0, 0, 10);
            promptBox.PackStart(_promptEditor);

            var toolbar = new HBox { MarginTop = 5, MarginBottom = 10 };
            body.PackStart(toolbar);

            _queryEditor = new ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._______x__x__xx_x_x_x___.SingleLine, true, 
                false, true)
            {
                WidthRequest = 150
            };
            _queryEditor._xx__xxx__xxx_x_x_xx___ = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("t^_)#4t'\u0007\u0001\u0002.áç÷úÔÈÜ\u009Bï¦«£»·\u00A0\u0082\u009A\u008Fp", ""), 0, false);
            // Typing does not refresh at once. OnQueryChanged waits 500 and drops the refresh if
            // another edit came in.
            _queryEditor.__xx_x____x___x_x_xxx___ += OnQueryChanged;
            _queryEditor._x_xx_x_x_xxxxx_x_x_xxx = true;
            toolbar.PackStart(_queryEditor);

            toolbar.PackStart(new __xx____x__x_x_xx___x_(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", ""), 0, false) + Decode("\u0096\u0093", "1!¢·g")));

            _modeCombo = new ______xx_xx_x____x_x_xxx();
            _modeCombo.Items.Add(Ixlerio._xx___xx_x_xxx___x_x.Info, GetModeTitle(Ixlerio._xx___xx_x_xxx___x_x.Info));
            _modeCombo.Items.Add(Ixlerio._xx___xx_x_xxx___x_x.XmlGenerate, GetModeTitle(Ixlerio._xx___xx_x_xxx___x_x.XmlGenerate));
            _modeCombo.Items.Add(Ixlerio._xx___xx_x_xxx___x_x.Translate, GetModeTitle(Ixlerio._xx___xx_x_xxx___x_x.Translate));
            _modeCombo.Items.Add(Ixlerio._xx___xx_x_xxx___x_x.Correct, GetModeTitle(Ixlerio._xx___xx_x_xxx___x_x.Correct));
            // XmlGenerate is the starting mode, so the first RefreshResults in this method uses
            // it.
            _modeCombo.SelectedItem = Ixlerio._xx___xx_x_xxx___x_x.XmlGenerate;
            _modeCombo.SelectionChanged += OnModeChanged;
            toolbar.PackStart(_modeCombo);

            _includeOldNodesCheck = new __xx_x_x__x__x_x___xxx_(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "\u000BU\u0001Éë}·\u0086"), 0, false))
            {
                MarginTop = 4,
                MarginBottom = 4,
            };
            _includeOldNodesCheck.TooltipText = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "'§æZ\u0008zë_û"), 1, false);
            _includeOldNodesCheck.Toggled += OnIncludeOldNodesToggled;
            toolbar.PackStart(_includeOldNodesCheck);

            Widget view = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxxxx__xxxx__x_xx_x_xx(Ixlerio._xx_xxx__x_xxxxx__x__x__.Preview, true, out _wrapperView);
            _x_x_____x___x_x____x__._x__xxxx_____xx___x___xx(_wrapperView.__x__xx_xxxxxx__xx___x_);
            _wrapperView.__x__xx_xxxxxx__xx___x_.___x_____xx_xxxxx_x__xxx(5, 5, 5, 5);
            _wrapperView.__x__xx_xxxxxx__xx___x_.__xx__x_x__x___xx_xxx_xx();
            _wrapperView.__x__xx_xxxxxx__xx___x_._xx_x___xxxx____x_xx___ = true;
            _wrapperView.__x__xx_xxxxxx__xx___x_.__xxxxx_x___xxxxxxx__x_x = true;
            _wrapperView.__x__xx_xxxxxx__xx___x_._xx_x___xx_xxxxx_x_x___x = true;
            // Both handlers hit test the same view: a click chooses a node, and a mouse move only
            // previews its prompt.
            _wrapperView._x________x_xxxx_xxxxx__ += OnViewClicked;
            _wrapperView.__x___xx_x______x_xx_x__ += OnViewMouseMoved;
            view.HeightRequest = 400;
            view.Margin = 1;

            var viewHost = new HBox { BackgroundColor = __xx___x____x_x__xx_x_.__xx_x___xx_xxx_xx_x__xx };
            viewHost.PackStart(view, true);
            body.PackStart(viewHost, true, true);

            var footer = new HBox { MarginTop = 3 };
            body.PackEnd(footer);

            _pageLabel = new __xx____x__x_x_xx___x_();
            footer.PackStart(_pageLabel);

            _previousButton = new ___xx__x_xxx_xx_x_x_xx_x(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("éÝÚ®¦·ù\u0098\u008A\u0082\u0087©geutjJ^\u001Dj3-9", ""), 0, false));
            _nextButton = new ___xx__x_xxx_xx_x_x_xx_x(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "(\u001Dþ6}\u0014Ü"), 0, false));
            // Each button moves by one page of 25 results. Previous is enabled only while _offset
            // is above 0, so the offset does not go below zero through the buttons.
            _nextButton.Clicked += (sender, e) =>
            {
                _offset += 25;
                RefreshResults();
            };
            _previousButton.Clicked += (sender, e) =>
            {
                _offset -= 25;
                RefreshResults();
            };
            footer.PackStart(_previousButton);
            footer.PackStart(_nextButton);

            // Loads the first page right away so the popup opens with results, then focuses the
            // query box for typing.
            RefreshResults();
            _queryEditor.SetFocus();
        }

        void OnViewMouseMoved(object sender, __xxxxx___x__xx_xxx__x__ e)
        {
            // Until the first fetch sets _result there is nothing to hit test, so mouse moves are
            // ignored.
            if (_result == null) return;

            _____xx___xxxxxxx_x_xx__ hit = _wrapperView.__x__xx_xxxxxx__xx___x_.__xx_x__xxx_x_xx__xx_x_(
                new SKPoint(
                    e._x__xxx_xx_____x_xxx___,
                    e._x_______x_x_xxxxx_x_x
                ), true);

            // Hovering changes Topic to the node under the pointer and rebuilds the prompt, so the
            // prompt editor follows the mouse.
            Topic = _result.____x_x__xx_xx__x___x_xx(hit.__xx____xx______x__x____);

            _promptEditor.___xx__x___x___x_xxx__xx = Prompt;
        }

        /// <summary>
        /// Builds a seed from the sum of the first four key characters. It XORs each character with
        /// (seed + i * 7) % 255, because % binds tighter than ^. With a seed of 100, the first
        /// character is XORed with 100 and the second with 107. XOR is its own inverse, so the same
        /// call turns output back into input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        void OnViewClicked(object sender, __xxxxx___x__xx_xxx__x__ e)
        {
            // A click before any results have loaded does nothing and leaves the event unhandled.
            if (_result == null) return;

            // Marks the click as handled so the view does not process it further.
            e._xx_x__xxxx__xxxx__xx_x_ = true;

            _____xx___xxxxxxx_x_xx__ hit = _wrapperView.__x__xx_xxxxxx__xx___x_.__xx_x__xxx_x_xx__xx_x_(
                new SKPoint(
                    e._x__xxx_xx_____x_xxx___,
                    e._x_______x_x_xxxxx_x_x
                ), true);

            Topic = _result.____x_x__xx_xx__x___x_xx(hit.__xx____xx______x__x____);

            // The popup closes before NodeChosen fires, so subscribers see it already closed and
            // get the final Topic.
            base.Close();

            NodeChosen?.Invoke(this, new NodeChosenEventArgs(Topic));
        }

        void OnIncludeOldNodesToggled(object sender, EventArgs e)
        {
            // A change of filter makes the old page position meaningless, so paging starts again
            // at the first result.
            _offset = 0;
            RefreshResults();
        }

        void OnModeChanged(object sender, EventArgs e)
        {
            _offset = 0;
            RefreshResults();
        }

        void OnQueryChanged(object sender, Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.__xxxx__x_xxx____x e)
        {
            _lastEditTime = DateTime.UtcNow;
            var editTime = _lastEditTime;
            // Captures this edit's time. When the delayed lambda runs it refreshes only if
            // _lastEditTime is unchanged, so a burst of keystrokes leads to a single fetch for the
            // last one.
            _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(500, () =>
            {
                if (_lastEditTime == editTime)
                {
                    _offset = 0;
                    RefreshResults();
                }
                return false;
            });
        }

        /// <summary>
        /// Builds the request from the current mode, query text, checkbox state, context, qualifier
        /// and offset. The view and the paging controls are updated only after the fetch completes.
        /// </summary>
        async Task RefreshResults()
        {
            _result = await _xx_x__xxxx__x_xx_xxx_x.__xxx___xx__xx___x_xx_xx(((Ixlerio._xx___xx_x_xxx___x_x)_modeCombo.SelectedItem), _queryEditor.___xx__x___x___x_xxx__xx,
                _includeOldNodesCheck.State == CheckBoxState.On, _contextText, _promptQualifier, _offset);
            _wrapperView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._xxxxx_x______x___x_xx__(_wrapperView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._xx__x_xxxx_x_x_xxx__x_, _result.__x_x__xxx__xxx___x_xx_x);

            // The label gets the first and last shown positions and the total. For example, with
            // _offset 25, 25 results on the page and a total of 60, it gets 26, 50 and 60.
            _pageLabel.Text = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", ""), new[]
                    {
                        (1 + _offset).ToString(),
                        (_result.__xxx_x__x_xx_xxx_x_x_xx + _offset).ToString(),
                        _result.___xxx___x_xx______x_x_.ToString()
                    });

            _previousButton.Sensitive = _offset > 0;
            // Next is enabled only while results remain past this page. In the example above, 60 >
            // 25 + 25, so Next stays enabled.
            _nextButton.Sensitive = _result.___xxx___x_xx______x_x_ > (_offset + _result.__xxx_x__x_xx_xxx_x_x_xx);
        }

        /// <summary>
        /// Built from Topic, a quoted copy of Topic, _promptQualifier and a context part. With no
        /// context text, the context part is DefaultContext followed by the quoted topic. Otherwise
        /// the given text and its quoted topic come first, then a separator and the same default
        /// part.
        /// </summary>
        private string Prompt
        {
            get
            {
                if (Topic == null) return null;

                var quotedTopic = Decode("ëð¬\u0092\u0094\u0098\u009E>(wwqR\0RZ/ <.dK", "\u0083Ù«È|")
                    + Topic
                    + Decode("TT¾", "éTqÆ");

                var context = string.IsNullOrEmpty(_contextText)
                    ? DefaultContext + quotedTopic
                    : _contextText + quotedTopic + Decode("\u0018\u0013", "w\u0013»ËIf¥") + DefaultContext + quotedTopic;

                return Topic
                    + Decode("ÖÛ\u0089vp|r#\u0007J\\T5e)70\r\u0007\u000BC®", "\u00949À^\u0090P")
                    + Topic
                    + Decode("", "^'#\u0093zö1Úãí")
                    + _promptQualifier
                    + Decode("fbhS", "«P#%¡")
                    + context;
            }
        }

        /// <summary>
        /// The gap between anchor and popup depends on the same flag that decides the corner value
        /// passed when drawing.
        /// </summary>
        static readonly int ArrowGap = WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 5 : 10;

        static readonly string DefaultContext = Decode("zR6.?y\t\u0017\u001D\0\u0011£îþôðÔ\u008DÇÒ¶é±º»\u0091ÀÓ\u0099mgcr}QIGO3h.24\u0014\u0002\u0001\u001AéééµùÏÃÅ\u0094\u009Fµ¨°û\u0086\u0086Ð\u0092\u0097s~ytF\tDRS5#!z\u0008\u0006\u000C\u001F\u0019íïç÷Ô\u0087ÛÁ\u009C¯«³·\u00AD\u0083Í\u0091\u008F#n~tpTH\u0014V#.>6~\u0004\0\u001A\u000Bôé¡¶", "v\u00994ñ\u0001¬")
            + Decode("l@ZR6k!<\u0004G\u0018\u001C\næøãù¿ÏÝÇÎ¯é¾¢°\u0086Ì\u0092\u0096kxerj\u0005NZX$&+#0D\u000E\u001C\u0010í©®Üò\u0083ÇÐËÌ§í\u00A0¾\u008F\u0099\u009F\u0085Þhhw;DLEPW$8}z/\u001D\u0001\u0015]åçûèÕÂÚ\u0095Þª¨´¶»\u0093\u0080Ô\u009Emc|8yGN]W+:9$~\u0002\u001E\u0012\u000Cèìî¸½êÂÁÕà©»»¿Ã\u0087\u0098Øiw}`q\u0003LPM\\//!(B\u001F\u0019\u0003\u001Fà¬òöÈÙÚÓÉä¥·ºÀ\u0092\u0082\u0099\u009Dih}kPB\\\u001B", "ânÉ\r9Rï/[^3Kàï");

        protected override void __xxx___xx_______x_x_x(Context ctx, Rectangle dirtyRect, Rectangle bounds)
        {
            // The half-unit shift and one-unit shrink keep a one-unit outline inside the widget's
            // bounds.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;

            bounds.Height += __x__x_x_____x_x__x__x_;
            bounds.Width += _______xxx_xx___x_xxx_xx;

            // A 12-unit strip is always cut from the height, which leaves room for the arrow. The
            // top is moved down only when the popup sits below its anchor, so the strip is at the
            // top there and at the bottom in the other two cases.
            if (_arrowPosition == _x__xxx_xx____xx__x__x.__xxx_x____xx_xxxxxx___._xx___xxxx_xxxxxxxx_)
                bounds.Y += 12;
            bounds.Height -= 12;

            __xx_xx_xxxxxxx_____xx_x._xxx__x_____x_____xx__x_(ctx, bounds,
                _xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 5 : 0,
                __xx___x____x_x__xx_x_._x_xx________x_x_xxx_x_,
                _arrowPosition);
        }
    }
}
