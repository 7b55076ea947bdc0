/*
 * Defines an immutable search entry plus a button and a popup for a search feature. The popup
 * hosts a single-selection wrapper view that starts out holding the owner's current text. The view
 * reports its content size, and the popup grows to fit between fixed bounds. When an item is
 * activated, the popup may forward part of its string to the owner, and it then always closes
 * itself.
 */
using Ixlerio.__xxxxx__x______x____xx;
using Ixlerio._xxx_x__xxx___x___x_xxx;
using System;
using System.Linq;
using WelreLio.__x_x___xx_x_x_x___xx__x;
using WelreLio.___xxxxx_x_x_x_x__x___x___xx_xxxx___xxxx__x_x_;
using Xwt;


namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    /// <summary>
    /// Read-only holder for an index, an X/Y offset pair and an element; all fields are set once in
    /// the constructor.
    /// </summary>
    public class SmartSearchEntry
    {
        public readonly int Index;
        public readonly float OffsetX;
        public readonly float OffsetY;
        public readonly __x__x___x_xxxxx_xxx__x_ Element;

        public SmartSearchEntry(int index, float offsetX, float offsetY, __x__x___x_xxxxx_xxx__x_ element)
        {
            Index = index;
            OffsetX = offsetX;
            OffsetY = offsetY;
            Element = element;
        }

    }

    public class SmartSearchButton : ___x_____x_xx_x_xxx__
    {

        public SmartSearchButton(__xx_xx_x_x___x___xxxx parent) : base(parent)
        {
            // Makes the inherited control responsive and removes its left and right margins so the
            // button sits flush against its neighbours.
            __x_x_xxx_x_x__xxx__x_xx.Sensitive = true;
            __x_x_xxx_x_x__xxx__x_xx.MarginLeft = 0;
            __x_x_xxx_x_x__xxx__x_xx.MarginRight = 0;
        }
        protected override string ____x____________x_xxxxx
        {
            get
            {
                // The text is produced at run time by DecodeString rather than stored as a
                // literal.
                return DecodeString("Ïçûóî", " ze\u0081[");
            }
        }
        private static string DecodeString(string encoded, string key)
        {
            // The key must have at least four characters, or indexing throws. The seed is their
            // sum, wrapped to 16 bits by the char cast.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % is applied before the ^, so each character is XORed with (seed + 7·i) mod
                // 255. For a seed of 300, position 2 uses (300 + 14) % 255 = 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    public class SmartSearchPopup : _xxxxxx__xxxxxxx__x_xxxx
    {
        private _xx_____x____x_xxx__x_x _owner;
        private IIxlerioWrapperView _wrapperView;
        private Widget _viewWidget;
        private const int MinHeight = 10;
        /// <summary>
        /// Bounds for the popup height, which tracks the wrapper view's reported content size.
        /// </summary>
        private const int MaxHeight = 400;

        public SmartSearchPopup(_xx_____x____x_xxx__x_x owner) : base(owner)
        {
            _owner = owner;
            _viewWidget = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.____xxx__x__xx_xx_xxxxx_(Ixlerio._x___x_x_x___x___x___x__.Dialog, true, out _wrapperView);
            _wrapperView.__xxx_x_x___xxx__xxxx._xx_x_x__xxx_x___xxx_x__._x__xx__xxx_____x_xx__xx = _x_x_x__x__x__x__x_xx___.Single;
            _wrapperView.__xxx_x_x___xxx__xxxx._xx_x_x__xxx_x___xxx_x__._x_x____x_x___x___xx___ = true;
            _wrapperView.__xxx_x_x___xxx__xxxx.__x___xx__x____xx_xxxxx = true;
            _wrapperView.__xxx_x_x___xxx__xxxx.______x_xx__xxxx_xx____x = true;
            _wrapperView.__xxx_x_x___xxx__xxxx.___xx_xxxxx___x__x_x_xx_ = false;
            _wrapperView.__xxx_x_x___xxx__xxxx._____x__xxx_x__x__x__xxx = true;
            _wrapperView.__xxx_x_x___xxx__xxxx.___xx__x_____x___xx___x = 90;
            _wrapperView.__xxx_x_x___xxx__xxxx.__________xx_xxxxx_x__(_owner._x_xxx_xxx_x__x_xx_x_x._x_xxxxx_xxxxx_xxxxxxxxx, false);
            _wrapperView.__xxx_x_x___xxx__xxxx.__xx__xx_x__xx_x__x_x_xx(5, 5, 5, 5);
            // This hook is how activation reaches OnItemActivated, which closes the popup.
            _wrapperView.___x__x_xx___xxx____x___ += new System.EventHandler<_xx_xx_x_x__x_xxx__x_xxx>(OnItemActivated);

            BuildLayout();
            // Reads the owner's current text so the view opens with that value already applied
            // below.
            string currentString = _owner.__x_x_xxxx_xxx___xx__x__._xx___x__x__x__x______x(_owner._______x_xxxxxxxx__xxxx._x__xx_xxxxxx_xx_x__x_x_, 0);
            _wrapperView.__xxx_x_x___xxx__xxxx._xx_x_x__xxx_x___xxx_x__._x__xx_xx_x__x_x_x_xx_(_wrapperView.__xxx_x_x___xxx__xxxx._xx_x_x__xxx_x___xxx_x__._x____xx__x__x_xxxxxxx_x, currentString);

            _wrapperView._x_x_xx_xx_x_xxxxxx__xx_ += (sender, e) =>
            {
                // Adds the MinHeight padding, then caps the result. A reported 150 gives 160, and
                // 500 gives 400.
                Height = Math.Min(SmartSearchPopup.MaxHeight, 
                    SmartSearchPopup.MinHeight + e.___x_xxx____x___xxxxxx_x);
                return;
            };
        }

        private void OnItemActivated(object sender, _xx_xx_x_x__x_xxx__x_xxx e)
        {
            // The decoded prefix is one character long, because decoding keeps the input length.
            // Substring(1) then removes exactly that prefix.
            if (e._x_xxxx__xx_xx__xxxx__x.StartsWith(DecodeString("k", "W¬\u001D'Ü")))
            {
                _owner._x_xxx_xxx_x__x_xx_x_x._xx_xxxxx_____xx___x__(e._x_xxxx__xx_xx__xxxx__x.Substring(1));
            }
            // Marks the event handled before disposing, so the popup closes after every
            // activation, whether or not anything was forwarded.
            e.__x_x__x_xx__x_xx_x_x__ = true;
            base.Dispose();
        }

        private void BuildLayout()
        {
            Height = SmartSearchPopup.MinHeight;
            Width = 250;
            _viewWidget.Margin = 4;
            BackgroundColor = _xxxxxxxxxxx_xx_x___xx_x.___x__xx_x_x__x__x(_wrapperView.__xxx_x_x___xxx__xxxx._x_xxxxx_xxxxx_xxxxxxxxx.__x_xxxx_______xxxx_);

            var hbox = new HBox();
            hbox.PackStart(_viewWidget, true, true);

            Content = hbox;
        }

        /// <summary>
        /// Lets the base release the popup first, then runs the wrapper view's cleanup call if a
        /// view was created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (_wrapperView != null)
                _wrapperView.__x_xxx___x__x____xx__x_();
        }
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
