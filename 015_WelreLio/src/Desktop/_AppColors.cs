/*
 * Holds the desktop UI palette as static Xwt colors, with light defaults set once when the class
 * is first used. ApplyDarkTheme rewrites most of them in place, usually by passing each current
 * value through ToThemeColor, so it has to run before any view reads a color it changes.
 * AccentColor and the accent set by InitAccentColor come from six-digit hex strings: DecodeString
 * XORs the stored text, and FromHex turns it into 0–1 channel values. A few values alias
 * PanelBackgroundColor or SeparatorColor. Those aliases rely on static initializers running in
 * textual order.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Every member is static. Callers read the properties directly, and the only ways to change
    /// them are UseLightBackground and ApplyDarkTheme.
    /// </summary>
    public class AppColors
    {
        /// <summary>
        /// Evaluated first among the static initializers. It runs DecodeString and then FromHex on
        /// a per-platform string, so a decoded value that is not six hex characters makes type
        /// initialization fail.
        /// </summary>
        public static Xwt.Drawing.Color AccentColor = FromHex(WelreLio.Platform.PlatformInfo.IsWindows
            ? DecodeString("ñøÇÊÕÔ", "®ÂÌVBÃ\u0084n¹\u0004")
            : DecodeString("#ANDco#d,R%<nNu`:?%j0M5uzO", "\u0016¼} Ä7")
        );

        /// <summary>
        /// Anchor that every theme blend starts from. BlendWith moves from this gray toward the
        /// argument by BlendAmount.
        /// </summary>
        private static Xwt.Drawing.Color BlendBaseColor =
            new Xwt.Drawing.Color(0.9, 0.9, 0.9);

        /// <summary>
        /// Both platform branches give 0.85, so each blend ends 85% of the way from BlendBaseColor
        /// to the other color.
        /// </summary>
        private static float BlendAmount = WelreLio.Platform.PlatformInfo.IsWindows ? 0.85f : 0.85f;

        /// <summary>
        /// Declared before the properties that copy it, so those initializers read the already-set
        /// platform value. ApplyDarkTheme never reassigns it.
        /// </summary>
        private static Xwt.Drawing.Color PanelBackgroundColor = WelreLio.Platform.PlatformInfo.IsWindows ?
            new Xwt.Drawing.Color(0.95, 0.95, 0.95) :
            new Xwt.Drawing.Color(0.9255, 0.9255, 0.9255);

        /// <summary>
        /// Accepts exactly six hex digits with no leading '#'. For example, "FF8000" parses to
        /// bytes 255, 128 and 0, which become 1.0, about 0.502 and 0.0, and the color is always
        /// fully opaque.
        /// </summary>
        private static Color FromHex(string hex)
      {
         // Any other length fails before parsing, including empty, three-digit and eight-digit
         // forms.
         if(hex.Length != 6)
            throw new System.ArgumentException(DecodeString("[7W    36537]", "ßU$\rG\u0002"));
    
         // byte.Parse with HexNumber accepts upper or lower case and throws FormatException on any
         // non-hex pair.
         var red = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
         var green = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
         var blue = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
    
         // Dividing by 255.0 maps each byte onto the 0–1 range that the Xwt Color constructor
         // takes.
         var r = ((double)red)/255.0;
         var g = ((double)green)/255.0;
         var b = ((double)blue)/255.0;
    
         return new Xwt.Drawing.Color(r, g, b);
      }

        /// <summary>
        /// The key needs at least four characters, or the seed line throws
        /// IndexOutOfRangeException. An empty data string gives back an empty string.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            // The seed is the sum of the first four key characters, wrapped to 16 bits by the char
            // cast. Any characters after the fourth have no effect.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so each character is XORed with (seed + 7·i) mod
                // 255. With a seed of 100, index 2 is XORed with 114, and the same call on the
                // output gives back the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Turns a light-theme color into its dark counterpart. It runs the value through
        /// ColorUtils.Invert, then pulls the result toward BlendBaseColor.
        /// </summary>
        private static Xwt.Drawing.Color ToThemeColor(Xwt.Drawing.Color color)
        {
            color = ColorUtils.Invert(color);
            // Xwt's BlendWith gives base + (target − base) × amount per channel. For an inverted
            // value of 0.0 that is 0.9 + (0 − 0.9) × 0.85 = 0.135.
            return BlendBaseColor.BlendWith(color, (double)BlendAmount);
        }

        /// <summary>
        /// Initializes the accent color.
        /// </summary>
        private static void InitAccentColor()
        {
            // Replaces the start-up accent with a second per-platform decoded hex value. It has
            // the same six-character requirement as the initializer.
            AccentColor =
                FromHex(WelreLio.Platform.PlatformInfo.IsWindows
                    ? DecodeString("\0\u000Crr|`", "í\u0098M^cOX`%N\u0005¨")
                    : DecodeString("ºº¤¨\u0096\u009E", "´©ZÏ¨Ã"));
        }

        /// <summary>
        /// Defaults to 0.9 gray. Only UseLightBackground and ApplyDarkTheme change it, and
        /// whichever of them runs last wins.
        /// </summary>
        public static Xwt.Drawing.Color BackgroundColor { get; private set; } = new Xwt.Drawing.Color(0.9, 0.9, 0.9);

        /// <summary>
        /// Only changes BackgroundColor. If this is called after ApplyDarkTheme, the dark
        /// background is replaced while every other themed color stays dark.
        /// </summary>
        public static void UseLightBackground()
        {
            BackgroundColor = new Xwt.Drawing.Color(0.95, 0.95, 0.95);
        }

        /// <summary>
        /// Each call transforms the current values, so calling it a second time would run the
        /// transform again on colors that are already themed. Several lines depend on the order of
        /// the steps.
        /// </summary>
        public static void ApplyDarkTheme()
        {
            // Resets AccentColor first. The accent is not a ToThemeColor input, so it gets its own
            // fixed dark-theme value.
            InitAccentColor();
            BackgroundColor = new Xwt.Drawing.Color(0.05, 0.05, 0.05);
            // The background is blended but not inverted: 0.9 + (0.05 − 0.9) × 0.85 gives about
            // 0.1775 gray.
            BackgroundColor = BlendBaseColor.BlendWith(BackgroundColor, (double) BlendAmount);
            ContentBackgroundColor = ToThemeColor(ContentBackgroundColor);
            AlternateRowColor = ToThemeColor(AlternateRowColor);
            ScrollBarColor = ToThemeColor(ScrollBarColor);
            ScrollBarThumbColor = ToThemeColor(ScrollBarThumbColor);
    
            // On Linux the sidebar gets a fixed 0.2078 gray instead of the transform. This must
            // come before the toolbar and status bar lines, which copy the result.
            SidebarBackgroundColor = WelreLio.Platform.PlatformInfo.IsLinux ? new Xwt.Drawing.Color(0.2078, 0.2078, 0.2078) : ToThemeColor(SidebarBackgroundColor);
            HoverColor = ToThemeColor(HoverColor);
            LineColor = ToThemeColor(LineColor);
            HeaderBackgroundColor = ToThemeColor(HeaderBackgroundColor);
            HeaderBorderColor = ToThemeColor(HeaderBorderColor);
            DarkOverlayColor = ToThemeColor(DarkOverlayColor);
            SelectionColor = ToThemeColor(SelectionColor);
            ForegroundColor = ToThemeColor(ForegroundColor);
            PopupBackgroundColor = ToThemeColor(PopupBackgroundColor);
            SeparatorColor = ToThemeColor(SeparatorColor);
            HighlightColor = ToThemeColor(HighlightColor);
            BorderColor = ToThemeColor(BorderColor);
            ShadowColor = ToThemeColor(ShadowColor);
            DarkShadowColor = ToThemeColor(DarkShadowColor);
            // Copies the themed sidebar value rather than transforming its own, so the toolbar and
            // sidebar always match in the dark theme.
            ToolbarBackgroundColor = SidebarBackgroundColor;

            DisabledTextColor = ToThemeColor(DisabledTextColor);
            StatusBarBackgroundColor = SidebarBackgroundColor;

            InactiveBorderColor = ToThemeColor(InactiveBorderColor);
            TextColor = ToThemeColor(TextColor);
            DarkTextColor = ToThemeColor(DarkTextColor);
            SecondaryTextColor = ToThemeColor(SecondaryTextColor);
            TabBackgroundColor = ToThemeColor(TabBackgroundColor);
            DividerColor = ToThemeColor(DividerColor);
            PressedColor = ToThemeColor(PressedColor);
            IconColor = ToThemeColor(IconColor);
            TooltipBackgroundColor = ToThemeColor(TooltipBackgroundColor);
            DialogBackgroundColor = ToThemeColor(DialogBackgroundColor);
            InputBackgroundColor = ToThemeColor(InputBackgroundColor);
            MenuBackgroundColor = ToThemeColor(MenuBackgroundColor);
            InputBorderColor = ToThemeColor(InputBorderColor);
            SearchBackgroundColor = ToThemeColor(SearchBackgroundColor);
            PlaceholderTextColor = ToThemeColor(PlaceholderTextColor);
            ListSeparatorColor = ToThemeColor(ListSeparatorColor);
            ListBackgroundColor = ToThemeColor(ListBackgroundColor);
            ListSelectionColor = ToThemeColor(ListSelectionColor);
            CardBackgroundColor = ToThemeColor(CardBackgroundColor);
            FooterBackgroundColor = ToThemeColor(FooterBackgroundColor);
            FooterSeparatorColor = ToThemeColor(FooterSeparatorColor);
            EditorBackgroundColor = ToThemeColor(EditorBackgroundColor);
            EditorBorderColor = ToThemeColor(EditorBorderColor);
            PreviewBackgroundColor = ToThemeColor(PreviewBackgroundColor);
            MutedIconColor = ToThemeColor(MutedIconColor);
            ButtonBorderColor = ToThemeColor(ButtonBorderColor);
            ButtonForegroundColor = ToThemeColor(ButtonForegroundColor);
            ButtonBackgroundColor = ToThemeColor(ButtonBackgroundColor);
            ButtonHoverColor = ToThemeColor(ButtonHoverColor);
            CaptionTextColor = ToThemeColor(CaptionTextColor);
            LabelTextColor = ToThemeColor(LabelTextColor);
            HintTextColor = ToThemeColor(HintTextColor);
    
            // Gets a fixed value instead of a transformed one. It is the same channels FocusColor
            // already holds, so search matches and focus share a color in the dark theme.
            SearchMatchColor = new Xwt.Drawing.Color(0, 0.65, 1, 0.6);
    
            CanvasBackgroundColor = new Xwt.Drawing.Color(0.15, 0.15, 0.15);
            // Blended without inversion, like the background: 0.9 + (0.15 − 0.9) × 0.85 gives
            // about 0.2625 gray, slightly lighter than the window background.
            CanvasBackgroundColor = BlendBaseColor.BlendWith(CanvasBackgroundColor, (double)BlendAmount);
            CanvasGridColor = ToThemeColor(CanvasGridColor);
        }

        public static Xwt.Drawing.Color SeparatorColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color HighlightColor { get; private set; } = new Xwt.Drawing.Color(1, 1, 1, 0.5);

        public static Xwt.Drawing.Color BorderColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color ShadowColor { get; private set; } = new Xwt.Drawing.Color(0.1, 0.1, 0.1, 0.3);

        public static Xwt.Drawing.Color DarkShadowColor { get; private set; } = new Xwt.Drawing.Color(0.1, 0.1, 0.1, 0.5);

        /// <summary>
        /// Takes PanelBackgroundColor as it stands at initialization. In the dark theme it is
        /// overwritten with the sidebar color, not derived from the panel.
        /// </summary>
        public static Xwt.Drawing.Color ToolbarBackgroundColor { get; private set; } = PanelBackgroundColor;

        public static Xwt.Drawing.Color StatusBarBackgroundColor { get; private set; } = PanelBackgroundColor;

        public static Xwt.Drawing.Color DisabledTextColor { get; private set; } = new Xwt.Drawing.Color(0.6, 0.6, 0.6);

        public static Xwt.Drawing.Color InactiveBorderColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color SecondaryTextColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color TextColor { get; private set; } = new Xwt.Drawing.Color(0, 0, 0);

        public static Xwt.Drawing.Color DarkTextColor { get; private set; } = new Xwt.Drawing.Color(0.25, 0.25, 0.25);

        public static Xwt.Drawing.Color ContentBackgroundColor { get; private set; } = new Xwt.Drawing.Color(1, 1, 1);

        public static Xwt.Drawing.Color AlternateRowColor { get; private set; } = Xwt.Drawing.Color.FromBytes(248, 248, 248);

        public static Xwt.Drawing.Color ScrollBarColor { get; private set; } = new Xwt.Drawing.Color(0.7, 0.7, 0.7);

        public static Xwt.Drawing.Color ScrollBarThumbColor { get; private set; } = new Xwt.Drawing.Color(0.7, 0.7, 0.7);

        public static Xwt.Drawing.Color GridLineColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color ButtonTextColor { get; private set; } = new Xwt.Drawing.Color(1, 1, 1);

        public static Xwt.Drawing.Color ForegroundColor = new Xwt.Drawing.Color(0, 0, 0);

        public static Xwt.Drawing.Color PopupBackgroundColor = new Xwt.Drawing.Color(1, 1, 1);

        public static Xwt.Drawing.Color LineColor = Xwt.Drawing.Color.FromBytes(204, 204, 204);

        public static Xwt.Drawing.Color SidebarBackgroundColor { get; private set; } = PanelBackgroundColor;

        public static Xwt.Drawing.Color HeaderBackgroundColor = new Xwt.Drawing.Color(0.9, 0.9, 0.9);

        public static Xwt.Drawing.Color HeaderBorderColor = new Xwt.Drawing.Color(0.7, 0.7, 0.7);

        public static Xwt.Drawing.Color OverlayColor = new Xwt.Drawing.Color(0, 0, 0, 0.5);

        public static Xwt.Drawing.Color DarkOverlayColor = new Xwt.Drawing.Color(0, 0, 0, 0.6);

        /// <summary>
        /// On Linux this is a half-transparent blue. Elsewhere it starts as opaque black, which
        /// ApplyDarkTheme then transforms.
        /// </summary>
        public static Xwt.Drawing.Color SelectionColor { get; private set; } = WelreLio.Platform.PlatformInfo.IsLinux
            ? new Xwt.Drawing.Color(0.30196078431372547, 0.5686274509803921, 0.9411764705882353, 0.5)
            : new Xwt.Drawing.Color(0, 0, 0);

        public static Xwt.Drawing.Color TabBackgroundColor { get; private set; } = PanelBackgroundColor;

        public static Xwt.Drawing.Color DividerColor { get; private set; } = new Xwt.Drawing.Color(0.8, 0.8, 0.8, 1);

        public static Xwt.Drawing.Color HoverColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color OutlineColor { get; private set; } = new Xwt.Drawing.Color(0, 0, 0, 1);

        public static Xwt.Drawing.Color PressedColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color IconColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color TooltipBackgroundColor { get; private set; } = new Xwt.Drawing.Color(1, 1, 1, 0.8);

        public static Xwt.Drawing.Color DialogBackgroundColor { get; private set; } = PanelBackgroundColor;

        public static Xwt.Drawing.Color InputBackgroundColor { get; private set; } = new Xwt.Drawing.Color(0.95, 0.95, 0.95, 1);

        public static Xwt.Drawing.Color MenuBackgroundColor { get; private set; } = PanelBackgroundColor;

        public static Xwt.Drawing.Color InputBorderColor { get; private set; } = new Xwt.Drawing.Color(0.7, 0.7, 0.7, 1);

        public static Xwt.Drawing.Color SearchBackgroundColor { get; private set; } = PanelBackgroundColor;

        public static Xwt.Drawing.Color PlaceholderTextColor { get; private set; } = new Xwt.Drawing.Color(0, 0, 0, 0.5);

        /// <summary>
        /// Starts from SeparatorColor, which must be declared above for this to read an initialized
        /// value. In the dark theme it is transformed on its own, not re-copied.
        /// </summary>
        public static Xwt.Drawing.Color ListSeparatorColor { get; private set; } = SeparatorColor;

        public static Xwt.Drawing.Color ListBackgroundColor { get; private set; } = ContentBackgroundColor;

        public static Xwt.Drawing.Color ListSelectionColor { get; private set; } = Xwt.Drawing.Colors.LightGray;

        public static Xwt.Drawing.Color CardBackgroundColor { get; private set; } = Xwt.Drawing.Colors.White;

        public static Xwt.Drawing.Color ErrorColor { get; private set; } = Xwt.Drawing.Colors.Red;

        public static Xwt.Drawing.Color FooterBackgroundColor { get; private set; } = PanelBackgroundColor;

        public static Xwt.Drawing.Color FooterSeparatorColor { get; private set; } = SeparatorColor;

        public static Xwt.Drawing.Color EditorBackgroundColor { get; private set; } = Xwt.Drawing.Colors.White;

        public static Xwt.Drawing.Color EditorBorderColor { get; private set; } = SeparatorColor;

        public static Xwt.Drawing.Color NotesBackgroundColor { get; private set; } = Xwt.Drawing.Colors.White;

        public static Xwt.Drawing.Color PreviewBackgroundColor { get; private set; } = Xwt.Drawing.Colors.White;

        public static Xwt.Drawing.Color WarningColor { get; private set; } = Xwt.Drawing.Colors.Red;

        public static Xwt.Drawing.Color SubtleHighlightColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5, 0.05);

        public static Xwt.Drawing.Color DimmedTextColor { get; private set; } = new Xwt.Drawing.Color(0, 0, 0, 0.5);

        public static Xwt.Drawing.Color AlertColor { get; private set; } = new Xwt.Drawing.Color(1, 0, 0, 1);

        public static Xwt.Drawing.Color MutedIconColor { get; private set; } = Xwt.Drawing.Color.FromBytes(168, 168, 168, 255);

        public static Xwt.Drawing.Color ButtonBorderColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color ButtonBackgroundColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color ButtonHoverColor { get; private set; } = new Xwt.Drawing.Color(1, 1, 1);

        public static Xwt.Drawing.Color ButtonForegroundColor { get; private set; } = new Xwt.Drawing.Color(0, 0, 0);

        public static Xwt.Drawing.Color DarkRedColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0, 0);

        public static Xwt.Drawing.Color DeleteColor { get; private set; } = new Xwt.Drawing.Color(0.8117647171020508, 0.27450981736183167, 0.27843138575553894);

        public static Xwt.Drawing.Color CaptionTextColor { get; private set; } = new Xwt.Drawing.Color(0.4, 0.4, 0.4);

        public static Xwt.Drawing.Color LabelTextColor { get; private set; } = new Xwt.Drawing.Color(0.6, 0.6, 0.6);

        public static Xwt.Drawing.Color HintTextColor { get; private set; } = new Xwt.Drawing.Color(0.4588235318660736, 0.4588235318660736, 0.4588235318660736);

        /// <summary>
        /// ApplyDarkTheme replaces this yellow highlight outright. It is not derived from it.
        /// </summary>
        public static Xwt.Drawing.Color SearchMatchColor = new Xwt.Drawing.Color(1, 0.92, 0, 0.85);

        /// <summary>
        /// Not changed by ApplyDarkTheme, as with OverlayColor, ErrorColor, WarningColor,
        /// AlertColor, DeleteColor, OutlineColor and GridLineColor.
        /// </summary>
        public static Xwt.Drawing.Color FocusColor = new Xwt.Drawing.Color(0, 0.65, 1, 0.6);

        public static Xwt.Drawing.Color CanvasBackgroundColor { get; private set; } = new Xwt.Drawing.Color(1, 1, 1);

        public static Xwt.Drawing.Color CanvasGridColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5, 0.5);

        /// <summary>
        /// Computed on every read, so it follows DividerColor after ApplyDarkTheme rather than
        /// caching the light value.
        /// </summary>
        public static string DividerColorHex
        {
            get
            {
                // Passing false leaves the alpha channel out of the string.
                return DividerColor.ToHexString(false);
            }
        }
    }
}
