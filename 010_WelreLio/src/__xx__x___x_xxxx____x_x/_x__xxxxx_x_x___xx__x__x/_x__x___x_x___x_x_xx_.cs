/*
 * Holds static, read-only defaults for this partial class: the sizes of edit arrows and
 * free-object sample themes, the default arrow colours and link thickness, a prebuilt sample
 * theme, and two small enums for alignment and display state.
 */
using System;

namespace WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x
{
    public partial class _x__x___x_x___x_x_xx_
    {
        /// <summary>
        /// Passes text and key to EncodedStringTable.Decode; ProtectedText uses it once, when the
        /// type is initialized.
        /// </summary>
        private static string _xx__xx__x____x_x___xx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        public static readonly CoreFx.System.Drawing._x_x___xxxxx__x___xxxx EditArrowSize = new CoreFx.System.Drawing._x_x___xxxxx__x___xxxx(100f, 100f);
        public static readonly CoreFx.System.Drawing._x_x___xxxxx__x___xxxx FreeObjectSampleThemeSize = new CoreFx.System.Drawing._x_x___xxxxx__x___xxxx(32f, 32f);
        public static readonly float FreeObjectSampleThemeIconSize = 32;
        public static readonly WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___ DefaultLinddArrowColor = WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___._x_xxxxx_xxx_x_x_x_x____;
        public static readonly WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___ DefaultLinkArrowColor = WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___.___x_x_x_x_x____xxxx_x;
        public static readonly float DefaultNormalLinkThickness = 3;

        private static WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxxx__xx_xx_x_x__xxxxx sharedInstance = null;

        private static readonly string ProtectedText = _xx__xx__x____x_x___xx("ÃÖ", "ôtAE2\u0014");
        /// <summary>
        /// Static fields initialize in textual order, so FreeObjectSampleThemeSize is already set
        /// when this initializer reads it; the theme's Guid field is Guid.Empty.
        /// </summary>
        public static readonly WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____._______x__x__x_xxxxxxx_ FreeObjectSampleTheme = new WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____._______x__x__x_xxxxxxx_
             {
                 ___x__x_x_xx____x_______ = WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_xxx_x_x_xx_x____x.___xx___xxx_xxxxxx_xx_x,
                 ___x__xx__x_xx___x__x_xx = FreeObjectSampleThemeSize,
                 _x_x__xxxxx_x__xx_xxxx_x = Guid.Empty,
                 _xxxxx_x___xx__x____xxx_ = WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____._x_xxxxx____xx_x__xxxx_x.None
             };

        /// <summary>
        /// None sits between the other members, so the values are Left = 0, None = 1 and Right = 2,
        /// and default(SideAlignment) is Left, not None.
        /// </summary>
        public enum SideAlignment
        {
            Left,
            None,
            Right
        }
        /// <summary>
        /// Normal is 0, so an unset DisplayState reads as Normal.
        /// </summary>
        public enum DisplayState
        {
            Normal,
            Highlighted,
            Selected
        }

    }
}
