/*
 * Builds a fixed-size window that shows details and statistics for one user id, which it takes
 * from the desktop manager. The window has a thumbnail on the left and, on the right, a column of
 * labelled rows grouped under bold headers. The constructor fills the fields first, and
 * InitializeComponents then lays out the rows top to bottom. Fixed rows get their text at once.
 * Statistic rows start with a placeholder and are filled later on the UI thread, and three of them
 * also feed a shared ratio row. Row keys and section keys pass through Decode and are then looked
 * up through GetText.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx_x_____x___x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>
    /// A window whose content is built entirely in code from the desktop manager's state. Nothing
    /// updates after the initial fill except the asynchronous rows and the thumbnail.
    /// </summary>
    public class ______x_xx_xxx____x__x_ : _xx_xx_xx_x__x_x___x_xxx
    {
        /// <summary>
        /// The vertical column that every header and row is packed into. It is created in
        /// InitializeComponents before the first AddHeader call, which needs it to exist.
        /// </summary>
        private VBox _contentBox;
        private __x_xxxxx_x_x____x_xxxx_ _brain;
        private ImageView _thumbnailView;

        /// <summary>
        /// The thumbnail image max width/height
        /// </summary>
        private const int ThumbnailSize = 100;

        /// <summary>
        /// Supplies each statistic row's value through methods that take the window's user id.
        /// </summary>
        private _xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.__x___x__x____x_xx__x_ _statistics;
        private _xx_xx_x_xxx_xxxxxxxxxx _desktopManager;
        private String _placeholderText;
        private Label _ratioLabel;

        /// <summary class="SummaryTagIgnore">
        /// Gets the current user id for this window.
        /// </summary>
        public Guid __xx__x_x___xx_xxxxx___ { get; private set; }
        /// <summary>
        /// The three counts start at -1, meaning "not loaded yet". UpdateRatio waits until none of
        /// them is -1, so the ratio row keeps its placeholder until all three asynchronous rows
        /// have reported.
        /// </summary>
        private long _firstCount = -1;
        private long _secondCount = -1;
        private long _thirdCount = -1;

        /// <summary class="SummaryTagIgnore">
        /// Initializes a new instance of the <see cref="______x_xx_xxx____x__x_"/> class.
        /// </summary>
        /// <param name="desktopManager">The desktop manager.</param>
        public ______x_xx_xxx____x__x_(_xx_xx_x_xxx_xxxxxxxxxx desktopManager)
        {
            // The id, brain and statistics object all come from the same manager member.
            // InitializeComponents reads every one of these fields, so they must be assigned
            // before it is called.
            __xx__x_x___xx_xxxxx___ = desktopManager._xx_x_xx___xx____xxxxx.____xxx______x_xx______x;
            _desktopManager = desktopManager;
            _brain = desktopManager._xx_x_xx___xx____xxxxx;
            _statistics = desktopManager._xx_x_xx___xx____xxxxx._x_xx__x__xxx_x_x__x;
            _placeholderText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false);
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            Title = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u0095±¾\u008A\u0082\u0093ÕP~plvUY]X1g\u0004>*\t\t", "\u008E\"©w\u0086Æº·"), 0, false);
            Width = (Double)500;
            Height = (Double)320;
            Padding = (Double)0;

            var mainBox = new HBox() { Margin = (Double)15 };
            Content = mainBox;

            // The thumbnail is packed at once but gets its image only when LoadThumbnailAsync
            // finishes. That call is not awaited, so layout continues without waiting for the
            // image.
            _thumbnailView = new ImageView();
            _thumbnailView.WidthRequest = _thumbnailView.HeightRequest = ThumbnailSize;
            _thumbnailView.VerticalPlacement = WidgetPlacement.Start;
            LoadThumbnailAsync();
            mainBox.PackStart(_thumbnailView);

            _contentBox = new VBox() { Spacing = 0, MarginLeft = 5 };
            mainBox.PackStart(_contentBox);

            // The large header uses 15 pt bold text and takes a value from the brain directly,
            // without a GetText lookup.
            AddHeader(_desktopManager._xx_x_xx___xx____xxxxx._______xx__xxx__xxx__x, true);

            AddRow(Decode("", ""),
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x._xx_x_xxxxx_x_x___xx_x(DateTime.Now, true, true, true, true));

            // The returned label is kept so that releasing the mouse button on it can pass it to
            // the main menu.
            var userIdLabel = AddRow(Decode("µ\u008Chl", ""),
                __xx__x_x___xx_xxxxx___.ToString());

            userIdLabel.ButtonReleased += (sender, args) =>
            {
                MainMenu._xx_xxx__x_xxx_____xxxxx(userIdLabel);
            };

            AddRow(Decode("OerysoI", ""),
                _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.__xx_x_xx___xxx_x__xxxx(_brain._xxxx__x__x_x_x_______x_.___xxx__xx_xx__x__x___x_) +
                Decode("¥", "") +
                _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xx_x_x__x_x_____xx_x_xx(_brain._xxxx__x__x_x_x_______x_.___xxx__xx_xx__x__x___x_,
                    _brain.____xxx______x_xx______x));

            // Single requires exactly one matching entry; it throws if there is none or more than
            // one. The match uses two brain values.
            var entry = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.__x__x___xx_x____x_x___.Single(item =>
                item._xxx___x___xxxxxxx___xxx == _brain._xxxx__x__x_x_x_______x_.__xx_xxx__xx_xxx__xxx_
                && item.___x___x_xx_x__x__xxxx_ == _brain._xxxx__x__x_x_x_______x_.___xxx__xx_xx__x__x___x_);
            string dateText;

            // DateTime.MinValue marks an entry without a date. In that case a fixed text is shown
            // instead of the converted local time.
            if (entry._xx__xxxx_x_xxxxxxxxxxx != DateTime.MinValue)
            {
                dateText = _____x__x__x__xxx_______._x_x_x_______x____x__xx._xxxx_x__x__x_xxxx_x_x_(entry._xx__xxxx_x_xxxxxxxxxxx.ToLocalTime(), true);

            }
            else
            {
                dateText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "]ÞmÖ\u0019s´ó¼¢\tf¯"), 0, false);
            }
            AddRow(Decode("", ""), dateText);

            AddSection(Decode("³\u0086\u009A\u0089ccfjaIJyU-!\"", "½\nq®iz!#B\u000F"), false);

            // Each of the three count rows stores its number and calls UpdateRatio before
            // formatting. Whichever of the three arrives last is the one that fills the ratio
            // label.
            AddRow(Decode("ÃöÊÙÔÒµ»", "\u0088ÞÈg\u0087"), () =>
                _statistics._x_xx_x__x___xx_x_x(__xx__x_x___xx_xxxxx___),
            s => {
                _firstCount = s;
                UpdateRatio();
                return s.ToString(Decode("³5", "\u0005¶rÏ\u009D"));
            });

            AddRow(Decode("#\u0003\u0001\u001DîüûóóðÃÝÌ§¯º¦", "ÃrãKLk¦ëuÝ"), () =>
                _statistics._xx_xxx_x_____x__x__xxxx(__xx__x_x___xx_xxxxx___),
            s => {
                _secondCount = s;
                UpdateRatio();
                return s.ToString(Decode("¾Ç", ")Eð\u0091"));
            });

            AddRow(Decode("", ""), () =>
                _statistics._x_xx____x_x___xx_____x_(__xx__x_x___xx_xxxxx___),
            s => {
                _thirdCount = s;
                UpdateRatio();
                return s.ToString(Decode("Õ\u0092", ""));
            });

            // The ratio label starts with the placeholder text. It is passed in as a ready-made
            // label so that UpdateRatio can later overwrite its text.
            _ratioLabel = new ______x_x_xxx______x__x(_placeholderText);
            AddRow(Decode("", "Ò·\rI@7\u0091q"), _ratioLabel, true);

            AddSection(Decode("", ""), false);

            // Each collection from the desktop manager is cast to a concrete generic type before
            // counting. The Int32 count then goes through the AddRow overload that formats
            // integers.
            AddRow(Decode("", ""),
                ((_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)_desktopManager.__x_xxxx_x___xxx_____x__())._xxx__xx__xxxxxx_xx_xxx_().Count);

            AddRow(Decode("", "l\u0099îÁx^"),
                ((_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink>)_desktopManager.__x_x_x_x_x_xx_x_x___xxx())._xxx__xx__xxxxxx_xx_xxx_().Count);

            AddRow(Decode("\u0090ªµª", "È\u0084æ\u0090:V|jif"),
                ((_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)_desktopManager._xxxx_x_x_xx____x_x())._xxx__xx__xxxxxx_xx_xxx_().Count);

            AddSection(Decode("", ""), false);

            AddRow(Decode("\n$&<\u0013", "fÞ«S\u009BÀm"), () =>
                _statistics._xxx___x_xx___x_xxx_x__x(__xx__x_x___xx_xxxxx___));
            AddRow(Decode("\r%&<\u0012\t\u000F\u0019:êæôë", ""), () =>
                _statistics._xx_____x_x__xx__xxxx__x(__xx__x_x___xx_xxxxx___));
            AddRow(Decode("v(91)\u000C\u0008\u001C1\u0011éèöèÒ", "ÐrC¸±]Ëýè\u001A"), () =>
                _statistics._xx_xx_x_x_x__xx___xxxx(__xx__x_x___xx_xxxxx___, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.Client));
            AddRow(Decode("Dp{soJJ^\u007F)++&", ""), () =>
                _statistics._xx_xx_x_x_x__xx___xxxx(__xx__x_x___xx_xxxxx___, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.Server));
            AddRow(Decode("¡\u0093\u0086\u009Csfnz[KGV\\24", "K?*0!0z\u0081z¹\u008C¥½½LFì\u000E"), () =>
                _statistics._xx_xx_x_x_x__xx___xxxx(__xx__x_x___xx_xxxxx___, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.RelayCaller));
            AddRow(Decode("", "Óu¬Ì¾"), () =>
                _statistics._xx_xx_x_x_x__xx___xxxx(__xx__x_x___xx_xxxxx___, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.StorageRead));
            AddRow(Decode("SjSNI[Y'\u0003271\u0015", ""), () =>
                _statistics._xx_xx_x_x_x__xx___xxxx(__xx__x_x___xx_xxxxx___, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.RelayReceiver));
            // These two rows do not use the default number format. The raw value is passed to a
            // resolved INativeClientUtilities service, which produces the display text.
            AddRow(Decode("", "@Ù[\u001F·ÐT\u008C¥G\t"), () =>
                _statistics.___xx____x_x_x_xx__x_xx_(__xx__x_x___xx_xxxxx___),
            s => _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<INativeClientUtilities>().______xxx_x_xxxx_x__x__(s));
            AddRow(Decode("", ""), () =>
                _statistics._xx__x_xx__xx_x_x__x__(__xx__x_x___xx_xxxxx___),
            s => _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<INativeClientUtilities>().______xxx_x_xxxx_x__x__(s));

        }

        /// <summary>
        /// Section headers prepend a decoded prefix to the key before the GetText lookup. With the
        /// default large = false, they get bold text and a 10-point top margin.
        /// </summary>
        private void AddSection(String key, Boolean large = false)
        {
            AddHeader(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u0095±¾\u008A\u0082\u0093ÕP~plvUY]X1g", "") + key, 0, false), large);
        }

        /// <summary>
        /// XOR-masks each character with (seed + i * 7) % 255, where the seed is the sum of the
        /// first four key characters. The % binds tighter than ^. For example, with a seed of 300,
        /// the mask is 45 at i = 0 and 59 at i = 2. Applying the same key twice restores the input.
        /// </summary>
        private static String Decode(String text, String key)
        {
            var seed = (Char)(key[0] + key[1] +
                            key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }

        /// <summary>
        /// Headers are appended to the content column in call order, so the order of calls sets the
        /// visual order.
        /// </summary>
        private void AddHeader(String text, Boolean large)
        {
            Label label = new ______x_x_xxx______x__x(text);

            if (large)
            {
                label.Font = label.Font.WithSize(15).WithWeight(FontWeight.Bold);
            }
            else
            {
                label.Font = label.Font.WithWeight(FontWeight.Bold);
                label.MarginTop = 10;
            }

            _contentBox.PackStart(label);
        }

        /// <summary>
        /// The ratio is the third count divided by the sum of the first two, computed as a float.
        /// For example, counts of 30, 10 and 20 give 20 / 40 = 0.5.
        /// </summary>
        private void UpdateRatio()
        {
            if (_firstCount != -1 && _thirdCount != -1 && _secondCount != -1)
            {
                _ratioLabel.Text = (_thirdCount / (Single)(_firstCount + _secondCount)).ToString(Decode("Ù¬", "¼\u009CóJ\u0085[þ"));
            }
        }

        /// <summary>
        /// Adds a row showing the placeholder, then fills its value label on the UI thread. The
        /// value source must return one of two wrapper types, with either an int or a long inside;
        /// any other type throws. If the result is not a success, the label is cleared to empty
        /// text. Otherwise the number goes through the converter, or through a default format when
        /// there is no converter.
        /// </summary>
        private void AddRow(String key, Func<Object> valueSource, NumToStringConverter converter = null)
        {
            var valueLabel = AddRow(key, _placeholderText);
            _____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.EnableExceptionLogging(Task.Run(() =>
            {
                Application.Invoke(() =>
                {
                    // The value source runs inside Application.Invoke, so it executes on the UI
                    // thread and not on the Task.Run thread.
                    var value = valueSource();
                    Boolean hasValue;
                    Int64 number;
                    if (value is _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> intValue)
                    {
                        // The success check needs the wrapper cast to its ServiceResult form. The
                        // Item value is read whether or not the call succeeded, but it is only
                        // shown on success.
                        hasValue = ((_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>>)intValue).IsSuccess();
                        number = intValue.Item;
                    }
                    else if (value is _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<long> longValue)
                    {
                        hasValue = ((_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<long>>)longValue).IsSuccess();
                        number = longValue.Item;
                    }
                    else
                    {
                        throw new Exception(Decode("", "Ý}½¶e\u0092¨Ã¼»¿p"));
                    }

                    if (value != null && hasValue)
                    {
                        /* Get text to set. */
                        String text;
                        if (converter == null)
                        {
                            text = number.ToString(Decode("\u0013T", "bS¬ú¦kë¸¶*ïjZ\u0087"));
                        }
                        else
                        {
                            text = converter(number);
                        }

                        valueLabel.Text = text;
                    }
                    else
                    {
                        valueLabel.Text = "";
                    }
                }, true);
            }));
        }

        private Label AddRow(String key, Int32 value)
        {
            return AddRow(key, value.ToString(Decode("6O", "t.ñã")));
        }

        private Label AddRow(String key, Single value)
        {
            return AddRow(key, value.ToString(Decode("P\u0017", "")));
        }

        /// <summary>
        /// Returns the created value label so the caller can change its text later, as the
        /// asynchronous rows and the user id row do.
        /// </summary>
        private Label AddRow(String key, String value, Boolean valueAfterKey = true)
        {
            Label label = new ______x_x_xxx______x__x(value);

            AddRow(key, label, valueAfterKey);

            return label;
        }

        /// <summary>
        /// Controls the order in the row. When the value comes first, it gets a 120-wide
        /// right-aligned label and the key gets 300. When the value comes after the key, the key
        /// gets 120, a decoded suffix is added, and the value follows it.
        /// </summary>
        private void AddRow(String key, Label valueLabel, Boolean valueAfterKey)
        {
            HBox hbox = new HBox() { Spacing = 0 };

            if (!valueAfterKey)
            {
                valueLabel.WidthRequest = 120;
                valueLabel.TextAlignment = Alignment.End;
                hbox.PackStart(valueLabel);
            }

            // The key text comes from GetText using a decoded prefix plus the row key, so each
            // row's caption is looked up, not shown as passed in.
            var value = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("i]Z.&7y\r\u0011\r\u0007\u0013òüæõî\u008A", "") + key, 0, false);

            if (valueAfterKey)
            {
                value += Decode("Ô", "ÙbÏâ\u008F@À`\u000C\u000E");
            }

            hbox.PackStart(new ______x_x_xxx______x__x(value) { WidthRequest = valueAfterKey ? 120 : 300 });

            if (valueAfterKey)
            {
                hbox.PackStart(valueLabel);
            }

            _contentBox.PackStart(hbox);
        }

        /// <summary>
        /// Resolves the image file name from the brain, then switches to the UI thread. A missing
        /// file or an unsupported image format leaves the thumbnail empty. An image that loads is
        /// scaled to ThumbnailSize.
        /// </summary>
        private async Task LoadThumbnailAsync()
        {
            var filename = await _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xx_xx__xxx__x_x__xx_xx(_brain);
            Application.Invoke(() =>
            {
                Image image = null;
                if (File.Exists(filename))
                {
                    try
                    {
                        image = _x_xx__xx__x_xxx___x_xx_.Images._xxxx_xxx__xxx_xx__x__x_(filename, -1, -1);
                    }
                    catch (NotSupportedException)
                    {
                        /* Image not supported. */
                    }
                }

                if (image != null)
                {
                    _thumbnailView.Image = image.WithSize(ThumbnailSize);
                }
            }, true);
        }

        /// <summary>
        /// Turns a loaded Int64 statistic into display text. Converters may also have side effects,
        /// such as recording the counts used for the ratio.
        /// </summary>
        private delegate String NumToStringConverter(Int64 value);
    }
}
