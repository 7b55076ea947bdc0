/*
 * Draws a concept icon as a tag: a shaped background, an optional picture on the left, the icon's
 * name, and an optional check mark. The constructor applies the theme colors, loads the picture
 * according to its format, and measures the text to fix the size returned by GetDefaultSize.
 * OnDraw measures the text again and narrows the shape to the content when the bounds are wider.
 * It then paints background, fill, text, picture and check mark in that order. Per-icon colors
 * take precedence over the theme's colors.
 */
using System;
using System.Reflection;
using WelreLio.Core;
using WelreLio.Core.Concepts;
using WelreLio.Themes;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop.Extensions
{
  public class ConceptIconImage : DrawingImage
  {
    private ConceptIcon icon;
    private int leftOffset;
    private Size size;
    private const int TextPadding = 3;
    private const double CornerRadius = 3.0;
    private int imageSize;
    private int imageAreaWidth;
    private bool isChecked;
    private double imageTop;
    protected Color textColor;
    protected Color fillColor;
    protected Color backgroundColor;
    protected Image iconImage;
    /// <summary>
    /// Loaded on the first construction that happens while check marks are shown, then shared by
    /// every instance.
    /// </summary>
    protected static Image checkMarkImage;

    public ConceptIconImage(ConceptIcon icon, bool isChecked, int leftOffset, int height, Theme theme)
    {
      this.icon = icon;
      this.isChecked = isChecked;
      if (DisplayMode.ShowCheckMarks)
      {
        // Adds 30 units of left offset to leave room for the check mark.
        leftOffset += 30;
        if (checkMarkImage == null)
        {
          checkMarkImage = DrawingHelper.LoadImage(Decode("Ì÷ÃïÆÚ«§þ\u0093»\u0096\u0087\u0087\u0095r'Yz\u007FBI@\u0014\u0016!!22\u0013\u0018?\u001CîòÍýùÀÁÓ×Çè½º¼", ""), true);
        }
      }
      this.leftOffset = leftOffset;
      size.Height = (double) height;
      // Theme colors are set here, before any drawing, so OnDraw can fall back to them.
      ApplyTheme(theme);
      // With no picture source, imageSize and imageAreaWidth stay 0, so the text starts right
      // after the 3-unit padding.
      if (!string.IsNullOrEmpty(icon.IconImage.Source))
      {
        // The picture takes 85% of the height and is centered vertically. A height of 20 gives a
        // size of 17, an area width of 20 and a top of 1.5.
        imageSize = (int) (size.Height * 0.85);
        imageAreaWidth = imageSize + 3;
        imageTop = (size.Height - (double) imageSize) / 2.0;
        if (icon.IconImage.Format == ConceptIconFormat.Svg)
        {
          // A failed SVG parse is logged and leaves iconImage null, so OnDraw skips the picture.
          try
          {
            iconImage = SvgSupport.SvgImageLoader.LoadFromString(icon.IconImage.Source, -1, -1);
          }
          catch (Exception)
          {
            Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("÷ÙÖª¨°û\u0096\u0086Ð\u009B\u0091gi4rOHWR\u0004e", "<Î\u0080&\t\u0004=®\u0081DÐxX") + icon.IconImage.Source), 55);
          }
        }
        else if (icon.IconImage.Format == ConceptIconFormat.ResourceSvg)
        {
          // Sources with this prefix are loaded as embedded resources of the assembly that defines
          // ConceptIcon. All other sources go through DrawingHelper.LoadImage.
          if (icon.IconImage.Source.StartsWith(Decode("\\gs_VJ[Wn\u0004!'9M", "mjRÝÝ\u0017û]\u0096TÁ\u00A0"), StringComparison.InvariantCulture))
          {
            iconImage = SvgSupport.SvgImageLoader.LoadFromResource(typeof (ConceptIcon).Assembly, icon.IconImage.Source);
          }
          else
          {
            iconImage = DrawingHelper.LoadImage(icon.IconImage.Source, true);
          }
        }
      }
      using (TextLayout textLayout = new TextLayout())
      {
        textLayout.Text = icon.Name;
        textLayout.Font = textLayout.Font.WithSize(size.Height * 0.8);
        Size textSize = textLayout.GetSize();
        // Uses the same sum as OnDraw, plus the left offset.
        size.Width = textSize.Width + 6.0 + (double) imageAreaWidth + (double) leftOffset;
      }
    }

    private void ApplyTheme(Theme theme)
    {
      textColor = DrawingHelper.ToColor(theme.Styles.ConceptIcon.TextColor);
      fillColor = DrawingHelper.ToColor(theme.Styles.ConceptIcon.FillColor);
      // The canvas background at half alpha becomes the base layer under the fill color.
      backgroundColor = DrawingHelper.ToColor(theme.Canvas.BackgroundColor).WithAlpha(0.5);
    }

    protected override void OnDraw(Context context, Rectangle bounds)
    {
      Rectangle rectangle = bounds;
      rectangle.Y += !DisplayMode.ShowCheckMarks ? 1 : 0;
      rectangle.Height -= !DisplayMode.ShowCheckMarks ? 1 : 0;
      rectangle.X += (double) leftOffset;
      rectangle.Width -= (double) leftOffset;
      using (TextLayout textLayout = new TextLayout())
      {
        textLayout.Text = icon.Name;
        textLayout.Font = textLayout.Font.WithSize(size.Height * 0.8);
        Size textSize = textLayout.GetSize();
        // The shape shrinks to the content width when the bounds are wider, but never grows past
        // the bounds.
        double num = textSize.Width + 6.0 + (double) imageAreaWidth;
        if (num < rectangle.Width)
          rectangle.Width = num;
        if (icon.Kind == ConceptIconKind.Round)
          context.RoundRectangle(rectangle, rectangle.Height * 0.6);
        else if (icon.Kind == ConceptIconKind.Bubble)
        {
          // Bubble cuts the top-left and bottom-right corners diagonally by q, which is 30% of the
          // height (6 for a height of 20). The other two corners stay square.
          double q = rectangle.Height * 0.3;
          context.MoveTo(rectangle.Left, rectangle.Top + q);
          context.LineTo(rectangle.Left + q, rectangle.Top);
          context.LineTo(rectangle.Right, rectangle.Top);
          context.LineTo(rectangle.Right, rectangle.Bottom - q);
          context.LineTo(rectangle.Right - q, rectangle.Bottom);
          context.LineTo(rectangle.Left, rectangle.Bottom);
          context.LineTo(rectangle.Left, rectangle.Top + q);
          context.ClosePath();
        }
        else
          context.RoundRectangle(rectangle, CornerRadius);
        
        context.SetColor(backgroundColor);
        // The path is filled twice: first with the translucent canvas color, then with the icon's
        // own fill color or the theme fill at half alpha. FillPreserve keeps the outline for the
        // second fill.
        context.FillPreserve();
        Color color1 = (icon.FillColor.HasValue ? DrawingHelper.ToColor(icon.FillColor.Value) : fillColor).WithAlpha(0.5);
        context.SetColor(color1);
        context.FillPreserve();
        Color color2 = icon.TextColor.HasValue ? DrawingHelper.ToColor(icon.TextColor.Value) : textColor;
        context.SetColor(color2);
        // The text begins after 3 units of padding plus the picture area and is raised by 5% of
        // the height. The picture is drawn inside that area at imageTop.
        context.DrawTextLayout(textLayout, rectangle.X + 3.0 + (double) imageAreaWidth, rectangle.Y - size.Height * 0.05);
        if (iconImage != null)
          context.DrawImage(iconImage, rectangle.X + 3.0, rectangle.Y + imageTop, (double) imageSize, (double) imageSize, 1.0);
        if (DisplayMode.ShowCheckMarks && isChecked)
        {
          // The check mark is drawn at the context origin, not relative to the bounds.
          context.DrawImage(checkMarkImage, 0.0, 0.0, 1.0);
        }
      }
    }

    protected override Size GetDefaultSize()
    {
      return size;
    }

    private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u0098¹\u008D\u009F¥\u0090ori}hjGP_Z", "¢²ï\u0019\u0084"));
        
    private static string Decode(string encoded, string key)
    {
      // Uses the same scheme as ColorTagImage.Decode: XOR with the key sum plus index*7, mod 255.
      char ch = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = encoded.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ ((uint) ch + (uint) index * 7U) % (int) byte.MaxValue);
      return new string(charArray);
    }
  }
}
