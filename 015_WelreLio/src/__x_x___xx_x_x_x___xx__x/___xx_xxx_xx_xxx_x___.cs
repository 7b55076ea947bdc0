/*
 * Builds and runs a borderless, non-resizable window that is hidden from the taskbar and sized
 * from a background image. Initialize sets up the window, a scale factor, the canvases and the
 * labels. On Windows it also runs a short timed colour probe on a tiny widget, and a background
 * task may update the status and custom texts. BuildLabels stacks the labels vertically from a
 * running currentTop value, with every offset multiplied by _scale. It runs once during
 * construction and again on the application thread when the background task finds a match.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class ___xx_xxx_xx_xxx_x___ : _x__x__x______x_x__x__x_
    {
        /// <summary>
        /// A single static logger is shared by all instances; its name comes from DecodeString.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Logger
            = _x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(DecodeString("¬hbLg}JD\u001F|Z5& 4\u0012G1\u0015\u0011ðø×óÀÄÀÑ", ""));

        /// <summary>
        /// The image loaded in Initialize; it is drawn at ImageScale and also sets the window's
        /// size.
        /// </summary>
        private Image _backgroundImage;
        private Canvas _rootCanvas;
        private ___xx__xxx__xx__xx___xxx _drawingCanvas;
        private string _statusText;
        private string _customText;
        private string _donationText;
        private readonly bool _showDonation;
        private readonly bool _closeOnClick;
        /// <summary>
        /// Either 1 or 0.8; every pixel offset, font size and line height is multiplied by it.
        /// </summary>
        private double _scale;
        private Widget _testWidget;
        private WelreLio._xx_x_x_x_xxx___xx_x___x.ISkiaTestView _testView;
        /// <summary>
        /// Side length in pixels of the square probe widget in the bottom-right corner.
        /// </summary>
        private const int TestViewSize = 4;

        /// <summary>
        /// The scaled properties truncate to int, so at scale 0.8 LineHeight is 18*0.8 = 14.4,
        /// which becomes 14.
        /// </summary>
        private int LeftMargin => (int)(_____xxx__xx_x__xx_x_xx._______x_x__x_x_x_x_x___ * _scale);
        private int LineHeight => (int)(18 * _scale);
        /// <summary>
        /// The image is always drawn at half size times _scale, so at scale 0.8 a 1000-pixel-wide
        /// image is drawn 400 pixels wide.
        /// </summary>
        private double ImageScale => _scale * 0.5;
        

        /// <summary>
        /// The base receives the Content of a static value through ?., so it gets null when that
        /// value is null. Initialize runs last so that the text and flag fields are set before
        /// BuildLabels reads them.
        /// </summary>
        public ___xx_xxx_xx_xxx_x___(string statusText, string customText, bool showDonation, string donationText, bool closeOnClick)
            : base(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_?.Content)
        {
            _statusText = statusText;
            _customText = customText;
            _showDonation = showDonation;
            _donationText = donationText;
            _closeOnClick = closeOnClick;
            Initialize();
        }
        public void ________x_____x__x_xx()
        {
            
#pragma warning disable RCS1097
            ((Component)this).Dispose();
#pragma warning restore RCS1097
        }
        /// <summary>
        /// Sums the first four key characters into a seed, then XORs each character at index i with
        /// (seed + 7*i) % 255, which is always between 0 and 254. For example, a seed of 300 gives
        /// index 3 the mask (300 + 21) % 255 = 66. XOR is its own inverse, so the same call both
        /// encodes and decodes.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
              chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Always returns true, whatever the instance state.
        /// </summary>
        public override bool _______xx__xx___xxxxxx__
        {
            get { return true; }
        }
        /// <summary>
        /// Ignores dirtyRect and bounds and draws the whole image from the origin at full opacity
        /// on every redraw.
        /// </summary>
        private void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            context.DrawImage(_backgroundImage, 0, 0, _backgroundImage.Width * ImageScale, _backgroundImage.Height * ImageScale, 1.0);
        }

        private void Initialize()
        {
            __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x_____xxxx_xx_x___xx(this);
            __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x_xx_x_xxx____x____x__(this);

            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;
            _backgroundImage = __x_xx___x__xxx____xx_._xx__x_xx_x____xx_____._xx__x_xxx_xx______xxxxx(_____xxx__xx_x__xx_x_xx._xx__x_xxxx__x__xx_x_x__(DecodeString("x[_\u0003:.?3J/\u0017\nëóáå²êÇÐßÚµã\u0095¹\u008D\u009C\u0084Ù\u008Ehj", "Ý\u001FMáU¡")));

            // _scale must be reset to 1 before the height test, because ImageScale reads it.
            _scale = 1;

            // Shrinks the window when the half-size image would not fit within the primary screen
            // height minus 60. For example, a 1600-pixel image is 800 at scale 1; on an 840-pixel
            // screen the limit is 780, so _scale becomes 0.8 and the window is 640 tall.
            if (_backgroundImage.Height * ImageScale > (Desktop.PrimaryScreen.Bounds.Height - 60))
            {
                _scale = 0.8;
            }
            // Width and Height are set only after _scale is final, so the window matches the drawn
            // image.
            Width = _backgroundImage.Width * ImageScale;
            Height = _backgroundImage.Height * ImageScale;
            Padding = 0;
            _rootCanvas = new Canvas();
            base.Content = _rootCanvas;


            // The drawing canvas calls DrawBackground when it renders, and it fills the whole
            // window.
            _drawingCanvas = new ___xx__xxx__xx__xx___xxx(new ___xx__xxx__xx__xx___xxx.DrawRoutine(DrawBackground));
            _rootCanvas.AddChild(_drawingCanvas, new Rectangle(0, 0, Width, Height));

            // Releasing a mouse button anywhere on the drawing canvas closes the window only when
            // closeOnClick was passed as true.
            _drawingCanvas.ButtonReleased += (sender, e) =>
            {
                if (_closeOnClick)
                    ________x_____x__x_xx();
            };


            BuildLabels();

            if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows)
            {
                // The probe widget is placed one pixel in from the bottom-right corner; in a
                // 400-wide window its x position is 400 - 4 - 1 = 395.
                _testWidget = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x__x___xxxx___x_xx___x_(this, out _testView);
                _rootCanvas.AddChild(_testWidget, new Rectangle(Width - TestViewSize - 1, Height - TestViewSize - 1, TestViewSize, TestViewSize));

                _testView._x_x__xx_____xxxxxx_xx_x(new SkiaSharp.SKColor(0, 0, 0));


                // Counts timer firings. The first two firings paint the probe red and return true
                // to keep the timer running; the third firing, about 300 ms in, does the check and
                // returns false to stop it.
                int tick = 0;
                Application.TimeoutInvoke(100, () =>
                {
                    if (tick == 2)
                    {
                        // If this check on the probe widget fails, an error is logged and the
                        // timer stops, leaving the widget in place.
                        if (!_xxxxxxxxxxx_xx_x___xx_x.__xx_xxxx__xxxx_xx_x_xx(_testWidget))
                        {
                            Logger.___x__xx___xxxxxxx_x____(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("É÷ôÈÎÖ\u0099´¨î¶³\u008E\u009A\u009D\u009Dtb.fwJK\u0011YQ/ 5/\u000B\u0006\u001EW\nàÿç´", "Ï^M\u0014»")));
                            return false;
                        }

                        // The probe result is read before the widget is removed and disposed.
                        bool isRiptidesEnabled = _testView._xxxxx__x__x_x____x____();
                        _rootCanvas.RemoveChild(_testWidget);
                        _testWidget.Dispose();
                        if (isRiptidesEnabled)
                        {
                            Logger._xx_x_x_xxxx_x_x__x__xxx(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString(")êáî¶üÊÂßØ´®¡»ü\u0090\u009F\u0092\u009Bet}siO\u0004", "2&h¹T/x")));
                        }
                        else
                        {
                            Logger._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("½\u009E\u0095e+swIJOAU,$q>>\u000F\u0001\u0011\u001F¬©×åÿÕÄÚÙ²è«¤´\u0092\u008E\u0080Ùh{/xrP\u000BEV2,';;C\u000B\u001F\u001C_îìæÿÕÈÂÒ\u009E·©½¾\u0084\u009A\u0086\u0098\u009A%\u007F{uTDK\u0016_!k60\u0013\u0006\u000C\u0019\u0019ç¤", "\u0001°ÑkPqQh\u000F:´")));
                        }

                        // The dialog is shown with the probe result only when this static flag is
                        // false.
                        if (!__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx_xx__xxxx_x___x_xx___)
                        {
                            FeatureToggleDialog._x____x__xxxx___xx_x(isRiptidesEnabled);
                        }

                        return false;
                    }


                    _testView._x_x__xx_____xxxxxx_xx_x(new SkiaSharp.SKColor(255, 0, 0));
                    tick++;
                    return true;
                });
            }


            // Runs off the UI thread. SingleOrDefault throws when more than one element matches,
            // and that exception is caught and logged below. A null collection gives null through
            // ?., so nothing happens.
            Task.Run(() =>
            {
                try
                {
                    var wsc = __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.___x__xx_x___xx__xx_x___?
                        .SingleOrDefault(coord =>
                            coord._x_xxx___xxx___xxx_x___x == __x_xx___x__xxx____xx_._xx__x__x_xxx____xx___x &&
                            coord.__xxxx_x_x_x_xx_xx____xx);

                    if (wsc is not null)
                    {
                        __x_xx___x__xxx____xx_._x__xx_x__x_xxx________(wsc, false, true);
                        // The text fields are reassigned and the labels rebuilt on the application
                        // thread, because the widgets must not be touched from the background
                        // task.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            _statusText = __x_xx___x__xxx____xx_._____x__xx___xxxx____;
                            _customText = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.___xxxx_xx_x_xxx_xx_xxx;
                            BuildLabels();
                        }, true);
                    }
                } catch (Exception ex)
                {
                    Logger._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("ÉëùÄØÛßÒªë±±\u0085\u0084\u0085\u009C\u0092c+tvR\u0007[E[1+5=eF", "") + ex));
                }
            });
        }


        private void BuildLabels()
        {
            // Called on the drawing canvas first every time, including the rebuild from the
            // background task.
            _xxxxxxxxxxx_xx_x___xx_x.__xx__xx_x___xxx_xx(_drawingCanvas);
            string headerStr1 = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("]IFBZ[m\u000B37*\u0012C&\u001Eîìñäû", "z[\r6ª\u0004ÓÐ"));
            int currentTop = (int)(_____xxx__xx_x__xx_x_xx.____xxxxx_xxx_xx__x * _scale);
            int offsetLeft = (int)(_____xxx__xx_x__xx_x_xx._x__xx_xx__x__x___x___ * _scale);

            // The version part falls back to null through ?. when the entry assembly has no
            // version.
            Label expiryLabel = new ___x_____xx_x_x_x_xx_x__(_____xxx__xx_x__xx_x_xx.___xxx_xx___x__xx__x_x__ + Assembly.GetEntryAssembly().GetName().Version?.ToString())
            {
                TextColor = _____xxx__xx_x__xx_x_xx._____x__x__x_xxx_xxx_x,
            };
            expiryLabel.Font = expiryLabel.Font.WithSize(_____xxx__xx_x__xx_x_xx._xxx_x_xx_xxx___x__x__xx * _scale);

            _drawingCanvas.AddChild(expiryLabel, offsetLeft, currentTop);

            // Moves down by the scaled font size plus 4 scaled pixels; for a font size of 12 at
            // scale 1 that is 16.
            currentTop += (int)((_____xxx__xx_x__xx_x_xx._xxx_x_xx_xxx___x__x__xx * _scale) + 4 * _scale);


            double labelFontSize = _____xxx__xx_x__xx_x_xx.__x_x_xx_xx___xxx__xxx * _scale;

            // -1 means no value, so this line is shown only when the value is present.
            if (__x_xx___x__xxx____xx_._xx___xxxxx______x_x_x_x != -1)
            {
                Label newLabel2 = new ___x_____xx_x_x_x_xx_x__(headerStr1 + DecodeString("BS", "") + string.Format(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "&}}A\u008F\t°\u0084Ê")), WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.__x_x________xxxxxxx_x__(__x_xx___x__xxx____xx_.___xxxxx____xx_xxxx_xxx_, true, true, false, false)))
                {
                    TextColor = _____xxx__xx_x__xx_x_xx.__x____xx___xxxx___x__x,
                };
                newLabel2.Font = newLabel2.Font.WithSize(labelFontSize);
                newLabel2.WidthRequest = newLabel2.MinWidth = 250;

                _drawingCanvas.AddChild(newLabel2, offsetLeft, currentTop);
                currentTop += LineHeight;
            }

            // Resets currentTop to a fixed scaled position, so the rows below do not depend on how
            // many header rows were drawn.
            currentTop = (int)(_____xxx__xx_x__xx_x_xx._xx_x__x__xxx_xxx_xxxx__ * _scale);

            bool hasCustomString = !string.IsNullOrEmpty(_customText);
            // When a custom text will be shown and this flag is set, the block starts one line
            // higher to make room for it.
            if (hasCustomString && _____xxx__xx_x__xx_x_xx.___xxx_x_xxxxx_xx_xxxx_)
                currentTop -= LineHeight;


            Label newLabel3 = new ___x_____xx_x_x_x_xx_x__(_statusText)
            {
                TextColor = _____xxx__xx_x__xx_x_xx.__x____xx___xxxx___x__x,
            };
            newLabel3.Font = newLabel3.Font.WithSize(labelFontSize);
            _drawingCanvas.AddChild(newLabel3, LeftMargin, currentTop);
            currentTop += LineHeight;



            // Takes the smaller of the two values that are not -1. For example, 20 and 12 give 12;
            // -1 and 40 give 40, which shows no warning because it is not under 30.
            int daysLeft = -1;

            if (__x_xx___x__xxx____xx_._xx___xxxxx______x_x_x_x != -1)
            { //expiry date
                daysLeft = __x_xx___x__xxx____xx_._xx___xxxxx______x_x_x_x;
            }
            if (__x_xx___x__xxx____xx_.____x__x_x___xxx__xx__x != -1)
            { // issue date
                if (__x_xx___x__xxx____xx_.____x__x_x___xxx__xx__x < daysLeft || daysLeft == -1)
                    daysLeft = __x_xx___x__xxx____xx_.____x__x_x___xxx__xx__x;
            }
            if (daysLeft != -1 && daysLeft < 30)
            {
                string str2;

                // Also true when both values are equal; the text then depends on whether the
                // status equals OK.
                if (daysLeft == __x_xx___x__xxx____xx_.____x__x_x___xxx__xx__x)
                { // issue date                
                    if (__x_xx___x__xxx____xx_.__x__x__xxxxxxxx_xxx_xxx == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xx__x__x______x_x.OK)
                    {
                        str2 = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""));
                    }
                    else
                    {
                        str2 = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "7\u000BpÅ"));
                    }
                }
                else
                {
                    str2 = headerStr1;
                }

                // Uses a separate text for exactly one day; otherwise the count is formatted into
                // the text.
                string str3 = daysLeft == 1 ? WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "")) : string.Format(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("o[X,(){\u001D\u0001\u0005\u0004\u000CQÃõäòÐÌÃþÐ\u0081\u00ADª©", "\u00071å\r1j«")), daysLeft);
                str3 = str2 + DecodeString("<", "") + str3;

                // When this flag is set, the whole warning text is replaced by a fixed message.
                if (__x_xx___x__xxx____xx_.__x_xxx_xxx__xxx_x_x___)
                {
                    str3 = headerStr1 + DecodeString("S", "") + WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("\0\"35\u000F\0@4\u001Eìÿå¶ÚÞÝÝÉ§\u00AD", ""));
                }

                Label newLabel2 = new ___x_____xx_x_x_x_xx_x__(str3)
                {
                    TextColor = ___xxxxxxxxxxxx____x____._x__x___xxxxx_xx_xx___,
                };
                newLabel2.Font = newLabel2.Font.WithWeight(FontWeight.Bold).WithSize(labelFontSize);
                // This test reads the first value directly rather than daysLeft.
                if (__x_xx___x__xxx____xx_._xx___xxxxx______x_x_x_x < 8) newLabel2.Font = newLabel2.Font.WithSize(15 * _scale);
                newLabel2.WidthRequest = newLabel2.MinWidth = (250 * _scale);

                _drawingCanvas.AddChild(newLabel2, LeftMargin, currentTop);
                currentTop += LineHeight;
            }

            if (hasCustomString)
            {
                Label newLabel4 = new ___x_____xx_x_x_x_xx_x__(_customText)
                {
                    TextColor = _____xxx__xx_x__xx_x_xx.__x____xx___xxxx___x__x,
                };
                newLabel4.Font = newLabel4.Font.WithSize(labelFontSize);
                _drawingCanvas.AddChild(newLabel4, LeftMargin, currentTop);
                currentTop += LineHeight;
            }

            // A donation row is added when showDonation is true. It is placed at fixed scaled
            // coordinates when the flag below is set, or otherwise in line with the other rows,
            // with the label 5 pixels right of the image and 2 pixels lower.
            if (_showDonation)
            {
                // donations paying license
                currentTop += (int)(15 * _scale);

                _x__x___x___x_xx_xx donationImageView = new _x__x___x___x_xx_xx()
                {
                    __x_____x_x_x_x__xx__xx_ = _____xxx__xx_x__xx_x_xx.__x_xxxxx_x_xx_x_x__x_x_
                };

                Label donationLabel = new ___x_____xx_x_x_x_xx_x__(_donationText)
                {
                    TextColor = _____xxx__xx_x__xx_x_xx.__x____xx___xxxx___x__x,
                };
                donationLabel.Font = donationLabel.Font.WithSize(labelFontSize);
                if (_____xxx__xx_x__xx_x_xx.__xx___x__x__xx_xxxx___x)
                {
                    _drawingCanvas.AddChild(donationImageView, (int)(_____xxx__xx_x__xx_x_xx._x__xx_x____xxxx_xxx * _scale), (int)(_____xxx__xx_x__xx_x_xx._x__x__xx_x_____xxx___xx * _scale));
                    _drawingCanvas.AddChild(donationLabel, (int)(_____xxx__xx_x__xx_x_xx._x__xx_x____xxxx_xxx * _scale), (int)(_____xxx__xx_x__xx_x_xx._x__x__xx_x_____xxx___xx * _scale) + (int)(25 * _scale));
                }
                else
                {
                    _drawingCanvas.AddChild(donationImageView, LeftMargin, currentTop);
                    _drawingCanvas.AddChild(donationLabel, (LeftMargin + donationImageView.Bounds.Width + 5), currentTop + 2);
                }

                currentTop += LineHeight;
            }
            else if (__x_xx___x__xxx____xx_.__x__x__xxxxxxxx_xxx_xxx == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xx__x__x______x_x.OK &&
                 !__x_xx___x__xxx____xx_._xxx__x_xxx__x____xxxxx_ ||
                !__x_xx___x__xxx____xx_._x_x_xxxxx___x__xx___x)
            {

                // non donations
                Button linkButton = new _x___xxxx__xx_x__x_x_xxx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "\u0096\u0006¯\u0017O>0þ©C&2=%µ")), ____xx_xx_xxx_x_xxx___x._xx_xx___x___xx_xx___x_x, ____xx_xx_xxx_x_xxx___x._xxx______x_xx_x_xxxx_x);

                // The button is 140 by 24 pixels times _scale and sits 5 scaled pixels below the
                // current row.
                double width = 140 * _scale;
                double height = 24 * _scale;

                _drawingCanvas.AddChild(linkButton, new Rectangle(LeftMargin, currentTop + (int)(5 * _scale), width, height));
                linkButton.Clicked += (sender, e) =>
                 {
                     ____xx_xx_xxx_x_xxx___x._xx_x_x_xxxxxxx____x_xx_();
                 };
            }
        }
    }
}
