/*
 * Holds the application's palette as static Xwt colors that start with light values from their
 * field initializers. ApplyDarkTheme rewrites most of them in place: it re-parses the accent,
 * builds the main and preview backgrounds from fixed dark grays, and sends nearly every other
 * color through ToDark, which runs ColorInverter.Invert and then blends with a light gray base by
 * a shared weight. C# runs static initializers in textual order, so any field that reads another
 * field (DefaultPanelColor, SemiTransparentGray, ContentBackgroundColor) must be declared below
 * it. Callers read the current values after choosing a theme.
 */
namespace WelreLio.Desktop
{
    public class Colors
    {
        /// <summary>
        /// Re-parses AccentColor from a six-digit hex string chosen by platform, replacing the
        /// value it got at type load; ParseHexColor throws if the decoded text is not exactly six
        /// hex digits.
        /// </summary>
        private static void UpdateAccentColor()
        {
            AccentColor = ParseHexColor(WelreLio.Sys.Platform.IsWindows ? DecodeString("L°¾¦¨\u0094", "Sä5\u0011ùgXè\u001B") : DecodeString("}coQYG", "!¡¶ÕN¼1"));
        }

        /// <summary>
        /// Sets only BackgroundColor; every other member keeps its current value, so after
        /// ApplyDarkTheme the rest of the palette stays dark.
        /// </summary>
        public static void ApplyLightTheme()
        {
            BackgroundColor = new Xwt.Drawing.Color(0.95, 0.95, 0.95);
        }

        /// <summary>
        /// Expects the light values set by the initializers, because most lines transform the
        /// current value rather than assign a constant. Calling it a second time runs ToDark on
        /// colors that are already dark. Members it never assigns, such as ErrorColor,
        /// WarningColor, OverlayColor, MutedColor and DropTargetColor, keep their light-theme
        /// values.
        /// </summary>
        public static void ApplyDarkTheme()
        {
            // Refreshes the accent first so that it is already current when the other dark colors
            // are assigned.
            UpdateAccentColor();
            // The background is not inverted; it starts from a fixed near-black and then gets the
            // same base blend that ToDark applies.
            BackgroundColor = new Xwt.Drawing.Color(0.05, 0.05, 0.05);
            BackgroundColor = BlendBaseColor.BlendWith(BackgroundColor, BlendAmount);
            ContentBackgroundColor = ToDark(ContentBackgroundColor);
            AlternateRowColor = ToDark(AlternateRowColor);
            InactiveBorderColor = ToDark(InactiveBorderColor);
            DisabledColor = ToDark(DisabledColor);
            // On macOS the window background becomes a fixed gray instead of the transformed light
            // value.
            WindowBackgroundColor = WelreLio.Sys.Platform.IsMac ? new Xwt.Drawing.Color(0.2078, 0.2078, 0.2078) : ToDark(WindowBackgroundColor);
            TranslucentPanelColor = ToDark(TranslucentPanelColor);
            LineColor = ToDark(LineColor);
            HoverColor = ToDark(HoverColor);
            PressedColor = ToDark(PressedColor);
            DarkOverlayColor = ToDark(DarkOverlayColor);
            SelectionColor = ToDark(SelectionColor);
            ForegroundColor = ToDark(ForegroundColor);
            InverseForegroundColor = ToDark(InverseForegroundColor);
            SemiTransparentGray = ToDark(SemiTransparentGray);
            SemiTransparentWhite = ToDark(SemiTransparentWhite);
            BorderColor = ToDark(BorderColor);
            ShadowColor = ToDark(ShadowColor);
            DarkShadowColor = ToDark(DarkShadowColor);
            // Must come after the WindowBackgroundColor assignment above, so that the toolbar and,
            // two lines down, the sidebar take the final dark window color rather than their own
            // light values.
            ToolbarBackgroundColor = WindowBackgroundColor;
            SeparatorColor = ToDark(SeparatorColor);
            SidebarBackgroundColor = WindowBackgroundColor;
            DividerColor = ToDark(DividerColor);
            TextColor = ToDark(TextColor);
            DarkTextColor = ToDark(DarkTextColor);
            SecondaryTextColor = ToDark(SecondaryTextColor);
            TabBackgroundColor = ToDark(TabBackgroundColor);
            TabBorderColor = ToDark(TabBorderColor);
            GridLineColor = ToDark(GridLineColor);
            IconColor = ToDark(IconColor);
            TranslucentWhiteColor = ToDark(TranslucentWhiteColor);
            HeaderBackgroundColor = ToDark(HeaderBackgroundColor);
            HeaderHoverColor = ToDark(HeaderHoverColor);
            FooterBackgroundColor = ToDark(FooterBackgroundColor);
            FooterBorderColor = ToDark(FooterBorderColor);
            SearchBackgroundColor = ToDark(SearchBackgroundColor);
            SearchBorderColor = ToDark(SearchBorderColor);
            SearchPlaceholderColor = ToDark(SearchPlaceholderColor);
            InputBackgroundColor = ToDark(InputBackgroundColor);
            InputBorderColor = ToDark(InputBorderColor);
            ButtonBackgroundColor = ToDark(ButtonBackgroundColor);
            ListBackgroundColor = ToDark(ListBackgroundColor);
            ListSeparatorColor = ToDark(ListSeparatorColor);
            ListSelectedTextColor = ToDark(ListSelectedTextColor);
            ListHoverColor = ToDark(ListHoverColor);
            PopupBackgroundColor = ToDark(PopupBackgroundColor);
            ScrollbarColor = ToDark(ScrollbarColor);
            ScrollbarTrackColor = ToDark(ScrollbarTrackColor);
            CardTextColor = ToDark(CardTextColor);
            StatusBarColor = ToDark(StatusBarColor);
            CardBackgroundColor = ToDark(CardBackgroundColor);
            LabelColor = ToDark(LabelColor);
            PlaceholderColor = ToDark(PlaceholderColor);
            CaptionColor = ToDark(CaptionColor);
            // A fixed value rather than a transform; its components match the initial
            // DropTargetColor.
            SearchHighlightColor = new Xwt.Drawing.Color(0.0, 0.65, 1.0, 0.6);
            // Like BackgroundColor, the preview background starts from a fixed dark gray and is
            // then blended with the base color.
            PreviewBackgroundColor = new Xwt.Drawing.Color(0.15, 0.15, 0.15);
            PreviewBackgroundColor = BlendBaseColor.BlendWith(PreviewBackgroundColor, BlendAmount);
            PreviewBorderColor = ToDark(PreviewBorderColor);
        }

