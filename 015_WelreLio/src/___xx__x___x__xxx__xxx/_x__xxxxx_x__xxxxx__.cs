/*
 * Builds a fixed-size, non-resizable window that is shown as soon as it is constructed and stacks
 * several widgets vertically in one VBox. The top entry takes a tick count and writes the matching
 * DateTime into a second, read-only entry, also copying it to the clipboard. Below it come a
 * two-level list, two buttons that call static methods on another class with this window, an image
 * view that logs mouse presses and releases to the console, and a canvas that paints one filled
 * rounded rectangle. Every visible string is produced at run time by the private Unscramble
 * helper.
 */
namespace WelreLio.___xx__x___x__xxx__xxx
{
  using Xwt;
  using Xwt.Drawing;
    
  public class _x__xxxxx_x__xxxxx__ : Window
  {
    public _x__xxxxx_x__xxxxx__()
    {
      ShowInTaskbar = false;
      Resizable = false;
      Title = Unscramble("#\u000F\u0001\u0019×ãüý¿åÂÚÍ§»¤²¬ÅÃÓ®gzd7ZLM_U&", @"");
      VBox box = new VBox();
      Content = box;
      // The entry is a TextEntry subclass; its Changed handler below recomputes the date on every
      // edit.
      Xwt.TextEntry ticksEntry = new ___xxxxx_xx_______xxx_()
      {
        PlaceholderText = Unscramble("O\u007FlzT\rXT,.p11\u0017\u0001\u0012\u000E¡ÌîâøðÂßÜà¯«§¹", "&þ\u0003áN\u001C×")
      };
      // Left insensitive so the user cannot type here; only the ticks handler writes its text.
      Xwt.TextEntry dateEntry = new ___xxxxx_xx_______xxx_()
      {
        PlaceholderText = Unscramble("6\u0018ôâÚüñÆ\u008AÐË\u009F§í§¯\u0090\u0080\u009E\u0090Þqdxw\u0002H@G[$>s2\u0004\u001A\nV\u001Cêï²ûÅ\u0087ÍÚÌª¯µø«\u0089Í\u0097\u0097jzsw~TI",
            @"<S7WAflIn"), Sensitive = false
      };
      ticksEntry.Changed += (sender, e)
          =>
      {
        long ticks = 0;
        // The range check keeps new DateTime(ticks) from throwing, since the constructor rejects
        // negative values and values above MaxValue.Ticks. For example, "0" passes and gives
        // midnight of 1 January of year 1, while "-5" or any non-numeric text falls through to the
        // else branch.
        if (long.TryParse(ticksEntry.Text, out ticks) && ticks >= 0 && ticks <= System.DateTime.MaxValue.Ticks)
        {
          dateEntry.Text =
          string.Format(Unscramble("\u0091ÁÂGz", @""), new System.DateTime(ticks));
          // The clipboard is only written for valid input, so a failed parse leaves its previous
          // contents in place.
          Clipboard.SetText(dateEntry.Text);
        }
        else
          dateEntry.Text = Unscramble(@"", "IÒÜ¦j\u007FcD¾!\u0013");
      };
      box.PackStart(ticksEntry);
      box.PackStart(dateEntry);
      _xxxx__x_xxxxx_xx_x_xx_ list = CreateList();
      // The list's width is set here, after CreateList has set its height to 100.
      list.WidthRequest = 400;
      box.PackStart(list);
      Xwt.Button firstButton = new _xxx__xxxx__xxxx_xx_xx__(Unscramble("ûÆÙã\u0089¤««\u0089\u0080Ô¨kkuwh",
          "\u009B\u000E=Çìlfß}â"));
      firstButton.Clicked += (sender, e)
          => _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.___x___x__xxxx_xxxx____(this);
      Xwt.Button secondButton = new _xxx__xxxx__xxxx_xx_xx__(Unscramble(@"!{oT+,*r*",
          "/ú\r\u0088i_íæ"));
      secondButton.Clicked += (sender, e)
          => _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_
              .SetFullScreen(this, false);
      // The second button is packed before the first, so it appears above it in the VBox.
      box.PackStart(secondButton);
      box.PackStart(firstButton);
      _xx__xxx__x__x_x__xxxx__ imageView = new _xx__xxx__x__x_x__xxxx__(
          ___x_xx_xx_x__xx______xx.GetImage(
              Unscramble("\u001E9=\u001D\u0014\u000C\u001D\u0015¬ÍõäõÑÃÃ\u0094\u0088¥®±¸\u0097Å±\u0096sfjdQKL]q) &{,\r\r",
                  "«±\u0004è\u001E"), true).WithBoxSize(100),
          _xx__xxx__x__x_x__xxxx__.___xxxxxx__x__xxx___xx_._xx_____xxx_x__x___x_xx);
      box.PackStart(imageView);
      imageView.ButtonPressed += (sender, e)
          =>
      {
        // Marking the press as handled stops it from being processed further; the release handler
        // below does not set Handled.
        e.Handled = true;
        global::System.Console.WriteLine(Unscramble("?ñÿæöÎ÷ÜÐÏ°¯µ",
            "o Cªå\u0013"));
      };
      imageView.ButtonReleased += (sender, e)
          => global::System.Console.WriteLine(Unscramble(@"MOUSE UP EVENT NOT BUBBLED",
              "aú'Ð²¥Q~"));
      Canvas drawingCanvas = new RoundedBoxCanvas();
      box.PackStart(drawingCanvas);
      _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._xxx___x__xxxx__xx____xx(drawingCanvas, true);
      drawingCanvas.WidthRequest = 500;
      drawingCanvas.HeightRequest = 400;
      // Focus goes to the ticks entry so typing can start at once when the window appears.
      ticksEntry.SetFocus();
      Show();
    }
    /// <summary>
    /// Builds two top-level LabelItems, each given child LabelItems through the same method (two
    /// children for the first, one for the second), sets the same boolean member to true on both,
    /// and then adds both to the list.
    /// </summary>
    private _xxxx__x_xxxxx_xx_x_xx_ CreateList()
    {
      _xxxx__x_xxxxx_xx_x_xx_ list = new _xxxx__x_xxxxx_xx_x_xx_() { HeightRequest = 100 };
      LabelItem firstItem = new LabelItem(list, Unscramble("]wE", @")D_"));
      firstItem.__xxxx___x__xxx_x_x_x_x(new LabelItem(list, Unscramble("+@_U", @"PL:d")));
      firstItem.__xxxx___x__xxx_x_x_x_x(new LabelItem(list,
          Unscramble("ñÂÁÔË\u009F§¡¸û\u0096\u0081\u0095×\u009Aokr~PGSR", @"8Y^HO:G%")));
      firstItem.__x__x_x_____xx__x___x_x = true;
      LabelItem secondItem = new LabelItem(list, Unscramble("tPA", "\u00834Ñ\u0096®r"));
      secondItem.__xxxx___x__xxx_x_x_x_x(new LabelItem(list,
          Unscramble("zLX\u0011LZ'", "¯\u0080\u0094WòÑÍÃ¶åuùÒ")));
      secondItem.__x__x_x_____xx__x___x_x = true;
      list._xx__x____x_x__x___xx_(firstItem);
      list._xx__x____x_x__x___xx_(secondItem);
      return list;
    }
    /// <summary>
    /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the first
    /// four key characters cast to char; % binds tighter than ^, so the mask stays in 0..254. With
    /// a seed of 300, index 0 uses 45 and index 1 uses 52. Applying the same key twice returns the
    /// input, because XOR undoes itself.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++)
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      return new string(chars);
    }
    private class LabelItem : __xx_x_x_xx___x_xx____
    {
      private string text;

