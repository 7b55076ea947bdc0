/*
 * Draws one preview frame: the brain name, centred in theme colours with a 20-copy outline, over
 * an optional wallpaper image. Prepare must run first. It copies theme, font and wallpaper
 * settings into the graphics context and TextState, and fits the name to 85% of the width by
 * splitting it into two lines or shrinking the font. It then sets the render flag and raises
 * RenderRequested. Render draws only while that flag is set, and with a banner it only clears the
 * canvas.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio.Core.Rendering;
using WelreLio.Graphics;
using WelreLio.Graphics.Wallpapers;
using WelreLio.Graphics.Wallpapers.Sources;

namespace WelreLio.Core.Previews;

public class BrainPreviewStage : IStageController
{
    private const float BaseFontSize = 16f;
    private readonly BrainSettings _settings;
    private readonly bool _hasBanner;
    private readonly string _backgroundImagePath;
    /// <summary>
    /// Prepare sets this and drawing clears it, so repeated Render calls draw only once per
    /// Prepare.
    /// </summary>
    private bool _needsRender;
    private bool _pendingSetup;
    private readonly WelreLio.Graphics.GraphicsContext _graphics;

    public BrainPreviewStage(BrainSettings settings, bool hasBanner, string backgroundImagePath, WelreLio.Graphics.GraphicsContext graphics)
    {
        _graphics = graphics;
        _settings = settings;
        _hasBanner = hasBanner;
        _backgroundImagePath = backgroundImagePath;
    }

    public WelreLio.Graphics.GraphicsContext GetGraphicsContext()
    {
        return _graphics;
    }

    public System.Action RenderRequested
    {
        get;
        set;
    }

    public bool IsAnimating()
    {
        return false;
    }

    public void OnPointerEvent(WelreLio.Graphics.PointerEvent pointerEvent, bool handled)
    {
    }

    private TextState _textState = new TextState();

    public void Prepare()
    {
        // Reset clears values left over from an earlier Prepare on the same stage.
        _textState.Reset();
        _textState.Text = _settings.Name;

        if (!string.IsNullOrEmpty(_backgroundImagePath))
        {
            // The wallpaper image is loaded here, before any drawing, with no size cap.
            _graphics.Wallpaper = new WallpaperSettings
            {
                Images = ImageSource.FromFiles(new string[] { _backgroundImagePath }),
                MaxSize = new SizeF(float.PositiveInfinity, float.PositiveInfinity),
                Mode = WallpaperMode.Fill,
                OwnerId = Guid.Empty
            };
            _graphics.WallpaperAlignment = _settings.WallpaperAlignment;
            _graphics.Resources.Wallpapers.Load(_graphics.Wallpaper);
        }
        else
        {
            // An empty path, including one left by a failed copy in the renderer, leaves only the
            // background colours.
            _graphics.Wallpaper = WallpaperSettings.None;
        }

        _graphics.BackgroundColor = _settings.Theme.BackgroundColor;
        _graphics.BackgroundGradientColor = _settings.Theme.BackgroundGradientColor;
        _textState.TextColor = _settings.Theme.TextColor;
        _textState.OutlineColor = _settings.Theme.TextOutlineColor;
        _textState.FontFamily = _settings.FontFamily;
        // The font scales with canvas width: 16 * 512 / 150 ≈ 54.6 for a 512-pixel preview, and
        // about 27.3 at 256.
        _textState.FontSize = BaseFontSize * (_graphics.Width / 150f);
        SizeF textSize = _graphics.Resources.MeasureText(_textState.Text, _textState.FontFamily, _textState.FontSize);
        // Text may use at most 85% of the width, for example 435.2 pixels at 512.
        float maxWidth = _graphics.Width * 0.85f;
        if (textSize.Width > maxWidth)
        {
            _textState.Text = SplitIntoTwoLines(_textState.Text);
            // Splitting is tried first; widest starts as the one-line width, which the shrink
            // below uses when the per-line check is skipped.
            float widest = textSize.Width;
            bool shrink = true;
            if (_textState.Text.Contains(Unscramble("²", "P®Kn(`U5")))
            {
                string[] lines = _textState.Text.Split('\n');
                widest = 0f;
                foreach (string line in lines)
                {
                    textSize = _graphics.Resources.MeasureText(line, _textState.FontFamily, _textState.FontSize);
                    widest = Math.Max(widest, textSize.Width);
                }

                // The font is kept only when every line already fits; otherwise it is scaled by
                // the widest line.
                if (widest <= maxWidth)
                {
                    shrink = false;
                }
            }

            if (shrink)
            {
                // For example, maxWidth 435.2 and widest 600 give a scale of 0.725, shrinking a
                // 54.6 font to about 39.6.
                float scale = maxWidth / widest;
                _textState.FontSize *= scale;
            }
        }

        _needsRender = true;
        this.RenderRequested?.Invoke();
    }

    /// <summary>
    /// Breaks at the space nearest the middle, or at a hyphen when no further space follows, and
    /// ties keep the earlier break. For "Alpha Beta Gamma" (length 16, middle 8) spaces sit at 5
    /// and 10, at distances 3 and 2, so the result joins "Alpha Beta" and "Gamma". The break
    /// character itself is dropped.
    /// </summary>
    private string SplitIntoTwoLines(string text)
    {
        int index = text.IndexOf(' ');
        if (index == -1)
        {
            index = text.IndexOf('-');
        }

        if (index == -1)
        {
            return text;
        }

        float middle = text.Length / 2f;
        float bestDistance;
        int best = index;
        int previous = index;
        bestDistance = Math.Abs(middle - best);
        while (true)
        {
            index = text.IndexOf(' ', previous + 1);
            if (index == -1)
            {
                index = text.IndexOf('-', previous + 1);
            }

            if (index == -1)
            {
                break;
            }

            if (bestDistance > Math.Abs(middle - index))
            {
                bestDistance = Math.Abs(middle - index);
                best = index;
            }

            previous = index;
        }

        if (text.Substring(best, 1) == "\n")
        {
            best++;
        }

        // A break that would leave either side under three chars is refused and the text is
        // returned unchanged; "Go Somewhere" breaks at 2, so it stays on one line.
        if (best < 3 || best > text.Length - 4)
        {
            return text;
        }

        string firstLine = text.Substring(0, best).Trim();
        string secondLine = text.Substring(best + 1).Trim();
        return firstLine + Unscramble("à", "HPèi[Å\u008F¯Ð\u0018") + secondLine;
    }

    /// <summary>
    /// Same XOR decoder as in BrainPreviewRenderer; it needs a key of at least four chars.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }

        return new string(chars);
    }

    public void Render()
    {
        if (_needsRender)
        {
            RenderFrame();
        }
    }

    private void RenderFrame()
    {
        if (_pendingSetup)
        {
            _graphics.TargetFrameRate = 12f;
            _pendingSetup = false;
        }
        else
        {
            DrawText(1f);
            _needsRender = false;
        }
    }

    private void DrawText(float opacity)
    {
        // The canvas is cleared before the banner check, so a banner preview gets no name drawn.
        _graphics.Clear();
        if (_hasBanner)
        {
            _needsRender = false;
            return;
        }

        string[] lines = _textState.Text.Split('\n');
        float totalHeight = 0f;
        foreach (string line in lines)
        {
            SizeF lineSize = _graphics.Resources.MeasureText(line, _textState.FontFamily, _textState.FontSize);
            totalHeight += lineSize.Height;
        }

        // Starting here centres the block of lines vertically; each line is then centred
        // horizontally on its own width.
        float y = _graphics.Height / 2f - totalHeight / 2f;
        foreach (string line in lines)
        {
            SizeF lineSize = _graphics.Resources.MeasureText(line, _textState.FontFamily, _textState.FontSize);
            float x = _graphics.Width / 2f - lineSize.Width / 2f;
            _graphics.FillColor = _textState.OutlineColor;
            // Outline copies go at offsets -2 to 2 on both axes, skipping the centre and the four
            // corners where both offsets are ±2, which gives 24 - 4 = 20 copies before the text is
            // drawn on top.
            for (int dx = -2; dx < 3; dx++)
            {
                for (int dy = -2; dy < 3; dy++)
                {
                    if (dx != 0 || dy != 0)
                    {
                        if (Math.Abs(dx) != 2 || Math.Abs(dy) != 2)
                        {
                            _graphics.DrawString(new PointF(x + dx, y + dy), _textState.FontFamily, _textState.FontSize, line, 0f).Submit(1);
                        }
                    }
                }
            }

            _graphics.FillColor = _textState.TextColor;
            _graphics.DrawString(new PointF(x, y), _textState.FontFamily, _textState.FontSize, line, 0f).Submit(1);
            y += lineSize.Height;
        }

        _needsRender = false;
    }

    private class TextState
    {
        public WelreLio.Graphics.BrainColor TextColor { get; set; }
        public WelreLio.Graphics.BrainColor OutlineColor { get; set; }
        public string Text { get; set; }
        public string FontFamily { get; set; }
        public float FontSize { get; set; }

        public TextState()
        {
            Reset();
        }

        public void Reset()
        {
            TextColor = WelreLio.Graphics.BrainColor.Empty;
            OutlineColor = WelreLio.Graphics.BrainColor.Empty;
            Text = "";
            FontFamily = "";
            FontSize = 0f;
        }
    }
}