        /// <summary>
        /// XORs each character with a mask taken from the first four key characters; keys shorter
        /// than four characters return the text unchanged. Because XOR undoes itself, the same call
        /// turns encoded text back into the original. Example: key "abcd" gives seed 97+98+99+100 =
        /// 394, so the mask is 394 % 255 = 139 for index 0 and 401 % 255 = 146 for index 1.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            if (key.Length < 4) return text;
            // The sum is cast to char, so it wraps at 65536 before it is used as the seed.
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with ((seed + 7i) mod 255), a
                // mask in the range 0 to 254.
                chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Used for nearly every dark-theme color: the color goes through ColorInverter.Invert, and
        /// the result is blended with BlendBaseColor using BlendAmount.
        /// </summary>
        private static Xwt.Drawing.Color ToDark(Xwt.Drawing.Color color)
        {
            color = ColorInverter.Invert(color);
            return BlendBaseColor.BlendWith(color, BlendAmount);
        }

        /// <summary>
        /// Formats the current TabBorderColor each time it is read, so after ApplyDarkTheme it
        /// returns the dark border.
        /// </summary>
        public static string TabBorderHex
        {
            get
            {
                return TabBorderColor.ToHexString(false);
            }
        }

        /// <summary>
        /// Accepts exactly six hex digits with no prefix and maps each pair to a 0–1 channel. For
        /// example, "FF8000" gives red 255/255 = 1.0, green 128/255 ≈ 0.502 and blue 0.
        /// </summary>
        private static Xwt.Drawing.Color ParseHexColor(string hex)
        {
            if (hex.Length != 6)
            {
                // The message text goes through DecodeString, which runs before the exception is
                // thrown.
                throw new System.ArgumentException(DecodeString("Y}gGIQX+$1;~\u0016\u0018\u0001\u0013ïï¯åõËÞÞÝà¥«õêÃ\u0089\u0099\u0099rfmayQY\u0011TP(*z", "Ùæfé:¿s"));
            }
            // byte.Parse throws FormatException for any non-hex pair, so a six-character string
            // can still fail here.
            byte red = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte green = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte blue = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            double r = red / 255.0;
            double g = green / 255.0;
            double b = blue / 255.0;
            return new Xwt.Drawing.Color(r, g, b);
        }

