/*
 * Builds a 400 by 170 panel that stacks a centred, word-wrapped message above a centred link
 * label. Clicking the link calls the navigator's generic method with a type argument and a static
 * value. Every string literal passes through DecodeText and then serves as a GetText key.
 */
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.__x_____x_xxxxx____x_;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.Cli_auth;
using WelreLio.Tools;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx;

public class StoryboardsInfoPanel : VBox
{
    public StoryboardsInfoPanel(_xx_xxx__x_xxx_x_x_xxx navigator)
    {
        // These are requested sizes that the layout uses as hints.
        HeightRequest = 170;
        WidthRequest = 400;

        Label txt1 = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeText("åÁÎÚÒ£å\u009E¶\u0087\u008E\u0080Û«ebfpN@hZN\u0006'013%\u0002\u001A\u001DëûýöêÌÃÝ", "aè\u0018?"), 0, false))
        {
            Wrap = WrapMode.Word,
            TextAlignment = Alignment.Center,
        };

        var linkLabel = new LinkLabel(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeText("®\u0098\u0099lhi;PLMXV\u0011\n\"32\u000C", "+ãðê\u000C"), 0, false));
        linkLabel.HorizontalPlacement = WidgetPlacement.Center;
        linkLabel.MarginTop = 10;

        // The handler ignores the sender and event arguments and always makes the same navigator
        // call.
        linkLabel.NavigateToUrl += (sender, e) =>
        {
            navigator.__xxxxxx_x_x__x____x__x<___xxx__x____xx_xx_xxx__>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx);
        };

        // The message keeps its natural height, and the link is packed with expand set, so it
        // takes any spare vertical space.
        PackStart(txt1, false);
        PackStart(linkLabel, true);
    }

    /// <summary>
    /// Uses the same transform as in RelaunchDialog: each char is XORed with (seed + 7i) % 255, so
    /// the first char's mask is seed % 255.
    /// </summary>
    private static string DecodeText(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