      public LabelItem(_xxxx__x_xxxxx_xx_x_xx_ list, string text)
          : base(list, 20, 20)
      {
        this.text = text;
      }

      /// <summary>
      /// Measures the text, fixes the layout height to that measurement, and draws at the left
      /// edge, centred vertically. For a 20-high row and text 14 high, the text starts 3 units
      /// below bounds.Y.
      /// </summary>
      public override void _x__xx_x_x_____xx_xx__x(
          global::Xwt.Drawing.Context context, Rectangle bounds, bool selected)
      {
        using (global::Xwt.Drawing.TextLayout layout = new global::Xwt.Drawing.TextLayout())
        {
          layout.Text = text;
          context.SetColor(global::Xwt.Drawing.Colors.Black);
          double height = layout.GetSize().Height;
          layout.Height = height;
          context.DrawTextLayout(layout, bounds.X, bounds.Y + (bounds.Height - height) / 2);
        }
      }
    }
    private class RoundedBoxCanvas : Canvas
    {
      protected override void OnDraw(global::Xwt.Drawing.Context context,
          Rectangle dirtyRect)
      {
        // Insets the canvas bounds by 50 on the left and right and by 100 on the top and bottom.
        // With the 500×400 size requested above, this fills a 400×200 box at (50,100) with corner
        // radius 5.
        Rectangle box = Bounds;
        box.X += 50;
        box.Y += 100;
        box.Width -= 100;
        box.Height -= 200;
        context.RoundRectangle(box, 5);
        context.SetColor(_x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx);
        context.Fill();
      }
    }
  }
}