        /// <summary>
        /// A public field, so any caller can replace it; it is also reassigned whenever
        /// ApplyDarkTheme runs.
        /// </summary>
        public static Xwt.Drawing.Color AccentColor = ParseHexColor(WelreLio.Sys.Platform.IsWindows ? DecodeString("\r\u000C\u0013\u001Eáè", "Å\u001F\u001CgÉGío\u00A0{µºN") : DecodeString("ÈÓÚÝ¤¯", ""));

        /// <summary>
        /// Light gray that ToDark and the two dark backgrounds are blended with.
        /// </summary>
        private static Xwt.Drawing.Color BlendBaseColor = new Xwt.Drawing.Color(0.9, 0.9, 0.9);

        /// <summary>
        /// Blend weight shared by ToDark and the direct BlendWith calls in ApplyDarkTheme.
        /// </summary>
        private static float BlendAmount = WelreLio.Sys.Platform.IsWindows ? 0.85f : 0.85f;

        /// <summary>
        /// Must stay above the properties that start from it, or those initializers would read the
        /// default Color instead of this gray.
        /// </summary>
        private static Xwt.Drawing.Color DefaultPanelColor = WelreLio.Sys.Platform.IsWindows ? new Xwt.Drawing.Color(0.95, 0.95, 0.95) : new Xwt.Drawing.Color(0.9255, 0.9255, 0.9255);

        /// <summary>
        /// The colors declared as properties can be set only inside this class, so only the theme
        /// methods change them.
        /// </summary>
        public static Xwt.Drawing.Color BackgroundColor { get; private set; } = new Xwt.Drawing.Color(0.9, 0.9, 0.9);

