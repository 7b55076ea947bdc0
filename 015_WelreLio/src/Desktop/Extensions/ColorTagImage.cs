/*
 * Draws a label image made of a small rounded color swatch with a thin border, the given text, and
 * an optional check mark. The constructor measures the text once to fix the size that
 * GetDefaultSize returns. OnDraw repeats the same font sizing, so the drawn text matches that
 * measured width. The check mark image is loaded on first need and shared by all instances.
 */
using WelreLio.Core;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop.Extensions
{
  public class ColorTagImage : DrawingImage
  {
    private int leftOffset;
    private Size size;
    private const int SwatchAreaWidth = 25;
    private const int SwatchMargin = 5;
    private const int TextPadding = 3;
    private bool isChecked;
    private string text;
    private Color color;
    
    protected static Image checkMarkImage;
    
    public ColorTagImage(string text, Color color, bool isChecked, int leftOffset, int height)
    {
      this.text = text;
      this.color = color;
      this.isChecked = isChecked;
      // When check marks are shown, 30 extra units of left offset are reserved and the shared
      // check mark image is loaded if no instance has loaded it yet.
      if (DisplayMode.ShowCheckMarks) {
        leftOffset += 30;
        if (checkMarkImage == null)
        {
          checkMarkImage = DrawingHelper.LoadImage(Decode("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\0=69\0\u001F]-èæëùê×æ××µ\u0084¦°¿\u0088\u0088\u009E\u0080.w`r", "k^®Yd"), true);
        }
      }
      this.leftOffset = leftOffset;
      size.Height = height;
      using (TextLayout textLayout = new TextLayout())
      {
        textLayout.Text = text;
        // The font size is 80% of the height, e.g. 16 for a height of 20. OnDraw uses the same
        // factor so the text fits the measured width.
        textLayout.Font = textLayout.Font.WithSize(size.Height * 0.8);
        Size textSize = textLayout.GetSize();
        // Width is the swatch area plus the text width plus 6 of padding plus the offset. For
        // example, text 40 wide with an offset of 0 raised to 30 by check marks gives 25+40+6+30 =
        // 101.
        size.Width = SwatchAreaWidth + textSize.Width + 6.0 + leftOffset;
      }
    }

    private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("", "õ\u0001Ì\u008Fk)"));
    
    private static string Decode(string encoded, string key)
    {
      // Sums the first four key characters into a base, then XORs each character with (base +
      // index*7) mod 255.
      char ch = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = encoded.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ ((uint) ch + (uint) index * 7U) % (int) byte.MaxValue);
      return new string(charArray);
    }

    protected override void OnDraw(Context context, Rectangle bounds)
    {
      Rectangle rectangle = bounds;
      // Without check marks, the swatch moves down one unit and loses one unit of height.
      rectangle.Y += !DisplayMode.ShowCheckMarks ? 1 : 0;
      rectangle.Height -= !DisplayMode.ShowCheckMarks ? 1 : 0;
      rectangle.X += leftOffset;
      rectangle.Width = 20.0;
      context.SetColor(color);
      context.RoundRectangle(rectangle, 2.0);
      // FillPreserve keeps the rounded path, so the border stroke follows the same outline as the
      // fill.
      context.FillPreserve();
      context.SetColor(DrawingColors.SwatchBorder);
      context.SetLineWidth(0.5);
      context.Stroke();
      using (TextLayout textLayout = new TextLayout())
      {
        textLayout.Text = text;
        textLayout.Font = textLayout.Font.WithSize(size.Height * 0.8);
        context.SetColor(DrawingColors.LabelText);
        // The text starts past the 25-unit swatch area plus 3 units of padding, and is raised by
        // 5% of the height.
        context.DrawTextLayout(textLayout, rectangle.X + 3.0 + 25.0, rectangle.Y - size.Height * 0.05);
        if (DisplayMode.ShowCheckMarks && isChecked)
        {
          context.DrawImage(checkMarkImage, 0.0, 0.0, 1.0);
        }
      }
    }

    protected override Size GetDefaultSize()
    {
      return size;
    }
  }
}
