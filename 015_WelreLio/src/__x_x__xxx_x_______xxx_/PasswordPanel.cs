/*
 * A canvas that asks for a password to decrypt one file. It shows the file's name in a framed
 * view, with a password entry, an open button and a hint label stacked around the vertical centre.
 * SetFile supplies the path and name. Decrypt writes the output to a path derived from that file,
 * clears the entry, and either raises Decrypted on success or puts a message in the entry's
 * placeholder. UpdateLayout places the four children and reruns whenever the bounds or the
 * file-name view's height change.
 */
using System;
using System.IO;
using Xwt;
using AttachmentCrypto = WelreLio._x__x__xx_______xxxxx__x.__xx__xxxxxxxxxx________;
using EntryKind = Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x;
// using Localization = WelreLio._x__x__xx_______xxxxx__x.Translator; (joined: the global alias Localization names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using SizeChangedArgs = Ixlerio._x_xx_x____x_x_x_xx__xx._x__xxxxxxx_xxxx_x_xx_x_;

namespace WelreLio.__x_x__xxx_x_______xxx_ {
  public class PasswordPanel : Canvas {
    private __x__x_x_xxx__x__xx_xx__.__xxxxxxxx_xxxx____xxxx fileNameView;
    private ___x_xx________x_x_x__x_ passwordEntry;
    private Button openButton;
    private Label hintLabel;
    private FrameBox fileNameFrame;
    private string filePath;
    private double contentWidth;
    /// <summary>
    /// Starts at 100 and is overwritten by the view's height in the constructor, then by
    /// OnFileNameSizeChanged.
    /// </summary>
    private double fileNameHeight = 100;
    private double maxContentWidth = 600;
    private double buttonWidth = 100;
    /// <summary>
    /// Raised only after a decryption returns Ok.
    /// </summary>
    public EventHandler Decrypted;

    public PasswordPanel()
    {
      fileNameView = new __x__x_x_xxx__x__xx_xx__.__xxxxxxxx_xxxx____xxxx(EntryKind.Password, false, true, false);
      fileNameView._x__x____x_x__xx__xx__x_.____x_xx___xxx_x___x_x__(20, 20, 20, 20);
      fileNameView.__x__x____x___xxx_x_xx_x.EditorResized += OnFileNameSizeChanged;
      fileNameHeight = fileNameView.__x__x____x___xxx_x_xx_x.Height;

      fileNameFrame = new FrameBox(fileNameView)
      {
        BorderWidth = 1,
        BorderColor = __xxxxxxxxxxx_x___xx._______x_x__x_xxxxxxx___
      };
      AddChild(fileNameFrame);

      passwordEntry = new ___x_xx________x_x_x__x_
      {
        PlaceholderText = Localization.GetText(Decode("\"", ""), 0, false)
      };
      passwordEntry.KeyReleased += OnPasswordKeyReleased;
      AddChild(passwordEntry);

      openButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(Decode("\u0087£°´°\u0081Ã±\u0095`xhhk\u0008iQX00 #", "\u0083/ÆJê01\u0095)à"), 0, false));
      openButton.Clicked += OnOpenClicked;
      AddChild(openButton);

      hintLabel = new _x_xx___xxx___xx__xx_x(Localization.GetText(Decode("dNOYS$d\u00146<\u0014\u0014\u0004\u000F¬ÍõôìÜÜÇí\u00A0º¡¿³\u0083", "0`ü\u0092¾"), 0, false));
      hintLabel.TextAlignment = Alignment.Center;
      hintLabel.TextColor = __xxxxxxxxxxx_x___xx.__xx_xxx___x____xx__x_x;
      AddChild(hintLabel);

      // contentWidth is still 0 here, so the real widths are set on the first OnBoundsChanged.
      UpdateLayout();
    }

    private void OnOpenClicked(object sender, EventArgs e)
    {
      Decrypt();
    }

    private void OnPasswordKeyReleased(object sender, KeyEventArgs e)
    {
      // Return and keypad Enter submit; Escape clears the typed password; other keys do nothing.
      if ((e.Key == Key.Return) || (e.Key == Key.NumPadEnter))
      {
        Decrypt();
        return;
      }
      if (e.Key == Key.Escape)
      {
        passwordEntry.Password = "";
      }
    }