        public static Xwt.Drawing.Color SemiTransparentGray { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color SemiTransparentWhite { get; private set; } = new Xwt.Drawing.Color(1.0, 1.0, 1.0, 0.5);

        public static Xwt.Drawing.Color BorderColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color ShadowColor { get; private set; } = new Xwt.Drawing.Color(0.1, 0.1, 0.1, 0.3);

        public static Xwt.Drawing.Color DarkShadowColor { get; private set; } = new Xwt.Drawing.Color(0.1, 0.1, 0.1, 0.5);

        public static Xwt.Drawing.Color ToolbarBackgroundColor { get; private set; } = DefaultPanelColor;

        public static Xwt.Drawing.Color SidebarBackgroundColor { get; private set; } = DefaultPanelColor;

        public static Xwt.Drawing.Color SeparatorColor { get; private set; } = new Xwt.Drawing.Color(0.6, 0.6, 0.6);

        public static Xwt.Drawing.Color DividerColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color SecondaryTextColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color TextColor { get; private set; } = new Xwt.Drawing.Color(0.0, 0.0, 0.0);

        public static Xwt.Drawing.Color DarkTextColor { get; private set; } = new Xwt.Drawing.Color(0.25, 0.25, 0.25);

        public static Xwt.Drawing.Color ContentBackgroundColor { get; private set; } = new Xwt.Drawing.Color(1.0, 1.0, 1.0);

        public static Xwt.Drawing.Color AlternateRowColor { get; private set; } = Xwt.Drawing.Color.FromBytes(248, 248, 248);

        public static Xwt.Drawing.Color InactiveBorderColor { get; private set; } = new Xwt.Drawing.Color(0.7, 0.7, 0.7);

        public static Xwt.Drawing.Color DisabledColor { get; private set; } = new Xwt.Drawing.Color(0.7, 0.7, 0.7);

        public static Xwt.Drawing.Color MutedColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color HighlightTextColor { get; private set; } = new Xwt.Drawing.Color(1.0, 1.0, 1.0);

        /// <summary>
        /// This and the other members declared without get/set are public fields, so outside code
        /// can overwrite them; ApplyDarkTheme overwrites some of them as well.
        /// </summary>
        public static Xwt.Drawing.Color ForegroundColor = new Xwt.Drawing.Color(0.0, 0.0, 0.0);

        public static Xwt.Drawing.Color InverseForegroundColor = new Xwt.Drawing.Color(1.0, 1.0, 1.0);

        public static Xwt.Drawing.Color LineColor = Xwt.Drawing.Color.FromBytes(204, 204, 204);

        public static Xwt.Drawing.Color WindowBackgroundColor { get; private set; } = DefaultPanelColor;

        public static Xwt.Drawing.Color HoverColor = new Xwt.Drawing.Color(0.9, 0.9, 0.9);

        public static Xwt.Drawing.Color PressedColor = new Xwt.Drawing.Color(0.7, 0.7, 0.7);

        public static Xwt.Drawing.Color OverlayColor = new Xwt.Drawing.Color(0.0, 0.0, 0.0, 0.5);

        public static Xwt.Drawing.Color DarkOverlayColor = new Xwt.Drawing.Color(0.0, 0.0, 0.0, 0.6);

        /// <summary>
        /// On macOS this starts as a half-transparent blue; elsewhere it starts as opaque black.
        /// Either value goes through ToDark in the dark theme.
        /// </summary>
        public static Xwt.Drawing.Color SelectionColor { get; private set; } = WelreLio.Sys.Platform.IsMac ? new Xwt.Drawing.Color(0.30196078431372547, 0.5686274509803921, 0.9411764705882353, 0.5) : new Xwt.Drawing.Color(0.0, 0.0, 0.0);

        public static Xwt.Drawing.Color TabBackgroundColor { get; private set; } = DefaultPanelColor;

        public static Xwt.Drawing.Color TabBorderColor { get; private set; } = new Xwt.Drawing.Color(0.8, 0.8, 0.8, 1.0);

        public static Xwt.Drawing.Color TranslucentPanelColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color OpaqueBlackColor { get; private set; } = new Xwt.Drawing.Color(0.0, 0.0, 0.0, 1.0);

        public static Xwt.Drawing.Color GridLineColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color IconColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5);

        public static Xwt.Drawing.Color TranslucentWhiteColor { get; private set; } = new Xwt.Drawing.Color(1.0, 1.0, 1.0, 0.8);

        public static Xwt.Drawing.Color HeaderBackgroundColor { get; private set; } = DefaultPanelColor;

        public static Xwt.Drawing.Color HeaderHoverColor { get; private set; } = new Xwt.Drawing.Color(0.95, 0.95, 0.95, 1.0);

        public static Xwt.Drawing.Color FooterBackgroundColor { get; private set; } = DefaultPanelColor;

        public static Xwt.Drawing.Color FooterBorderColor { get; private set; } = new Xwt.Drawing.Color(0.7, 0.7, 0.7, 1.0);

        public static Xwt.Drawing.Color SearchBackgroundColor { get; private set; } = DefaultPanelColor;

        public static Xwt.Drawing.Color SearchBorderColor { get; private set; } = new Xwt.Drawing.Color(0.0, 0.0, 0.0, 0.5);

        public static Xwt.Drawing.Color SearchPlaceholderColor { get; private set; } = SemiTransparentGray;

        /// <summary>
        /// Takes ContentBackgroundColor's value once during initialization; ApplyDarkTheme
        /// transforms the two separately.
        /// </summary>
        public static Xwt.Drawing.Color InputBackgroundColor { get; private set; } = ContentBackgroundColor;

        public static Xwt.Drawing.Color InputBorderColor { get; private set; } = Xwt.Drawing.Colors.LightGray;

