/*
 * Defines a panel and a notification popup. The panel adjusts an inherited widget in its
 * constructor and supplies a string decoded at run time. The notification gets a widget and a view
 * from the platform factory, configures the view, and passes it a string read from its parent. It
 * grows its own height as the view reports sizes, and closes itself on the first event handled by
 * OnLinkClicked. Before closing, it forwards any event text that begins with a decoded
 * one-character prefix to the parent.
 */
using Ixlerio;
using System;
using WelreLio;
using WelreLio.Config;
using WelreLio.Data.Help.JsonSaveds.Logs;
using WelreLio.Logs;
using Xwt;
using Ixlerio.___xxx_x__x____x__xx__x_x;
using Ixlerio.___x_x_x__xxxx____x__x;
using Ixlerio.__x__x_xxx_x_x___x_;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio.___x__xx___x_xx___x__xx;
using Ixlerio.__xx_x_x_xxx__xxxxx;
using Ixlerio._x__xx_x_xx____x;
using WelreLio.GUI_Brain.ComponentsBin.Help;

namespace WelreLio.GUI_Search
{
    public class LogOnlinePanel : _xxx____x____xxx__xxx
    {
        public LogOnlinePanel(_x____xx_x_xxxx_x__xx_ owner) : base(owner)
        {
            _x__xxxxxxx_xxxx_xx_x_x_.Sensitive = true;
            _x__xxxxxxx_xxxx_xx_x_x_.MarginLeft = 0;
            _x__xxxxxxx_xxxx_xx_x_x_.MarginRight = 0;
        }

        protected override string _x_xx_xx__xx____x_x_xx
        {
            get
            {
                return DecodeString("³jxvi", "Ë\u0096/lð'O\u0015;\u000B¾^\u0097");
            }
        }

        /// <summary>
        /// Sums the first four key characters into one char, then XORs each character with (sum + 7
        /// × index) mod 255; with a key sum of 300, index 2 uses (300 + 14) % 255 = 59. Running it
        /// again with the same key restores the input, and a key shorter than four characters
        /// throws.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char cryptKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] result = encoded.ToCharArray();
            for (int i = 0; i<result.Length; i++)
                result[i] = (char)(result[i] ^ ((cryptKey + (i * 7)) % 255 ));
            return new string(result);
        }
    }

    public class LogOnlineNotification : _xxxx_xx__x_xxx___x_xx_x
    {
        private _x_xxx__x_x_xx_x____x__x owner;
        private IIxlerioWrapperView wrapperView;
        private Widget contentWidget;
        private const int MinimumHeight = 10;
        private const int MaximumHeight = 400;

        public LogOnlineNotification(_x_xxx__x_x_xx_x____x__x parent) : base(parent)
        {
            owner = parent;

            // The factory returns the widget to display and, through the out parameter, the view
            // that every following setting and event acts on.
            contentWidget = __x__x_xx__x_x_xx___x_x.Platform._x__xxx_x____x_x___xx
                (_xx___xxxxxxxxxxxx_xxx__.Browser, true, out wrapperView);

            wrapperView._x____xxxx_x___x_xx__xx.___x_x_x_x_x_xxx__xxx_xx.___x_xxxxxxx_x_xx___x_xx = __x_x__x_xx_xxxxxx___x_.PERCENTESPECIFIC;

            wrapperView._x____xxxx_x___x_xx__xx.___x_x_x_x_x_xxx__xxx_xx._xx_x__x_xxxx_x_xx_x_x_ = true;
            wrapperView._x____xxxx_x___x_xx__xx.____xxx__xx___x_x__xxx = true;
            wrapperView._x____xxxx_x___x_xx__xx._xxxxx_xx_xx__x_x___x__x = true;
            wrapperView._x____xxxx_x___x_xx__xx._xx_xx_x_______x___xx_xx = false;
            wrapperView._x____xxxx_x___x_xx__xx._xxxx_____x_x__xxxx_x_x = true;
            wrapperView._x____xxxx_x___x_xx__xx._x_____x___x____x_xx_x = 90;

            wrapperView._x____xxxx_x___x_xx__xx.__xxxxxxx___x_xx__xx_xxx(
                owner._xxx___x_x____x____x_xx_.__xxx____x______x___x__x, false);

            wrapperView._x____xxxx_x___x_xx__xx._x_xxx__x_x_x__x___x(5, 5, 5, 5);

            wrapperView._xx__x__xxx_x_xx_xxx_x_x += OnLinkClicked;
            InitializeLayout();

            // Reads a string from the owner with one of its values and index 0, then gives it to
            // the view along with another of the view's own values.
            string url = owner._xxx__xxx____xx__xxxxxxx._xx_x_____xx_xxx_xx__x_x(
                owner.__xxx____x_xxx___xxx__x_.__xxx_xx___x__x_xxx____, 0);

            wrapperView._x____xxxx_x___x_xx__xx
                .___x_x_x_x_x_xxx__xxx_xx._x_x_xxxxx______x_xxxxxx(wrapperView._x____xxxx_x___x_xx__xx
                .___x_x_x_x_x_xxx__xxx_xx._x___x_xxx_x__x_x____x__, url);
            wrapperView._x__x_x_x___xxx_x__xx__x += (sender, e) => // Resizes the size of the box 
            {
                // Only the upper end is capped: a reported 120 gives a height of 130, while 500
                // gives 400.
                Height = Math.Min(MaximumHeight, MinimumHeight + e.__x__x_x_xx________x__x );
            };
        }

        private void OnLinkClicked(
            object sender, _x__x__x___x_xxxxxx__xxx e)
        {
            // The prefix decodes from a single character, so Substring(1) strips exactly that
            // prefix before the rest goes to the owner.
            if (e._x_x_x_x__x_xxx__x_xx.StartsWith(DecodeString("ù", ",\u0094r§Ö©)E\u0086½\u0096Àó.")))
                owner
                    ._xxx___x_x____x____x_xx_._xx__xxx__x_x_xxxxxx_xxx(e
                    ._x_x_x_x__x_xxx__x_xx.Substring(1));

            // Set on every call, whether or not the text was forwarded.
            e
                    ._x_x_x______xxx__x_xxx__ = true;

            // Every call closes the notification, so it handles at most one such event.
            Dispose();
        }

        /// <summary>
        /// Same arithmetic as the panel's private copy.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char cryptKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] result = encoded.ToCharArray();
            for (int i = 0; i < result.Length; i++)
                result[i] = (char)(result[i] ^ ((cryptKey + (i * 7)) % 255));
            return new string(result);
        }

        private void InitializeLayout()
        {
            // Starts at MinimumHeight; the resize handler grows it afterwards.
            Height = MinimumHeight;
            Width = 250;
            //margin
            contentWidget.Margin = 4;
            BackgroundColor = __x__x___x_xx_x__xxx__x_.__x_x_xx__x_xxx__x_xxx(
                wrapperView._x____xxxx_x___x_xx__xx.__xxx____x______x___x__x.__xx__xx_xx_____xx_xxxxx);

            // Packing with expand and fill lets the view take the whole box.
            HBox Content = new HBox();
            Content.PackStart(contentWidget, true, true);
            base.Content = Content;
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first, and the view is released afterwards only if it exists.
            base.Dispose(disposing);
            if (wrapperView != null)
                wrapperView.___x_xx__x__xxxx__xx___x();
        }
    }
}
