/*
 * Defines a layout record, a panel with no side margins, and a popup that hosts a read-only
 * wrapper view. The popup gets its widget and wrapper view together from one factory call,
 * configures the view, fills it with text fetched through its owner, and resets its own height
 * whenever the view raises an event carrying a measured value. A link click forwards matching
 * targets to the owner and then disposes the popup. Dispose also passes the disposal on to the
 * wrapper view.
 */
using System;
namespace WelreLio.___xx__x___x__xxx__xxx {
    /// <summary>
    /// Immutable record pairing an item index with a left and top position and a kind value. All
    /// four fields are set only by the constructor.
    /// </summary>
    public class ItemLayoutInfo {
        public readonly int Index;
        public readonly float Left;
        public readonly float Top;
        public readonly Ixlerio.__xxxx__xx__x_xxxxxx___._xx___x___xxx_xx_xx_xx_ Kind;
        public ItemLayoutInfo(int index, float left,
            float top, Ixlerio.__xxxx__xx__x_xxxxxx___._xx___x___xxx_xx_xx_xx_ kind) {
            Index = index;
            Left = left;
            Top = top;
            Kind = kind;
        }
    }
    public class MarginlessPanel :
        WelreLio.___xx__x___x__xxx__xxx.__x__xx_x_xx__x_______x_ {
        public MarginlessPanel(
WelreLio.___xx__x___x__xxx__xxx.___x_x__x_xxxx___xxxxxxx owner) : base(owner) {
            // Enables the inherited widget member and sets its left and right margins to zero. Top
            // and bottom margins are left as they are.
            _xx___xx_x____xxx__xx__x.Sensitive = true;
            _xx___xx_x____xxx__xx__x.MarginLeft = 0;
            _xx___xx_x____xxx__xx__x.MarginRight = 0;
        }
        protected override string __xx_xx__x___x_xx__ => DecodeString("", "¦Z¤½Ü[");
        /// <summary>
        /// XORs each character with the sum of the first four key characters plus seven times its
        /// index, all modulo 255. The key needs at least four characters, or indexing throws. An
        /// empty text gives an empty result.
        /// </summary>
        private static string DecodeString(string text, string key) {
            var seed = (char)(key[0] + key[1] +
                key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length;
                i++) chars[i] =
                        (char)(chars[i] ^
                               (seed + i * 7) % 255);
            return new string(chars);
        }
    }
    public class WrapperViewPopup :
        WelreLio.___xx__x___x__xxx__xxx._xxxx___x___xx__x__xx__x {
        private WelreLio.___xx__x___x__xxx__xxx._______x_xxx__xx_xxxx_x
            controller;
        private Ixlerio.IIxlerioWrapperView
            wrapperView;
        private Xwt.Widget viewWidget;
        private const int MinHeight = 10;
        private const int MaxHeight = 400;
        public WrapperViewPopup(
            WelreLio.___xx__x___x__xxx__xxx._______x_xxx__xx_xxxx_x
            owner) : base(owner) {
            controller = owner;
            // The factory returns the widget and fills wrapperView through the out parameter. The
            // configuration below depends on that out value, so it must come first.
            viewWidget =
                _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_
                    .________x_xx_x_x_x___x__(Ixlerio._xxx___x_____x__xx__x__x.Notes, true, out wrapperView);
            wrapperView.____x_x_xxx__xxxx_xx_xx_._x_x__x_xxx___x____xxxx._x__x_xx__xxx_xx___x__xx =
                Ixlerio.__xxxx__xx__x_xxxxxx___.__x__xxx___x_x_x_x_xxxx_.ReadOnly;
            wrapperView.____x_x_xxx__xxxx_xx_xx_._x_xx__x_xx____xx_xx____ = true;
            wrapperView.____x_x_xxx__xxxx_xx_xx_.______x__xx_xxx___x_xxx = true;
            wrapperView.____x_x_xxx__xxxx_xx_xx_._xxx_____xxx__xx_xx___x_ = true;
            wrapperView.____x_x_xxx__xxxx_xx_xx_._xx_x_x_x_xxx_xx_x_x___x = false;
            wrapperView.____x_x_xxx__xxxx_xx_xx_.__x_xxxxxxx__x_xxx_x_x_x = true;
            wrapperView.____x_x_xxx__xxxx_xx_xx_._x___x_xx_xxxx_x_xxxx__x = 90;
            wrapperView.____x_x_xxx__xxxx_xx_xx_._______xxxxx___xx_x_____(
                controller.__xxx_____xx__x_x___x
                    ._______x___x__xx____xx__, false);
            wrapperView.____x_x_xxx__xxxx_xx_xx_
                .___xxxxx__x__x__x_xx__xx(5, 5, 5, 5);
            wrapperView
                .__xx_x_x__xxxxxxxx_xxx += OnLinkClicked;
            // Runs after the factory call because it packs viewWidget into the popup's content.
            InitializeLayout();
            // Asks the owner for text using one of its members and the index 0, then loads that
            // text into the view.
            var text = controller._x_x_xxx___x_x__
                .____xx_____x_xxx__xx___(controller.__xx_xxx_xx__x____xx___x
                    ._x_xxx_x__x_x__xx__xxxxx, 0);
            wrapperView.____x_x_xxx__xxxx_xx_xx_._x_x__x_xxx___x____xxxx.__xx_x_xx__xxxxx__x_x_x(
                wrapperView.____x_x_xxx__xxxx_xx_xx_._x_x__x_xxx___x____xxxx
                    ._xxx__x__xxx_x__xx___xx, text);
            wrapperView._xxxx__x_xx_xxx_xxx_x_ += (object sender,
                Ixlerio._x____x_x_xx_xxxx__xxxx.___xxx_x__xx__x______
                    e) => {
                        // Height is 10 plus the event's value, capped at 400. For example, 120
                        // gives 130, and 500 gives 410, which is capped to 400.
                        Height = Math.Min(400,
                            10 + e.
                                _xx_xxxx__xx__x___x__);
                    };
        }

        private void OnLinkClicked(object sender,
            Ixlerio._x____x_x_xx_xxxx__xxxx._xx__x_xxxxxx_x_x_
                e) {
            // Only targets that start with the decoded prefix are forwarded. The decoded text has
            // one character, so Substring(1) removes just that prefix before the rest goes to the
            // owner.
            if (e.___xxxxxxxxx__x_x_xx_x__.StartsWith(
                        DecodeString("í", "Ý\u001B\u0004Ñ¤LI\u0093ì"))) controller.
                    __xxx_____xx__x_x___x._x_x___x__xxx_xx__xxx_(
                        e.___xxxxxxxxx__x_x_xx_x__
                            .Substring(1));
            // Sets the event's flag and disposes the popup for every link click, forwarded or not.
            e._xxx_x_____x_x_xxxxx_x_x = true;
            this.Dispose();
        }

        private void InitializeLayout() {
            Height = 10;
            Width = 250;
            // Starts at height 10 and width 250. The height event later replaces the height.
            viewWidget.Margin = 4;
            BackgroundColor = XwtWidgetHelper._x___x__x_x__xx_____x(
                wrapperView.____x_x_xxx__xxxx_xx_xx_
                    ._______x___x__xx____xx__.__x_xxx_xx_xx_______x);
            var hBox = new Xwt.HBox();
            hBox.PackStart(viewWidget, true, true);
            Content = hBox;
        }

        /// <summary>
        /// Base disposal runs first. Then the wrapper view's release method is called if a wrapper
        /// view was assigned.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (wrapperView != null)
                wrapperView.__xxxxxx_xxx_xxxxxxx__x_();
        }
        private static string DecodeString(string text,
            string key) {
            var seed = (char)(key[0] + key[1] +
                key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length;
                i++) chars[i] =
                        (char)(chars[i] ^
                               (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