        public static Xwt.Drawing.Color ButtonBackgroundColor { get; private set; } = Xwt.Drawing.Colors.White;

        /// <summary>
        /// Neither ErrorColor nor WarningColor is assigned by ApplyDarkTheme, so both stay pure red
        /// in either theme.
        /// </summary>
        public static Xwt.Drawing.Color ErrorColor { get; private set; } = Xwt.Drawing.Colors.Red;

        public static Xwt.Drawing.Color ListBackgroundColor { get; private set; } = DefaultPanelColor;

        public static Xwt.Drawing.Color ListSeparatorColor { get; private set; } = SemiTransparentGray;

        public static Xwt.Drawing.Color ListSelectedTextColor { get; private set; } = Xwt.Drawing.Colors.White;

        public static Xwt.Drawing.Color ListHoverColor { get; private set; } = SemiTransparentGray;

        public static Xwt.Drawing.Color BadgeTextColor { get; private set; } = Xwt.Drawing.Colors.White;

        public static Xwt.Drawing.Color PopupBackgroundColor { get; private set; } = Xwt.Drawing.Colors.White;

        public static Xwt.Drawing.Color WarningColor { get; private set; } = Xwt.Drawing.Colors.Red;

        public static Xwt.Drawing.Color FaintGrayColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5, 0.05);

        public static Xwt.Drawing.Color DimOverlayColor { get; private set; } = new Xwt.Drawing.Color(0.0, 0.0, 0.0, 0.5);

        public static Xwt.Drawing.Color AlertColor { get; private set; } = new Xwt.Drawing.Color(1.0, 0.0, 0.0, 1.0);

        public static Xwt.Drawing.Color ScrollbarColor { get; private set; } = Xwt.Drawing.Color.FromBytes(168, 168, 168, byte.MaxValue);

        public static Xwt.Drawing.Color ScrollbarTrackColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color StatusBarColor { get; private set; } = new Xwt.Drawing.Color(0.85, 0.85, 0.85);

        public static Xwt.Drawing.Color CardBackgroundColor { get; private set; } = new Xwt.Drawing.Color(1.0, 1.0, 1.0);

        public static Xwt.Drawing.Color CardTextColor { get; private set; } = new Xwt.Drawing.Color(0.0, 0.0, 0.0);

        public static Xwt.Drawing.Color DarkRedColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.0, 0.0);

        public static Xwt.Drawing.Color DeleteColor { get; private set; } = new Xwt.Drawing.Color(0.8117647171020508, 0.27450981736183167, 0.27843138575553894);

        public static Xwt.Drawing.Color LabelColor { get; private set; } = new Xwt.Drawing.Color(0.4, 0.4, 0.4);

        public static Xwt.Drawing.Color PlaceholderColor { get; private set; } = new Xwt.Drawing.Color(0.6, 0.6, 0.6);

        public static Xwt.Drawing.Color CaptionColor { get; private set; } = new Xwt.Drawing.Color(0.4588235318660736, 0.4588235318660736, 0.4588235318660736);

        /// <summary>
        /// The dark theme replaces this yellow with the fixed blue assigned in ApplyDarkTheme.
        /// </summary>
        public static Xwt.Drawing.Color SearchHighlightColor = new Xwt.Drawing.Color(1.0, 0.92, 0.0, 0.85);

        /// <summary>
        /// Nothing in this class assigns this again, so it keeps the same value in both themes.
        /// </summary>
        public static Xwt.Drawing.Color DropTargetColor = new Xwt.Drawing.Color(0.0, 0.65, 1.0, 0.6);

        public static Xwt.Drawing.Color PreviewBackgroundColor { get; private set; } = new Xwt.Drawing.Color(1.0, 1.0, 1.0);

        /// <summary>
        /// In the dark theme this goes through ToDark, unlike the preview background, which is
        /// rebuilt from a fixed gray.
        /// </summary>
        public static Xwt.Drawing.Color PreviewBorderColor { get; private set; } = new Xwt.Drawing.Color(0.5, 0.5, 0.5, 0.5);

    }
}
