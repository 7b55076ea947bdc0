/*
 * Shows a fixed 400×170 panel with a centered, word-wrapped message and a link beneath it;
 * clicking the link has the supplied command host run ReconnectCommand, marked as triggered by a
 * link.
 */
namespace WelreLio.PackageStore
{
  using WelreLio.Localizations;
  using Xwt;

  public class PackageStoreMarketOfflinePanel : VBox
  {
    public PackageStoreMarketOfflinePanel(ICommandHost commandHost)
    {
      HeightRequest = 170;
      WidthRequest = 400;

      Label infoLabel = new WrappedLabel(
        Strings.Translate(
          DecodeString("Hz{MGH\u0018q+,;7N0\u000F\u001C\u0008êäöÞðÔèÙÚ«¥\u0093¸°\u0083\u0085\u0081\u0097c}yxp", "\u001C\u0089jû¾º"),
          0,
          false
        )
      )
      {
        Wrap = WrapMode.Word,
        TextAlignment = Alignment.Center,
      };

      var actionLink = new LinkLabel(Strings.Translate(string.Empty, 0, false));
      actionLink.HorizontalPlacement = WidgetPlacement.Center;
      actionLink.MarginTop = 10;
      actionLink.NavigateToUrl += (sender, e) =>
      {
        commandHost.Execute<ReconnectCommand>(CommandTrigger.Link);
      };

      // The label is packed without expanding and the link with expand set, so the link takes the
      // remaining height.
      PackStart(infoLabel, false);
      PackStart(actionLink, true);
    }

    private static string DecodeString(string data, string key)
    {
      // Only the first four key characters feed the seed, so shorter keys throw; each char is
      // XORed with (seed + 7i) % 255, e.g. seed 300 gives masks 45, 52, 59.
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }
  }
}
