/*
 * Prepares and draws one static preview frame: an optional background image plus the brain name,
 * centred and outlined. Prepare must run first. It copies colours, font and background from the
 * settings onto the canvas and sizes the font to the canvas width, splitting or shrinking a name
 * that is too wide. It then flags the stage for drawing and calls Invalidated if set. Render draws
 * only while that flag is set, and each draw clears it.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;

namespace WelreLio.Core.Previews
{
  public class ThumbnailStageController : IStageController
  {
    private const float NameFontSize = 16f;
    private readonly BrainSettings _settings;
    private readonly bool _hasThumbnail;
    private readonly string _backgroundImagePath;
    /// <summary>
    /// Set by Prepare and cleared by each draw, so Render draws at most once per Prepare.
    /// </summary>
    private bool _needsRender;
    private readonly Canvas _canvas;
    private ThumbnailStageController.LabelStyle _label = new ThumbnailStageController.LabelStyle();

    public ThumbnailStageController(BrainSettings settings, bool hasThumbnail, string backgroundImagePath, Canvas canvas)
    {
      this._canvas = canvas;
      this._settings = settings;
      this._hasThumbnail = hasThumbnail;
      this._backgroundImagePath = backgroundImagePath;
    }

    public Canvas GetCanvas()
    {
      return this._canvas;
    }

    public Action Invalidated { get; set; }

    public bool IsAnimating()
    {
      return false;
    }

    public void HandleInput(InputEvent inputEvent, bool handled)
    {
    }

    /// <summary>
    /// Picks the space closest to the middle of the text, or a hyphen where a search finds no
    /// space. Ties keep the earlier candidate. For example, "Big Red Brain Map" has length 17 and
    /// middle 8.5, with spaces at 3, 7 and 13 at distances 5.5, 1.5 and 4.5. Index 7 wins, and the
    /// result joins "Big Red" and "Brain Map" with the separator built at the end.
    /// </summary>
    private string BreakIntoTwoLines(string text)
    {
      int breakIndex = text.IndexOf(' ');
      if (breakIndex == -1)
        breakIndex = text.IndexOf('-');
      if (breakIndex == -1)
        return text;
      float middle = text.Length / 2f;
      int bestIndex = breakIndex;
      int lastIndex = breakIndex;
      float bestDistance = Math.Abs(middle - bestIndex);
      while (true)
      {
        breakIndex = text.IndexOf(' ', lastIndex + 1);
        if (breakIndex == -1)
          breakIndex = text.IndexOf('-', lastIndex + 1);
        if (breakIndex != -1)
        {
          if (bestDistance > Math.Abs(middle - breakIndex))
          {
            bestDistance = Math.Abs(middle - breakIndex);
            bestIndex = breakIndex;
          }
          lastIndex = breakIndex;
        }
        else
          break;
      }
      if (text.Substring(bestIndex, 1) == Unscramble("Â", "m!çyæL@b\u0002uw"))
        ++bestIndex;
      // A break fewer than three characters from either end returns the text whole. For length 17,
      // only indexes 3 to 13 are accepted.
      if (bestIndex < 3 || bestIndex > text.Length - 4)
        return text;
      string firstLine = text.Substring(0, bestIndex).Trim();
      // The character at bestIndex itself is dropped, and both halves are trimmed.
      string secondLine = text.Substring(bestIndex + 1).Trim();
      return firstLine + Unscramble("$", "O%¶\u0003\u0019¼~/úÆÝ=À") + secondLine;
    }

    private static string Unscramble(string text, string key)
    {
      char ch = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] digits = text.ToCharArray();
      for (int index = 0; index < digits.Length; ++index)
        digits[index] = (char) (digits[index] ^ (ch + index * 7) % 255);
      return new string(digits);
    }

    public void Prepare()
    {
      this._label.Reset();
      this._label.Text = this._settings.Name;

      if (!string.IsNullOrEmpty(this._backgroundImagePath))
      {
        this._canvas.BackgroundImage = new ImageSource()
        {
          Files = ImageFiles.FromPaths(new string[] { this._backgroundImagePath }),
          MaxSize = new SizeF(float.PositiveInfinity, float.PositiveInfinity),
          Scaling = ImageScaling.None,
          AttachmentId = Guid.Empty
        };
        this._canvas.BackgroundLayout = this._settings.WallpaperLayout;
        this._canvas.Device.Textures.Load(this._canvas.BackgroundImage);
      }
      else
        this._canvas.BackgroundImage = ImageSource.None;
      this._canvas.BackgroundColor = this._settings.Colors.Background;
      this._canvas.ForegroundColor = this._settings.Colors.Foreground;
      this._label.TextColor = this._settings.Colors.NameText;
      this._label.OutlineColor = this._settings.Colors.NameOutline;
      this._label.FontName = this._settings.FontName;
      // The font scales with canvas width from size 16 at 150 pixels. A 512-wide canvas gives 16 ×
      // 512 / 150 ≈ 54.6.
      this._label.FontSize = NameFontSize * (this._canvas.Width / 150f);
      SizeF textSize = this._canvas.Device.MeasureText(this._label.Text, this._label.FontName, this._label.FontSize);
      // The name may take up to 85% of the canvas width, which is 435.2 pixels on a 512-wide
      // canvas.
      float maxWidth = this._canvas.Width * 0.85f;
      if (textSize.Width > maxWidth)
      {
        this._label.Text = BreakIntoTwoLines(this._label.Text);
        float widest = textSize.Width;
        bool shrink = true;
        if (this._label.Text.Contains(Unscramble("$", "")))
        {
          string[] lines = this._label.Text.Split('\n');
          widest = 0.0f;
          foreach (string line in lines)
          {
            textSize = this._canvas.Device.MeasureText(line, this._label.FontName, this._label.FontSize);
            widest = Math.Max(widest, textSize.Width);
          }
          if (widest <= maxWidth)
            shrink = false;
        }
        // The font shrinks by maxWidth / widest so the widest line just fits. A 600-pixel line
        // against 435.2 scales the size by about 0.725. Without a break, widest is the single-line
        // width.
        if (shrink)
          this._label.FontSize *= maxWidth / widest;
      }
      this._needsRender = true;
      Action invalidated = this.Invalidated;
      if (invalidated == null)
        return;
      invalidated();
    }

    private void RenderFrame()
    {
      this.RenderFrame(1f);
      this._needsRender = false;
    }

    private void RenderFrame(float opacity)
    {
      this._canvas.Clear();
      // With a real thumbnail, no name text is drawn over the cleared canvas.
      if (this._hasThumbnail)
      {
        this._needsRender = false;
      }
      else
      {
        string[] lines = this._label.Text.Split('\n');
        float totalHeight = 0.0f;
        foreach (string line in lines)
        {
          SizeF lineSize = this._canvas.Device.MeasureText(line, this._label.FontName, this._label.FontSize);
          totalHeight += lineSize.Height;
        }
        // Starts so the whole block of lines is vertically centred. Each line then moves y down by
        // its own measured height.
        float y = this._canvas.Height / 2f - totalHeight / 2f;
        foreach (string line in lines)
        {
          SizeF lineSize = this._canvas.Device.MeasureText(line, this._label.FontName, this._label.FontSize);
          float x = this._canvas.Width / 2f - lineSize.Width / 2f;
          this._canvas.FillColor = this._label.OutlineColor;
          // The outline draws the text at each offset within two pixels, skipping the centre and
          // the four corner offsets. That makes 20 copies in the outline colour before the
          // text-colour copy goes on top.
          for (int dx = -2; dx < 3; ++dx)
          {
            for (int dy = -2; dy < 3; ++dy)
            {
              if (dx != 0 || dy != 0)
              {
                if (Math.Abs(dx) != 2 || Math.Abs(dy) != 2)
                  this._canvas.CreateText(new PointF(x + dx, y + dy), this._label.FontName, this._label.FontSize, line, 0.0f).Draw(1);
              }
            }
          }
          this._canvas.FillColor = this._label.TextColor;
          this._canvas.CreateText(new PointF(x, y), this._label.FontName, this._label.FontSize, line, 0.0f).Draw(1);
          y += lineSize.Height;
        }
        this._needsRender = false;
      }
    }

    public void Render()
    {
      if (!this._needsRender)
        return;
      this.RenderFrame();
    }

    /// <summary>
    /// Holds the name label's text and style. Prepare resets it first, so nothing from an earlier
    /// Prepare carries over.
    /// </summary>
    private class LabelStyle
    {
      public ColorValue TextColor
      {
        get;
        set;
      }

      public ColorValue OutlineColor
      {
        get;
        set;
      }

      public string Text
      {
        get;
        set;
      }

      public string FontName
      {
        get;
        set;
      }

      public float FontSize
      {
        get;
        set;
      }

      public LabelStyle()
      {
        this.Reset();
      }

      public void Reset()
      {
        this.TextColor = ColorValue.Transparent;
        this.OutlineColor = ColorValue.Transparent;
        this.Text = "";
        this.FontName = "";
        this.FontSize = 0.0f;
      }
    }
  }
}
