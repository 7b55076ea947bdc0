/*
 * Builds a fixed-size vertical panel with a centred, word-wrapped message and, below it, a link
 * that opens the settings dialog at its default section through the given controller. Both texts
 * come from a stored string passed through Decode and then the localizer.
 */
using Xwt;

#nullable enable
namespace WelreLio.Dialogs
{
  public class InfoLinkPanel : VBox
  {
    public InfoLinkPanel(MainWindowController controller)
    {
      HeightRequest = 170.0;
      WidthRequest = 400.0;
      Label label = new TextLabel(WelreLio.Localizations.Localizer.Translate(Decode("ØÊËÝ×Øè\u0081»¼\u008B\u0087Þ\u00A0\u009Foy}uEo_E{(-:6\"\u0007\u0001\u0010\u0014öæóíÉÈÀ", "beÉ\u000BV"), 0, false)){
        Wrap = WrapMode.Word,
        TextAlignment = Alignment.Center
      };
      LinkLabel linkLabel = new LinkLabel(WelreLio.Localizations.Localizer.Translate(Decode("", "\u0012>2Ò"), 0, false));
      linkLabel.HorizontalPlacement = WidgetPlacement.Center;
      linkLabel.MarginTop = 10.0;
      linkLabel.NavigateToUrl += (sender, args) => controller.ShowDialog<SettingsDialog>(SettingsSection.Default);
      PackStart(label, false);
      PackStart(linkLabel, true);
    }

    private static string Decode(
      string text,
      string key)
    {
      // The key needs at least four characters. Each character is XORed with (seed + 7 × index) %
      // 255. For example, seed 100 at index 2 gives mask 114, so decoding twice restores the
      // input.
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }
  }
}