    private void Decrypt()
    {
      var arr = _x_xx__x_______x_xxx._xx_x_xxx__x__xx__xx___(filePath);
      // The output path's parent folder is created before the crypto call receives that path.
      Directory.CreateDirectory(Directory.GetParent(arr).FullName);
      var result = AttachmentCrypto._____xxx__xx_____xxxxxx_(
        filePath,
        arr,
        passwordEntry.Password);

      // The password is cleared whatever the result, so a retry needs it typed again.
      passwordEntry.Password = "";

      if (result == AttachmentCrypto.__x___x_x_xx__x_____x__.Ok)
      {
        passwordEntry.PlaceholderText = Localization.GetText(Decode("", ""), 0, false);
        Decrypted?.Invoke(this, EventArgs.Empty);
      }
      else if (result == AttachmentCrypto.__x___x_x_xx__x_____x__.ErrorInternal)
      {
        passwordEntry.PlaceholderText = Localization.GetText(Decode("QuBF^_\u0011\u0003#7)\u001B\u0019\u0004Y+ëÿæêÑÇÝÂØ\u00A0\u008E¼º\u0092\u009E\u009E\u0081\u0095keD|RTGZR", "\u009FÛ\u008F\nr"), 0, false);
      }
      else if (result == AttachmentCrypto.__x___x_x_xx__x_____x__.ErrorWrongPassword)
      {
        passwordEntry.PlaceholderText = Localization.GetText(Decode("ÁåòöÎÏ\u0081óÓ§¹«©\u0094É§\u009B\u009Fky`|CS~TO0=>*;", "ORï°\u0098Þ1"), 0, false);
      }
      else
      {
        passwordEntry.PlaceholderText = Localization.GetText(Decode("aERV./a\u00133\u0007\u0019\u000B\tô©Ûû÷ÍÅÆÖú´¿»©", "¡Uí@Îì"), 0, false);
      }
    }

    public void FocusPassword()
    {
      passwordEntry.SetFocus();
    }

    /// <summary>
    /// Same routine as in WebImageView: the seed comes from the first four key characters, and
    /// character i is XORed with (seed + 7i) mod 255.
    /// </summary>
    private static string Decode(string text, string key)
    {
      var seed = (char) (
        key[0] +
        key[1] +
        key[2] +
        key[3]
      );
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
        chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }

    private void OnFileNameSizeChanged(object sender, SizeChangedArgs e) {
      // The extra 2 leaves room for the frame's 1-unit border above and below.
      fileNameHeight = e.________xx_xxxxx_xx____x + 2;
      UpdateLayout();
    }

    protected override void OnBoundsChanged()
    {
      base.OnBoundsChanged();

      // Leaves 20 on each side and caps at 600: a width of 500 gives 460, and a width of 1000
      // gives 600.
      contentWidth = Math.Min(Bounds.Width - 40, maxContentWidth);
      UpdateLayout();
    }

    private void UpdateLayout() {
      var centerY = Bounds.Height / 2;
      var centerX = Bounds.Width / 2;
      double spacing = 40;

      double height = fileNameHeight;

      // Example: 500x400 bounds, height 100 and contentWidth 460 put the frame at (20, 110, 460,
      // 100). Each later child starts 20 below the previous one, so the entry is at y 230, the
      // 100-wide button at (200, 270) and the hint at y 310.
      var bounds = new Rectangle(
        centerX - contentWidth / 2,
        centerY - height / 2 - spacing,
        contentWidth,
        height);

      SetChildBounds(fileNameFrame, bounds);

      bounds.Top = bounds.Bottom + spacing - 20;
      bounds.Height = 20;

      SetChildBounds(passwordEntry, bounds);

      bounds.Top = bounds.Bottom + spacing - 20;
      bounds.Left = bounds.Left + bounds.Width / 2 - buttonWidth / 2;
      bounds.Width = buttonWidth;

      SetChildBounds(openButton, bounds);

      bounds.Top = bounds.Bottom + spacing - 20;
      bounds.Left = centerX - contentWidth / 2;
      bounds.Width = contentWidth;
      // The hint keeps the height it currently has in the window rather than a fixed value.
      bounds.Height = hintLabel.WindowBounds.Height;
      SetChildBounds(hintLabel, bounds);
    }

    public void SetFile(string path)
    {
      filePath = path;
      var fileName = AttachmentCrypto.__x_xxx_x__x__x_xx_xxxxx(path);
      fileNameView.___x__xxxx_x_x__x___ = fileName;

      if (string.IsNullOrWhiteSpace(fileName))
      {
        // A blank name hides the frame.
        fileNameFrame.Visible = false;
      }

      passwordEntry.PlaceholderText = Localization.GetText(Decode("\"", "A\"\u0094kX\u0097*¬¢õ"), 0, false);
    }

    public void Release()
    {
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      // Release runs after the base disposal.
      Release();
    }
  }
}
