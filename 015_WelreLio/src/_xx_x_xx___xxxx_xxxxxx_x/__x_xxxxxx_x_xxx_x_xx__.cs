/*
 * Builds a fixed-size, undecorated window that takes its size from a background image and overlays
 * text on that image: version, an optional date line, title, a remaining-days message,
 * description, and either an action line or a button. The constructor stores the texts and then
 * calls InitializeUi. InitializeUi picks the scale, sizes the window, wires click-to-close and
 * calls BuildContent. It may also start a timed Skia render check in the corner, and it starts a
 * background task that can replace the title and description and run BuildContent again on the UI
 * thread. BuildContent clears the canvas and re-adds every label, so it can run any number of
 * times, but every position depends on _scale.
 */
using SkiaSharp;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.___x___x_x__xxx_x_x___.Update;
using WelreLio.___x___x_x__xxx_x_xx_xx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio._x___xx_x_x__x___x_x__xx.Configuration;
using WelreLio._x______xxxx_x_x__x_xx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    /// <summary>
    /// Borderless window showing the product image and status information
    /// </summary>
    public class __x_xxxxxx_x_xxx_x_xx__ : _xxx___x__x_xxx_xx_xx___
    {
        private static readonly ILogger Logger = __x_xx__x_x____x____x_x_.GetLogger(DecodeString("", "å±ÛI8¸\u0098ÅcTè"));

        /// <summary>
        /// Background image
        /// </summary>
        private Image _backgroundImage;

        /// <summary>
        /// Canvas
        /// </summary>
        private Canvas _canvas;

        /// <summary>
        /// Draw canvas
        /// </summary>
        private ___xx_x___xx____xxx___x_ _drawCanvas;

        /// <summary>
        /// Title text
        /// </summary>
        private string _title;

        /// <summary>
        /// Description text
        /// </summary>
        private string _description;

        /// <summary>
        /// Action text
        /// </summary>
        private string _actionText;

        /// <summary>
        /// True to show the action line
        /// </summary>
        private readonly bool _showAction;

        /// <summary>
        /// True to close the window when it is clicked
        /// </summary>
        private readonly bool _closeOnClick;

        /// <summary>
        /// Actual scale factor
        /// </summary>
        private double _scale;

        /// <summary>
        /// Skia drawing layer
        /// </summary>
        private Widget _skiaTestWidget;

        /// <summary>
        /// Actual skia test drawing strategy
        /// </summary>
        private ISkiaTestView _skiaTestView;

        /// <summary>
        /// Base space
        /// </summary>
        private const int Spacing = 4;

        /// <summary>
        /// X message starting point
        /// </summary>
        private int TextLeft => (int) (_xxxx__xxxxxxxx__x_xx_x._xx_xxxx__xx_xx_xxxxxx_x * _scale);

        /// <summary>
        /// Text line height
        /// </summary>
        private int LineHeight => (int) (Spacing * 4.5 * _scale);

        /// <summary>
        /// Image zoom factor
        /// </summary>
        private double ImageZoom => _scale * 0.5;

        /// <summary>
        /// Instantiates the window
        /// </summary>
        /// <param name="title">Title text</param>
        /// <param name="description">Description text</param>
        /// <param name="showAction">True to show the action line</param>
        /// <param name="actionText">Action text</param>
        /// <param name="closeOnClick">True to close the window when it is clicked</param>
        public __x_xxxxxx_x_xxx_x_xx__(string title, string description, bool showAction, string actionText, bool closeOnClick)
                : base(______xxxxx__x____xxxxxx.MainWindow?.Content)
        {
            // All five fields are assigned before InitializeUi because InitializeUi calls
            // BuildContent, which reads _title, _description, _actionText and _showAction.
            _title = title;
            _description = description;
            _showAction = showAction;
            _actionText = actionText;
            _closeOnClick = closeOnClick;
            InitializeUi();
        }

        /// <summary>
        /// Disposes the object
        /// </summary>
        public void _x___x_x_xxxx_xxx____x()
        {
            // Used by the click handler registered in InitializeUi, so when _closeOnClick is set,
            // a click anywhere on the drawing canvas disposes the window.
            Dispose();
        }

        /// <summary>
        /// Decodes an encoded string
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the first four key characters added together and cast to char, so the
            // sum wraps modulo 65536; the key must therefore provide at least four characters.
            var seed = (char)(key [0] + key [1] + key [2] + key [3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + i * 7) %
                // 255. For example, with a seed of 400 the mask is 145 at index 0 and 152 at index
                // 1. Applying the same key a second time gives back the input.
                chars [i] = (char)(chars [i] ^ (seed + i * 7) % 0xFF);
            }

            // The result always has the same length as the input, since characters are only
            // transformed in place.
            return new string(chars);
        }

        /// <summary>
        /// True to prevent setting commands on cards opened by this window
        /// </summary>
        public override bool ShouldPreventActionItemCommands => true;

        /// <summary>
        /// Draws the background image
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dirtyRect"></param>
        /// <param name="bounds"></param>
        private void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            // Draws the image at the origin, scaled by ImageZoom and ignoring dirtyRect and
            // bounds. The window is given this same scaled size, so the image fills the whole
            // window.
            context.DrawImage(_backgroundImage, 0, 0, _backgroundImage.Width * ImageZoom, _backgroundImage.Height * ImageZoom);
        }

        /// <summary>
        /// Adds all the UI
        /// </summary>
        private void InitializeUi()
        {
            _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.___xxx_xx__x__x_____xx__(this);
            _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__xxxx___xx_x_x__x___(this);

            // No taskbar entry, no border and a fixed size, because the width and height are
            // computed once from the image below.
            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;

            _backgroundImage = _x__x_x_xx____x____xx_xx._xx______x_xx__xx_xxxx_._xx_xxxxx__xxxx_x___x_(_xxxx__xxxxxxxx__x_xx_x._x_x_xx_xxx_x__x___x_x_(DecodeString("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D\u000C¨Ìöô×Ý\u009EÇÐ¢", "")));
            // _scale must be 1 before the test, because ImageZoom is _scale * 0.5; at the field's
            // default of 0, the zoomed height would be 0 and the test could never pass.
            _scale = 1;
            // The scale is reduced only when the half-size image does not fit the primary screen
            // with 60 units to spare. Example: an image 1400 high gives 700; on a 720-high screen
            // the limit is 660, so _scale becomes 0.8 and the window is 1400 * 0.4 = 560 high.
            if (_backgroundImage.Height * ImageZoom > Desktop.PrimaryScreen.Bounds.Height - 60)
            {
                _scale = 0.8;
            }

            // The size is set only after the scale is final, so the window, the canvas child and
            // DrawBackground all use the same ImageZoom.
            Width = _backgroundImage.Width * ImageZoom;
            Height = _backgroundImage.Height * ImageZoom;
            Padding = 0;
            _canvas = new Canvas();
            Content = _canvas;

            _drawCanvas = new ___xx_x___xx____xxx___x_(new ___xx_x___xx____xxx___x_.DrawRoutine(DrawBackground));
            // The drawing canvas covers the full window, so ButtonReleased fires wherever the
            // window is clicked.
            _canvas.AddChild(_drawCanvas, new Rectangle(0, 0, Width, Height));
            _drawCanvas.ButtonReleased += (sender, args) =>
            {
                if (_closeOnClick)
                {
                    _x___x_x_xxxx_xxx____x();
                }
            };
            // The first build uses the texts passed to the constructor; the background task below
            // may replace them and build again.
            BuildContent();

            //Skia rendering check
            if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
            {
                _skiaTestWidget = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__x__xx__xxxx___x_x_x_(this, out _skiaTestView);
                // The test widget is a Spacing by Spacing (4 by 4) square one unit in from the
                // bottom-right corner, which keeps it nearly invisible.
                _canvas.AddChild(_skiaTestWidget, new Rectangle(Width - Spacing - 1, Height - Spacing - 1, Spacing, Spacing));
                _skiaTestView.__x_x_______xxxx_xx_x_x_(SKColors.Black);
                var checkCount = 0;
                // In Xwt, TimeoutInvoke repeats the callback every 100 ms while it returns true.
                // Here the first two ticks repaint and count up, and the third tick evaluates the
                // result, so the check finishes after about 300 ms.
                Application.TimeoutInvoke(100, () =>
                {
                    // checkCount is captured by the lambda, so it persists between ticks; it
                    // reaches 2 after the two red paints.
                    if (checkCount == 2)
                    {
                        if (!__x___xxxx__x_xxx_x__xxx._xxxx___x__xxx_x__xxx(_skiaTestWidget))
                        {
                            Logger._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "\u001B\u008B\u0007p=23RÊz"), Array.Empty<object>()), 121);
                            // Returning false here stops the timer. On this path the test widget
                            // stays on the canvas and is not disposed.
                            return false;
                        }

                        // The result is read before the widget is removed and disposed, because
                        // the view belongs to that widget.
                        var rendered = _skiaTestView.___x___x_______x___xx_x_();
                        _canvas.RemoveChild(_skiaTestWidget);
                        _skiaTestWidget.Dispose();
                        if (rendered)
                        {
                            Logger.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", ""), Array.Empty<object>()), 130);
                        } else
                        {
                            Logger._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("¯obs9AIGX]7#>6\u007F\0\u000C\u001D\u0017çí¾·Ù×ÍÃÒ¨«¼ö¹\u0096\u0082\u0084\u009Cs(fe=JDF\u00197(<>5\r\rQ\u0019\u0011â\u00ADüúÐÍÇÖÌ\u00A0ì¡¿\u008F\u008C\u008A\u0084\u0094kk3iIGZZYd)7y\u0004\u000E\u001D\u0014\u001Eïïõ¶", "O\r\u0096\n"), Array.Empty<object>()), 132);
                        }

                        if (!_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xx_xxx__xx_x__x__xxxx)
                        {
                            _xxx___x__xxxx_______x_x.__xxxx____x__xxx_x__xxxx(rendered);
                        }

                        // Returning false ends the repeating timer once the check has been
                        // handled.
                        return false;
                    }
                    else
                    {
                        // Repainting in red on the first two ticks gives the view a drawn state to
                        // report on the third tick.
                        _skiaTestView.__x_x_______xxxx_xx_x_x_(SKColors.Red);
                        var currentCount = checkCount;
                        checkCount = currentCount + 1;
                        return true;
                    }
                });
            }

            // The account lookup runs off the UI thread. Any exception inside it, including the
            // one SingleOrDefault throws when more than one item matches, is caught and logged
            // rather than reaching the caller.
            Task.Run(() =>
            {
                try
                {

                    // Only an item that matches the current value and has the boolean flag set
                    // qualifies. If the source collection is null, the null-conditional makes
                    // account null and nothing changes.
                    var account =
                        _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__?.SingleOrDefault(item =>
                            item._x_x__xxxxx_x__x__x___xx == _x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__ && item.__xx_xx__x_x_xxx_xxxxx__);
                    if (account != null)
                    {
                        _x__x_x_xx____x____xx_xx._xx____x__x_xxx_xx_xx(account, false);
                        // UI changes must be made on the application thread, so the new title and
                        // description are assigned there before BuildContent redraws.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            _title = _x__x_x_xx____x____xx_xx._x_xxxxx___xx_x_x____;
                            _description = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx___x_xxxx____xxx_;
                            // BuildContent clears the canvas first, so calling it again replaces
                            // the earlier labels instead of stacking new ones on top.
                            BuildContent();
                        }, true);
                    }
                }
                catch (Exception s)
                {
                    // The exception text is appended to the decoded message, so the log records
                    // the failure details.
                    Logger._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("ú£\u0019h\"Je\u001E*?mda«\u009Cø=\u000B\u007FðÑî", "òç=\u000B\u007FðÑî") + s, Array.Empty<object>()), 160);
                }
            });
        }

        /// <summary>
        /// Adds all the texts
        /// </summary>
        private void BuildContent()
        {
            __x___xxxx__x_xxx_x__xxx._x_xx__xxxxxxx_xx_xxxx(_drawCanvas); //Clear everything to draw on the latest situation

            // White at 70% alpha is shared by all plain labels. The remaining-days message uses
            // its own color instead.
            var textColor = new Color(1, 1, 1, 0.7);
            // The localized prefix is fetched once and reused for the date line, the generic
            // message prefix and the replacement message.
            var prefix = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("üÖ¤¡»¼Ì¨\u0092\u0098\u008Br#F~NLQD[", "\u0093Ä¬³\u0097K"), 0, false);

            var top = (int)(_xxxx__xxxxxxxx__x_xx_x._x____xxxxxx_x_x_x_xxx_x * _scale);
            var left = (int)(_xxxx__xxxxxxxx__x_xx_x._x__xx__x___x____xx_x_x_ * _scale);
            //Version info
            var versionLabel = new _xxxx_x___xx_xxxxx___xxx(_xxxx__xxxxxxxx__x_xx_x._x_xxx____x_x__x___x____ + Assembly.GetEntryAssembly().GetName().Version)
            {
                TextColor = textColor
            };
            versionLabel.Font = versionLabel.Font.WithSize(_xxxx__xxxxxxxx__x_xx_x._xxx___xxx_x_x__x_x__x_ * _scale);
            _drawCanvas.AddChild(versionLabel, left, top);

            // The version line pushes top down by the version font size plus one scaled Spacing,
            // which places the optional date line directly under it.
            top = top + (int)(_xxxx__xxxxxxxx__x_xx_x._xxx___xxx_x_x__x_x__x_ * _scale + Spacing * _scale);

            var fontSize = _xxxx__xxxxxxxx__x_xx_x.__xxx____x__xxx_________ * _scale;

            // A value of -1 means no count is available, and in that case the date line is
            // skipped.
            if (_x__x_x_xx____x____xx_xx.__x_xxxxxxxx__x_xx_x_x_ != -1)
            {
                var dateLabel = new _xxxx_x___xx_xxxxx___xxx(prefix + DecodeString("\u0083\u0094", "äz§¦") + string.Format(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(" ™  ’%(j™„ˆ", "7ðRÕ®¶\u009Am(TÌ"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(_x__x_x_xx____x____xx_xx._x__xx____x__xxxx_xxx, true, true, false, false)))
                {
                    TextColor = textColor
                };
                dateLabel.Font = dateLabel.Font.WithSize(fontSize);
                // A fixed width of 250 is set and, unlike the message label, it is not scaled.
                dateLabel.WidthRequest = dateLabel.MinWidth = 250;
                _drawCanvas.AddChild(dateLabel, left, top);

                top += LineHeight;
            }

            //Title
            top = (int)(_xxxx__xxxxxxxx__x_xx_x._xxxxxx__xx__xxx__xxxx__ * _scale);

            // top has just been reset to the title position, so the version and date lines never
            // shift the title.
            var hasDescription = !string.IsNullOrEmpty(_description);
            if (hasDescription)
            {
                // When there is a description and this constant is set, the title moves up one
                // line to make room for the extra row. At scale 1, LineHeight is (int)(4 * 4.5) =
                // 18; at 0.8 it is (int)14.4 = 14.
                if (_xxxx__xxxxxxxx__x_xx_x._x_x_xx___x_x_xxx__xxx_)
                {
                    top -= LineHeight;
                }
            }

            var titleLabel = new _xxxx_x___xx_xxxxx___xxx(_title)
            {
                TextColor = textColor
            };
            titleLabel.Font = titleLabel.Font.WithSize(fontSize);
            _drawCanvas.AddChild(titleLabel, TextLeft, top);

            top += LineHeight;

            //Message
            var remainingDays = -1;
            // remainingDays becomes the smaller of the two counts, with -1 in either one treated
            // as absent. Examples: 20 and 10 give 10; -1 and 5 give 5; both -1 leave -1.
            if (_x__x_x_xx____x____xx_xx.__x_xxxxxxxx__x_xx_x_x_ != -1)
            {
                remainingDays = _x__x_x_xx____x____xx_xx.__x_xxxxxxxx__x_xx_x_x_;
            }

            if (_x__x_x_xx____x____xx_xx.__x___x_xx_x_x______xxx != -1)
            {
                if (_x__x_x_xx____x____xx_xx.__x___x_xx_x_x______xxx < remainingDays || remainingDays == -1)
                {
                    remainingDays = _x__x_x_xx____x____xx_xx.__x___x_xx_x_x______xxx;
                }
            }

            // The message appears only when a count exists and is under 30, so 29 shows a message
            // and 30 does not.
            if (remainingDays != -1 && remainingDays < 30)
            {
                string messagePrefix;
                // When the smaller count came from the second value, the prefix depends on whether
                // the type is Trial; otherwise the generic prefix is used. When both counts are
                // equal, this test also matches.
                if (remainingDays == _x__x_x_xx____x____xx_xx.__x___x_xx_x_x______xxx)
                {
                    if (_x__x_x_xx____x____xx_xx._xx___x_x_xx_xx_x_x___ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x_xx__x_x__xxx_x_x_.Trial)
                    {
                        messagePrefix = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("íÙÖÒª«ý\u009B\u0083\u0087\u009A\u0082ÓU~|NSANZ", ""), 0, false);
                    }
                    else
                    {
                        messagePrefix = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(" [ ‹ óX{+à·\n\"å", "þ+íVÎÔ¼"), 0, false);
                    }
                }
                else
                {
                    messagePrefix = prefix;
                }

                // A count of exactly 1 uses its own localized text; any other count is inserted
                // into a format string.
                var message = remainingDays == 1 ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("   ²: ¼H§\u0007áÀ", "à·\n\"å"), 0, false) : string.Format(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("   ±: ‚íı\u001A¶Çó", ""), 0, false), remainingDays);
                message = messagePrefix + DecodeString("\u000B", "") +
                                          message;

                // When this flag is set, the text built above is discarded and replaced by the
                // prefix plus a different localized text, while the same styling and position are
                // kept.
                if (_x__x_x_xx____x____xx_xx._xx____xx_xx__xxxxx___xx)
                {
                    message = prefix + DecodeString("ë", "\u0082þÖs\u0082O¯Óî") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u00ADó³\u0015W¨õÀö"), 0, false);
                }

                var messageLabel = new _xxxx_x___xx_xxxxx___xxx(message)
                {
                    TextColor = _x_xx__xxxx_x_xxxxxxx__._x__xx__xx_xx_xx_x__xx__
                };
                messageLabel.Font = messageLabel.Font
                    .WithWeight(FontWeight.Bold)
                    .WithSize(fontSize);

                // This size override checks only the first count, not the combined minimum, and it
                // replaces the bold font's size with 15 * _scale.
                if (_x__x_x_xx____x____xx_xx.__x_xxxxxxxx__x_xx_x_x_ < 8)
                {
                    messageLabel.Font = messageLabel.Font.WithSize(15 * _scale);
                }

                // Unlike the date label, the message width of 250 is scaled.
                messageLabel.WidthRequest = messageLabel.MinWidth = 250 * _scale;
                _drawCanvas.AddChild(messageLabel, TextLeft, top);

                top += LineHeight;
            }

            //Description
            if (hasDescription)
            {
                var descriptionLabel = new _xxxx_x___xx_xxxxx___xxx(_description)
                {
                    TextColor = textColor
                };
                descriptionLabel.Font = descriptionLabel.Font.WithSize(fontSize);
                _drawCanvas.AddChild(descriptionLabel, TextLeft, top);
                top += LineHeight;
            }

            // The action line takes priority. The fallback button is considered only when
            // _showAction is false.
            if (_showAction)
            {
                // An extra scaled gap of 15 separates the action row from the text above it.
                top = top + (int)(15 * _scale);

                //Action icon
                var actionIcon = new ____x____xx____xx____x__
                {
                    __xxx_x_________x_x_ = _xxxx__xxxxxxxx__x_xx_x.__xx_x__x_____xx_x__x_x_
                };

                //Action text
                var actionLabel = new _xxxx_x___xx_xxxxx___xxx(_actionText)
                {
                    TextColor = textColor
                };
                actionLabel.Font = actionLabel.Font.WithSize(fontSize);

                // When this constant is set, the icon and label go at fixed scaled coordinates,
                // with the label 25 * scale below the icon, and the running top is ignored.
                if (_xxxx__xxxxxxxx__x_xx_x._x_xx__x_x_x__xxxx_x__x_)
                {
                    _drawCanvas.AddChild(actionIcon,
                        (int)(_xxxx__xxxxxxxx__x_xx_x._xx_xxxx__xx_xxx_xxxxxxx * _scale),
                        (int)(_xxxx__xxxxxxxx__x_xx_x._xxx__xx_x_____x_x_xx_x_ * _scale));
                    _drawCanvas.AddChild(actionLabel, (int)(_xxxx__xxxxxxxx__x_xx_x._xx_xxxx__xx_xxx_xxxxxxx * _scale),
                        (int)(_xxxx__xxxxxxxx__x_xx_x._xxx__xx_x_____x_x_xx_x_ * _scale) + (int)(25 * _scale));
                }
                else
                {
                    _drawCanvas.AddChild(actionIcon, TextLeft, top);
                    // In the inline layout, the label starts 5 units to the right of the icon's
                    // width and 2 units lower than the icon.
                    _drawCanvas.AddChild(actionLabel, TextLeft + actionIcon.Bounds.Width + 5,
                        top + 2);
                }

                top += LineHeight;
            }
            else if (_x__x_x_xx____x____xx_xx._xx___x_x_xx_xx_x_x___ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x_xx__x_x__xxx_x_x_.Trial && !_x__x_x_xx____x____xx_xx._xxxx___x_x_xxx___xxx || !_x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx)
            {
                // Because && binds tighter than ||, the button appears when the type is Trial and
                // the first flag is false, or whenever the second flag is false.
                var actionButton = new __xxx__xx__x_xxx___x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\\SMJsY-?;6\u000EI;\u0005\u001BñëõýÑÉÚ", "\u00ADä7PAþ"), 0, false), __x__x__xx_xx_xx__xx._x_x_x_x_x___x_x___x_xxx, __x__x__xx_xx_xx__xx._xxxxxxxxx_xx_x_x_x___x);
                var buttonWidth = 140 * _scale;
                var buttonHeight = 24 * _scale;
                // The button is 140 by 24 at scale 1 and is placed 5 scaled units below the
                // current top.
                _drawCanvas.AddChild(actionButton, new Rectangle(TextLeft, top + (int)(5 * _scale), buttonWidth, buttonHeight));
                // Each call to BuildContent creates a new button with its own handler, and the
                // handler only calls the static action.
                actionButton.Clicked += (sender, args) =>
                {
                    __x__x__xx_xx_xx__xx.__xxx__x__x__xx_x_x__x__();
                };
            }
        }
    }
}
