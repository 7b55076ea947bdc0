/*
 * Shows rich text in a fixed-width popup built around a view obtained from the context. The
 * constructor configures the view, applies a stored setting, and ties the popup's height to the
 * view's resize event, capped at 400. A link that starts with a decoded one-character prefix
 * passes the rest of the link to the context. Any link click then closes the popup, and disposal
 * also calls a method on the view.
 */
using Ixlerio.______x__xx_xxxxx_xx_x;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class RichTextTooltip : _xxxx____x___xx_xxx____x
    {
        private __x____xx__xxxx___xxx_x_ _context;
        private IIxlerioWrapperView _wrapperView;
        private Widget _textWidget;
        private const int BaseHeight = 10;
        private const int MaxHeight = 400;

        public RichTextTooltip(__x____xx__xxxx___xxx_x_ context)
            : base(context)
        {
            _context = context;

            // The out parameter fills _wrapperView, which every line after this one relies on.
            _textWidget = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.__x__xxx___xxx___xxx_xx_(Ixlerio._xx_xxx_x__x_x____x_x_x_.RichText, true,
                out _wrapperView);

            _wrapperView.__x___x_x__xxx______x_.___xxx__x_x___xx_xx__x.______x_x_x_xxxx_xx_ = Ixlerio._x_x_xxxx______xx___x__x._xx_x___xxx_x_____xxxx__.Word;
            _wrapperView.__x___x_x__xxx______x_.___xxx__x_x___xx_xx__x.___x_x__x__x__x_x_xx = true;
            _wrapperView.__x___x_x__xxx______x_.__x__xxxxxxxx_xxxxx_x_ = true;
            _wrapperView.__x___x_x__xxx______x_.__xx_xx____x_____x__x__x = true;
            _wrapperView.__x___x_x__xxx______x_._xxxx_x_xxxxx__xxxxxxxx_ = false;
            _wrapperView.__x___x_x__xxx______x_._xxx_xxx__x__x____ = true;
            _wrapperView.__x___x_x__xxx______x_._x__xx_xxx_x_x_x_xx_xxx_ = 90;
            _wrapperView.__x___x_x__xxx______x_._xx___x___x___x____xx_xx(_context._xx_x_x_x__x_xxx__x__.___x_x___x_______x_xx_,
                false);
            _wrapperView.__x___x_x__xxx______x_._xxxxxx_x___xx____x__xxx(5, 5, 5, 5);

            _wrapperView.__xx_x__xxx___xxxxx__xx += OnLinkActivated;

            // This must come after the view setup, because the layout reads from _wrapperView and
            // places _textWidget.
            InitializeLayout();

            // Reads a stored setting, defaulting to 0, and applies it to the view.
            var settingValue = _context._x__x___xxx_x__x____x_.___x___xxx_xxxxxx_____xx(
                _context.___x___x_x_x__x_xxxx__x_._x_x__xxxx_x__x__xx_xxx, 0);
            _wrapperView.__x___x_x__xxx______x_.___xxx__x_x___xx_xx__x._x__xxxxx__xxxxxx_x_xx__(
                _wrapperView.__x___x_x__xxx______x_.___xxx__x_x___xx_xx__x.__x___x__xx_xx_x_xx_x_, settingValue);

            // Change the height as the window grows
            _wrapperView._xx__x____x______x_xx_xx += (sender, args) =>
            {
                // Adds 10 of padding to the reported size and caps the result: 150 gives 160, and
                // 500 gives 400.
                Height = System.Math.Min(MaxHeight, BaseHeight + args.__xx_xxx_x______xxxxxxxx);
            };
        }

        private void OnLinkActivated(object sender, _xx__x__x_xx___x_xxx_x__ args)
        {
            // Follow the link
            if (args.___x____xx_x_x___x_xxx_.StartsWith(DecodeString("o", "¢îòÇ£\u0011?")))
            {
                // The prefix decodes from a one-character string, so Substring(1) strips exactly
                // the prefix before passing the rest on.
                _context._xx_x_x_x__x_xxx__x__.__x_x_xx_xx_xx_x__xx_xxx(args.___x____xx_x_x___x_xxx_.Substring(1));
            }

            args._x_xxxxxx_x____xx_xx____ = true;
            // This runs for every link, followed or not, so any click closes the popup after
            // marking the event handled.
            Dispose();
        }

        private void InitializeLayout()
        {
            // Set an initial height, will be dynamically resided to fit the text,
            // up to a hard limit
            Height = BaseHeight;
            Width = 250;

            _textWidget.Margin = 4;

            BackgroundColor = _________x__xxxx______x._____x__xxxx_xxx__x_xx(
                _wrapperView.__x___x_x__xxx______x_.___x_x___x_______x_xx_.____x__xx__xxxx_xx____x);

            var box = new HBox();
            // Expand and fill let the text take the whole popup width.
            box.PackStart(_textWidget, true, true);
            Content = box;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Cleans up the view after the base class. The null check skips this if no view was
            // set.
            _wrapperView?._xxxxx____x____xx__xx_x_();
        }

        private static string DecodeString(string value, string key)
        {
            // Same routine as the panel's: the key needs four characters, and their sum seeds a
            // mask of (seed + 7i) % 255 for each position.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
