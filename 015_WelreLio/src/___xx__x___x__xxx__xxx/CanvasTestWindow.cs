namespace WelreLio.___xx__x___x__xxx__xxx
{
  using Xwt.Drawing;
  using Xwt;

  public class CanvasTestWindow : Window
  {
    public CanvasTestWindow()
    {
      Width = 200;
      Height = 100;
      Xwt.Button button = new _xxx__xxxx__xxxx_xx_xx__(Unscramble("?ëä³", "äEQ\u0002\u009CµÑö"));
      Xwt.Label label = new ___xx_____x_x_x__xx_x_(Unscramble("/\0\u0018ç§ãð²", "n}.\u0002~vc}<"));
      Canvas canvas = new Canvas();
      canvas.BackgroundColor = new Color(1, 0, 0);
      _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._xx_x___xxx_x_x_____x___(this, canvas, 42, 10,
          (widget, x, y, pointerButton) => { return false; },
          () => Rectangle.Zero);
      canvas.AddChild(button, 10, 40);
      canvas.AddChild(label, 10, 20);
      label.BackgroundColor = new Color(0, 1, 0);
      _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._xxx___x__xxxx__xx____xx(label, true);
      Show();
    }
    private static string Unscramble(string text, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++)
        chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
      return new string(chars);
    }
  }
}
