/*
 * Hosts a single entry widget in a small dialog whose width comes from a constructor flag and
 * whose height follows the entry. The constructor stores its three flags, builds the entry and its
 * box, configures the entry, and then applies text and background colours read from the host
 * data's style. When the entry raises its closing event, the dialog disposes itself, and Dispose
 * raises one of two public events depending on whether the cancel method ran first. The string
 * properties read the entry's text, some of them only when the entry's state object reports a
 * particular kind.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Design;

#pragma warning disable CS1591

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class ________xx_x_xxxxx_____x : ___x__xx__x__x____xxxxx_, CancellableDialog
    {
        /// <summary>
        /// Raised from Dispose when the cancel method has not run before disposal.
        /// </summary>
        public EventHandler ___x__x___xxx______x_xx;
        /// <summary>
        /// Raised from Dispose instead of the event above once the cancel method has set the
        /// cancelled flag.
        /// </summary>
        public EventHandler _xx__xxxxxx_x_xx__xxx;
        /// <summary>
        /// Set only by the cancel method; Dispose reads it to choose which of the two events fires.
        /// </summary>
        private bool cancelled;
        private _xxx_____x____x_xxx___ host;
        private WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_ thecolor;
        private WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_ thebgcolor;
        /// <summary>
        /// Added to the content height in UpdateHeight and subtracted from the dialog width for the
        /// entry's width request: 500 - 16 = 484 when wide, 320 - 16 = 304 otherwise.
        /// </summary>
        private const int padding = 16;
        /// <summary>
        /// Last height reported by the entry's size-changed event; until that event fires it is
        /// zero, so the dialog height is just the padding, 16.
        /// </summary>
        private float contentheight;

        /// <summary>
        /// Read through the host on every access, so the host must be assigned before the first
        /// read; the constructor assigns it first.
        /// </summary>
        private WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx thedata
        {
            get
            {
                return host._x_xx_____x__x_xx_xx_xx_;
            }
        }

        public bool _x__xx_xxxxxxxxxx_x__x { get; set; }

        public bool _x__x___x__x_xx_xx_____ { get; private set; }

        /// <summary>
        /// Décode quelques strings
        /// </summary>
        private static string DECODE(string txt, string key)
        {
            // The key's first four characters are summed into one char, with any overflow
            // wrapping, to form the base of the mask.
            var code = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);

            var chars = txt.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (base + 7·i) mod 255, so the mask stays within
                // 0–254 and changes with position; XOR is its own inverse, so running the same key
                // over the output restores the input.
                chars[i] = (char)(chars[i] ^ ((code + i * 7) % 255));
            }
            return new string(chars);
        }

        public bool _x_xxxxx_xx_x__xxx____x_ { get; private set; }

        public bool _xx__xxx____x__xxx__x_ { get; private set; }

        /// <summary>
        /// 6 when the platform flag reports Mac, otherwise 0.
        /// </summary>
        private int extraoffset = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 6 : 0;

        /// <summary>
        /// Order matters: the flags are stored before BuildContent because it reads all three;
        /// SetupEntry runs after BuildContent because it configures the entry created there;
        /// colours are applied last, once the entry exists.
        /// </summary>
        public ________xx_x_xxxxx_____x(_xxx_____x____x_xxx___ host, bool entryOption, bool alternateLabel, bool wide) : base(host)
        {
            this.host = host;
            _x__x___x__x_xx_xx_____ = entryOption;
            _x_xxxxx_xx_x__xxx____x_ = alternateLabel;
            _xx__xxx____x__xxx__x_ = wide;
            BuildContent();
            SetupEntry();
            WelreLio.___xx_xxx_________xx_x__._xx_x__xxx______xxx__xx_ style = thedata.__x__x___xxxxxxx____xxxx._x_xxx__x_xx_x___xx_xx_;
            thecolor = style._xx____x_xxx__xxx_x_._xx_x_xx___x_xx_xxxxxxx;
            thebgcolor = style._xx____x_xxx__xxx_x_.__x__x__xxxx_xx____x_x;
            ApplyColors();
        }

        public _xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx ___x_x__xx_xxxx__xx_x_ { get; private set; }

        private void UpdateHeight()
        {
            double height = contentheight + padding;
            Height = height;
        }

        private void BuildContent()
        {
            // Width is set before the entry is built because the entry's width request is derived
            // from it.
            Width = _xx__xxx____x__xxx__x_ ? 500 : 320;
            ___x_x__xx_xxxx__xx_x_ = new _xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx(host, _xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx._xx_xxxxx__xx_____x_._x_xxx_xxx__xx__xx______, true, true, false, false, false, _x__x___x__x_xx_xx_____, _x_xxxxx_xx_x__xxx____x_, false, false);
            // Picks one of two localized texts according to the alternate-label flag.
            ___x_x__xx_xxxx__xx_x_.__xxxxx__x__x____xx_x__x = _x_xxxxx_xx_x__xxx____x_
                ? WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DECODE("", "R\u0011N?Â¬ð\""), 0, false)
                : WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DECODE("", "ù×ñô\t§wñ"), 0, false);
            ___x_x__xx_xxxx__xx_x_.____x_____xxx_x_x__x___ = -8;
            ___x_x__xx_xxxx__xx_x_.WidthRequest = Width - padding;
            ___x_x__xx_xxxx__xx_x_.Margin = 8;
            // Keeps the dialog height in step with the entry through OnEntrySizeChanged.
            ___x_x__xx_xxxx__xx_x_.___xxxxx__x____xx___x_ += OnEntrySizeChanged;

            VBox box = new VBox() { VerticalPlacement = WidgetPlacement.Center, HeightRequest = 38, MarginTop = 8, MarginBottom = 8 };
            box.PackStart(___x_x__xx_xxxx__xx_x_);
            Content = box;
            // Runs before any size event, so the first height comes from a zero content height.
            UpdateHeight();
        }

        protected override void OnContentMadeVisible()
        {
            ___x_x__xx_xxxx__xx_x_.SetFocus();
            // Focus is given first, then the entry is called with null.
            ___x_x__xx_xxxx__xx_x_._x___xxxxxx_x_xx___xx__x(null);
        }

        private void SetupEntry()
        {
            ___x_x__xx_xxxx__xx_x_._xx___xx__x_x__xxx__xxxx = WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__xxx____xx__xx_x__.Filter;
            ___x_x__xx_xxxx__xx_x_._xx_______xx_xxx_x_x____ += (sender, e) =>
            {
                // Closing the entry disposes the dialog, and Dispose then raises the completion or
                // the cancel event.
                Dispose();
            };
            ___x_x__xx_xxxx__xx_x_._xxxx____x_x_x__x_xx__(1024);
        }

        /// <summary>
        /// Clears the text and marks the dialog cancelled so that a later Dispose raises the cancel
        /// event; it does not dispose the dialog by itself.
        /// </summary>
        public void __x___xxxx_xx___xx_____()
        {
            ___x_x__xx_xxxx__xx_x_._x__xxxx_x_x_xxx__x = "";
            ___x_x__xx_xxxx__xx_x_.__xx_x__x_xx______xx_x();
            cancelled = true;
        }

        private void ApplyColors()
        {
            ApplyTextColor();
            ApplyBackgroundColor();
        }

        /// <summary>
        /// Couleur du texte
        /// </summary>
        private void ApplyTextColor()
        {
            ___x_x__xx_xxxx__xx_x_.TextColor = __x_xxx__xx__xx__x__x__.______xx_x___x__x__xx__x(thecolor);
        }

        /// <summary>
        /// Couleur du fond
        /// </summary>
        private void ApplyBackgroundColor()
        {
            ___x_x__xx_xxxx__xx_x_.BackgroundColor = __x_xxx__xx__xx__x__x__.______xx_x___x__x__xx__x(thebgcolor);
        }

        /// <summary>
        /// The events are raised before base disposal, so handlers can still read the entry text
        /// through the properties; after a cancel, that text is the empty string set by the cancel
        /// method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!cancelled)
            {
                ___x__x___xxx______x_xx?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                _xx__xxxxxx_x_xx__xxx?.Invoke(this, EventArgs.Empty);
            }
            Application.Invoke(() =>
            {
                // Handed to Application.Invoke rather than run inline.
                ___x_x__xx_xxxx__xx_x_._xxxx_____xx__xx____x();
            }, true);
            base.Dispose(disposing);
        }

        public List<WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_> __x____xxx_x_x_x_xxx_x_x
        {
            get
            {
                return ___x_x__xx_xxxx__xx_x_._x_xxx_xx___xxx____xx___;
            }
        }

        public string _xx_xxx_x_xx_xx_xxxxxx
        {
            get
            {
                // The null-conditional makes a missing state object compare unequal, so the
                // property then returns null rather than throwing.
                if (___x_x__xx_xxxx__xx_x_.______xxx_xxx__xxx_x_xx?._xxx___xx___xx__xxx___ == _xxxxxx_xx_xxxx__xxx__x_.___xx____x__x_xxxxx__xx)
                {
                    return ___x_x__xx_xxxx__xx_x_._x__xxxx_x_x_xxx__x;
                }
                return null;
            }
        }

        public string _x_x_xxxxxxxxx__x_xx_xx_
        {
            get
            {
                // Same text as the property above, returned only for a different kind reported by
                // the state object.
                if (___x_x__xx_xxxx__xx_x_.______xxx_xxx__xxx_x_xx?._xxx___xx___xx__xxx___ == _xxxxxx_xx_xxxx__xxx__x_._x____x_xx_xx_x_xx_xxx_)
                {
                    return ___x_x__xx_xxxx__xx_x_._x__xxxx_x_x_xxx__x;
                }
                return null;
            }
        }

        public string __xx__xx_xx_xx__x_xx___x
        {
            get
            {
                // Returns the entry text whatever kind the state object reports.
                return ___x_x__xx_xxxx__xx_x_._x__xxxx_x_x_xxx__x;
            }
        }

        private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DECODE("", "\u0014\u001DÔNY"));

        private void OnEntrySizeChanged(object sender, Ixlerio.belretec._xx_xx_xxxx__xxx_x___x_x e)
        {
            // For example, a reported height of 40 gives a dialog height of 56.
            contentheight = e.____xxxx____x_x____xx__;
            UpdateHeight();
        }
    }
}
#pragma warning restore CS1591
