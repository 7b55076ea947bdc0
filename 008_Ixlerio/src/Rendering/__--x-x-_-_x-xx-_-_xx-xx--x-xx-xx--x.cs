/*
 * Supplies the colors, a small vector icon and zoom label drawing used by the renderer, plus a
 * view that scales its content to fill the view width. ColorScheme keeps base colors: setting
 * Background records whether the scheme is dark, and Refresh derives the many shaded fields from
 * Foreground, Background and Accent, then resets Selection and its alpha shades. IconPainter
 * records its icon picture on first use and draws it into a bounds rectangle, and it draws a zoom
 * percentage label and its rounded backing, with paint colors and format text taken from Decode.
 * FitWidthView recomputes Scale on every resize and does one-time zoom, position and layout setup
 * on the first call.
 */
namespace Ixlerio.Rendering
{
    using System.Linq;
    using SkiaSharp;
    /// <summary>
    /// Base colors are public fields; the derived fields are snapshots that only change when
    /// Refresh runs, so after changing Foreground, Accent or Background a caller must call Refresh
    /// for them to follow.
    /// </summary>
    public class ColorScheme
    {
        /// <summary>
        /// Written only by the Background setter, so it stays false for a scheme that keeps its
        /// initial white background. It picks the light or dark variant in the overlay, marker,
        /// shadow and selection members.
        /// </summary>
        bool isDark;
        public SKColor ForegroundSolid;
        public SKColor ForegroundHalf;
        public SKColor FrameColor;
        public SKColor SymbolColor;
        public SKColor LineColor;
        public SKColor OutlineColor;
        public SKColor IconColor;
        public SKColor TextColor;
        public SKColor DisabledTextColor;
        public SKColor AccentHalf;
        public SKColor ForegroundSoft;
        public SKColor ForegroundFull;
        public SKColor MidToneFaint;
        public SKColor MidToneStrong;
        public SKColor BackgroundSolid;
        public SKColor GridColor;
        public SKColor PanelColor;
        public SKColor DividerFaded;
        public SKColor Divider;
        public SKColor HoverTint;
        public SKColor BackgroundFaint;
        public SKColor MidTone;
        public SKColor ScrollBarColor;
        public SKColor ScrollTrackColor;
        public SKColor HandleColor;
        public SKColor ShadeColor;
        public SKColor AccentMuted;
        public SKColor SeparatorColor;
        public SKColor NearBackground;
        SKColor selection;
        public SKColor Background
        {
            get => background;
            set
            {
                // Alpha is forced to 255 so the luminance test and every color derived from the
                // background ignore any transparency in the assigned value.
                background = value.WithAlpha(255);
                // Luminance below the midpoint 128 counts as dark; the threshold is applied to
                // whatever scale ColorHelper.Luminance returns.
                isDark = ColorHelper.Luminance(background) < 128;
                BackgroundTranslucent = background.WithAlpha(128);
            }
        }
        /// <summary>
        /// The initial value equals the default white background at alpha 128, matching what the
        /// setter would produce, because the field initializer for background bypasses the setter.
        /// </summary>
        public SKColor BackgroundTranslucent { get; private set; } = new SKColor(255, 255, 255, 128);
        SKColor background = new SKColor(255, 255, 255);
        public SKColor Foreground = new SKColor(0, 0, 0, 195);
        public SKColor Accent = new SKColor(17, 100, 149);
        public SKColor LightGray = new SKColor(200, 200, 200, 255);
        public SKColor MediumGray = new SKColor(153, 153, 153, 255);
        public SKColor Gray = new SKColor(164, 164, 164);
        public readonly SKColor Black = new SKColor(0, 0, 0, 255);
        SKColor lightHoverFill = new SKColor(149, 149, 149, 32);
        SKColor lightOverlay = new SKColor(255, 255, 255, 192);
        SKColor lightMarker = new SKColor(149, 100, 17, 64);
        SKColor lightContrast = new SKColor(0, 0, 0);
        SKColor lightSearchHit = new SKColor(255, 255, 0, 128);
        SKColor darkHoverFill = new SKColor(81, 81, 81, 64);
        SKColor darkOverlay = new SKColor(0, 0, 0, 192);
        SKColor darkMarker = new SKColor(255, 171, 29, 128);
        SKColor darkContrast = new SKColor(255, 255, 255);
        SKColor darkSearchHit = new SKColor(255, 255, 0, 128);
        public SKColor ErrorColor = new SKColor(236, 77, 61);
        public SKColor WhiteText = new SKColor(255, 255, 255);
        public SKColor BlackText = new SKColor(0, 0, 0);
        public SKColor BlackHalf = new SKColor(0, 0, 0, 128);
        public SKColor WhiteHalf = new SKColor(255, 255, 255, 128);
        public SKColor WhiteStrong = new SKColor(255, 255, 255, 192);
        public SKColor BlackStrong = new SKColor(0, 0, 0, 192);
        public SKColor TransparentBlack = new SKColor(0, 0, 0, 0);
        public SKColor TransparentWhite = new SKColor(255, 255, 255, 0);
        public SKColor FadeWhite = new SKColor(255, 255, 255, 0);
        public SKColor FadeGray = new SKColor(240, 240, 240, 0);
        public SKColor FadeBlack = new SKColor(0, 0, 0, 0);
        public SKColor ShadowLight = new SKColor(0, 0, 0, 90);
        public SKColor ShadowDark = new SKColor(255, 255, 255, 90);
        public SKColor ShadowStrongLight = new SKColor(0, 0, 0, 160);
        public SKColor ShadowStrongDark = new SKColor(255, 255, 255, 160);
        /// <summary>
        /// Runs Refresh once so every derived field holds a value before first use, computed from
        /// the default colors with isDark false.
        /// </summary>
        public ColorScheme() => Refresh();
        /// <summary>
        /// Most results are Foreground, Background or a blend of the two with only the alpha
        /// replaced, so the RGB of each derived color comes from the inputs and only its opacity is
        /// set here.
        /// </summary>
        public void Refresh()
        {
            ForegroundSolid = Foreground.WithAlpha(255);
            // The chained assignment gives these six members the same color: Foreground made fully
            // opaque.
            TextColor = IconColor = OutlineColor = LineColor = SymbolColor = FrameColor = Foreground.WithAlpha(255);
            ForegroundHalf = Foreground.WithAlpha(128);
            DisabledTextColor = Foreground.WithAlpha(128);
            AccentHalf = Accent.WithAlpha(128);
            ForegroundSoft = Foreground.WithAlpha(96);
            ForegroundFull = Foreground.WithAlpha(255);
            MidToneFaint = ColorHelper.Blend(Foreground, background, 0.5).WithAlpha(32);
            MidToneStrong = ColorHelper.Blend(Foreground, background, 0.5).WithAlpha(196);
            BackgroundSolid = Background.WithAlpha(255);
            GridColor = Foreground.WithAlpha(96);
            PanelColor = Background.WithAlpha(255);
            DividerFaded = ColorHelper.Blend(Foreground, Background, 0.4).WithAlpha(128);
            Divider = ColorHelper.Blend(Foreground, Background, 0.4).WithAlpha(255);
            HoverTint = ColorHelper.Blend(Background, Foreground, 0.25).WithAlpha(32);
            // The first WithAlpha is overridden by the second, so the result is the background
            // color at alpha 32.
            BackgroundFaint = Background.WithAlpha(255).WithAlpha(32);
            MidTone = ColorHelper.Blend(Foreground, Background, 0.5).WithAlpha(255);
            ScrollBarColor = Foreground.WithAlpha(128);
            ScrollTrackColor = Foreground.WithAlpha(64);
            HandleColor = Foreground.WithAlpha(190);
            ShadeColor = Foreground.WithAlpha(64);
            // Unlike the other blends, no alpha is replaced, so the result keeps whatever alpha
            // Blend produces.
            AccentMuted = ColorHelper.Blend(Accent, background, 0.5);
            NearBackground = ColorHelper.Blend(Foreground, Background, 0.975).WithAlpha(255);
            SeparatorColor = ColorHelper.Blend(Foreground, Background, 0.5).WithAlpha(255);
            // Called last so the selection shades pick up the isDark value current at the time of
            // the refresh.
            UpdateSelection();
        }
        /// <summary>
        /// Replaces any custom Selection with the built-in light or dark color, so a Refresh also
        /// discards a Selection assigned earlier.
        /// </summary>
        public void UpdateSelection() => Selection = isDark ? darkSelection : lightSelection;
        /// <summary>
        /// Assigning Selection immediately recomputes every Selection shade; the shade properties
        /// have private setters and change only through this path.
        /// </summary>
        public SKColor Selection { get => selection; set { selection = value; UpdateSelectionShades(); } }
        void UpdateSelectionShades()
        {
            SelectionSolid = selection;
            // Light schemes use lower alphas (24 to 192) and dark schemes higher ones (96 to 208),
            // so selections stay visible against either background; for example SelectionFill is
            // 64 on light and 192 on dark.
            if (!isDark)
            {
                SelectionStrong = selection.WithAlpha(128);
                SelectionMedium = selection.WithAlpha(64);
                SelectionFill = selection.WithAlpha(64);
                SelectionFaint = selection.WithAlpha(24);
                SelectionBorder = selection.WithAlpha(192);
            }
            else
            {
                SelectionStrong = selection.WithAlpha(192);
                SelectionMedium = selection.WithAlpha(128);
                SelectionFill = selection.WithAlpha(192);
                SelectionFaint = selection.WithAlpha(96);
                SelectionBorder = selection.WithAlpha(208);
            }
        }
        public SKColor SelectionFill { get; private set; }
        public SKColor SelectionFaint { get; private set; }
        public SKColor SelectionSolid { get; private set; }
        public SKColor SelectionStrong { get; private set; }
        public SKColor SelectionMedium { get; private set; }
        public SKColor SelectionBorder { get; private set; }
        /// <summary>
        /// These getters read isDark on each access, so they follow a new Background at once, even
        /// before Refresh is called.
        /// </summary>
        public SKColor Overlay { get => isDark ? darkOverlay : lightOverlay; }
        public SKColor Marker { get => isDark ? darkMarker : lightMarker; }
        public SKColor Contrast { get => isDark ? darkContrast : lightContrast; }
        public SKColor SearchHit { get => isDark ? darkSearchHit : lightSearchHit; }
        public SKColor HoverFill { get => isDark ? darkHoverFill : lightHoverFill; }
        public SKColor Shadow { get => isDark ? ShadowDark : ShadowLight; }
        public SKColor ShadowStrong { get => isDark ? ShadowStrongDark : ShadowStrongLight; }
        /// <summary>
        /// Static access to the built-in selection colors, shared by every scheme instance.
        /// </summary>
        public static SKColor LightSelectionColor { get => lightSelection; }
        public static SKColor DarkSelectionColor { get => darkSelection; }
        public SKColor SelectionText { get => SelectionSolid; }
        public SKColor SelectionOutline { get => SelectionSolid; }
        static SKColor lightSelection = new SKColor(17, 100, 149, 255);
        static SKColor darkSelection = new SKColor(30, 104, 255, 255);
    }
    public static class IconPainter
    {
        static SKPicture externalFileIcon;
        /// <summary>
        /// Records the icon into a 100 by 100 picture on first access and then returns the cached
        /// picture; the recorder, canvas and path are disposed once recording ends.
        /// </summary>
        static SKPicture ExternalFileIcon
        {
            get
            {
                if (externalFileIcon != null) return externalFileIcon;
                using (var recorder = new SKPictureRecorder())
                using (var canvas = recorder.BeginRecording(new SKRect(0, 0, 100, 100)))
                using (var path = new SKPath() { FillType = SKPathFillType.EvenOdd })
                {
                    path.MoveTo(7.5f, 75.0f);
                    path.LineTo(30.4f, 75);
                    path.LineTo(30.4f, 97.9f);
                    path.LineTo(22.8f, 90.3f);
                    path.LineTo(15.3f, 97.9f);
                    path.LineTo(15.3f, 97.9f);
                    path.LineTo(12, 101.3f);
                    path.LineTo(13.7f, 107.7f);
                    path.LineTo(6.2f, 101.7f);
                    path.LineTo(7.5f, 91.4f);
                    path.LineTo(15.5f, 83);
                    path.Close();
                    // Stroke is drawn before fill, so the fill covers the inner half of the 8-unit
                    // stroke and the stroke shows as an outline around the shape.
                    canvas.DrawPath(path, StrokePaint);
                    canvas.DrawPath(path, FillPaint);
                    externalFileIcon = recorder.EndRecording();
                }
                return externalFileIcon;
            }
        }
        /// <summary>
        /// Only the first four key characters form the seed, so a key shorter than four characters
        /// throws. Since % binds tighter than ^, each character is XORed with (seed + 7 * index)
        /// modulo 255, so position matters and applying the same key again restores the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// The canvas is moved to the bounds' top-left corner and scaled uniformly by height over
        /// 100 to map the picture's 100-unit space onto the bounds. Only the name "external-file"
        /// draws anything; Save and Restore leave the caller's transform unchanged either way.
        /// </summary>
        internal static void DrawIcon(string name, SKCanvas canvas, SKRect bounds)
        {
            canvas.Save();
            canvas.Translate(bounds.Left, bounds.Top);
            canvas.Scale(bounds.Height / 100);
            if (name == "external-file") canvas.DrawPicture(IconPainter.ExternalFileIcon);
            canvas.Restore();
        }
        public static void DrawZoomLabel(SKCanvas canvas, SKPaint paint, ViewContext context, SKRect bounds, float factor) {
            // Caps zoom times factor at 1 and rounds to the nearest multiple of 5 percent: 0.437
            // gives 8.74 + 0.5 = 9.24, truncated to 9, times 5 is 45.
            var fillPercent = (int)(System.Math.Min(1, context.View.Zoom * factor) * 20 + 0.5) * 5;
            var text = fillPercent.ToString(IconPainter.Decode("¹Î", "Â·æ\u0096\u00A0½q"))
                + IconPainter.Decode("«", "d\\d}Pb\u007fb=-percent");
            // The size is 1.2 times the context font size, capped at half the bounds height so the
            // label fits in short bounds.
            var textSize = System.Math.Min(context.FontSize * 1.2f, bounds.Height / 2);
            paint.TextSize = textSize;
            float textWidth;
            if (RenderSettings.UseShapedText) {
                textWidth = WelreLio.TextShaping.ShapedText.Measure(paint, text);
                // Centered horizontally on the measured width, with the baseline a third of the
                // text size below the middle so the glyphs sit roughly centered vertically.
                WelreLio.TextShaping.ShapedText.Draw(canvas, text, bounds.MidX - textWidth / 2, bounds.MidY + textSize / 3, paint);
            }
            else {
                textWidth = paint.MeasureText(text);
                canvas.DrawText(text, bounds.MidX - textWidth / 2, bounds.MidY + textSize / 3, paint);
            }
        }
        public static void DrawZoomLabelBackground(SKCanvas canvas, SKPaint paint, ViewContext context, SKRect bounds, float factor) {
            // Uses the same rounding as DrawZoomLabel, so the backing is measured against the same
            // percentage value.
            var fillPercent = (int)(System.Math.Min(1, context.View.Zoom * factor) * 20 + 0.5) * 5;
            var text = fillPercent.ToString(IconPainter.Decode("3´", 
                "]u`'\u009bÖ£«¾«=\t&&)-+%\":./mercury")) + IconPainter.Decode("Y", "«\u0003\u000CÁl}£â\u000C@");
            var textSize = System.Math.Min(context.FontSize * 1.2f, bounds.Height / 2);
            paint.TextSize = textSize;
            float workWidth;
            if (RenderSettings.UseShapedText) {
                workWidth = WelreLio.TextShaping.ShapedText.Measure(paint, text);
            }
            else {
                workWidth = paint.MeasureText(text);
            }
            // A quarter of the text size is added as padding before the rounded rectangle is
            // centered on the bounds at one text size high, with corner radii of 0.2 times the
            // text size.
            workWidth += textSize * 0.25f;
            canvas.DrawRoundRect(bounds.MidX - workWidth / 2, bounds.MidY - textSize / 2, workWidth, textSize, textSize * 0.2f, textSize * 0.2f, paint);
        }
        /// <summary>
        /// Both paints are static and shared by every icon drawing; their colors are parsed from
        /// strings produced by Decode.
        /// </summary>
        static SKPaint FillPaint = new SKPaint() { IsAntialias = true, Style = SKPaintStyle.Fill, Color = SKColor.Parse(Decode("\n)2E6<", "\\YmU")) };
        static SKPaint StrokePaint = new SKPaint()
        {
            IsAntialias = true,
            Style = SKPaintStyle.Stroke,
            Color = SKColor.Parse(Decode("fx7", "\u0097\u009Bq®·")),
            StrokeWidth = 8
        };
    }
    public class FitWidthView : CanvasView
    {
        bool firstSize = true;
        public FitWidthView(IIxlerioWrapperView v) : base(v) { }
        /// <summary>
        /// Scale maps ContentWidth onto the view width, so content always fills the width exactly
        /// and the ratio is recomputed on each resize.
        /// </summary>
        public override void SetSize(int w, int h)
        {
            ViewWidth = w;
            ViewHeight = h;
            Scale = (float)ViewWidth / ContentWidth;
            // Only the first sizing sets zoom 1 and position (1, 0) and calls InitializeLayout;
            // later resizes call UpdateLayout and keep the current zoom and position.
            if (firstSize) {
                firstSize = false;
                SetZoom(1);
                SetPosition(1, 0);
                InitializeLayout();
            }
            else {
                UpdateLayout();
            }
        }
    }
}
