/*
 * Shows a 600-wide dialog with a word-wrapped message and hands Relaunch to a base-class member as
 * a callback. When Relaunch runs, it reads an x/y pair from the injected position source, closes
 * the dialog, and passes two looked-up texts to a static call. The second text is filled with the
 * two coordinates. Every string literal goes through DecodeText before it is used, and most are
 * then passed to GetText as lookup keys.
 */
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.Tools;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx;

public class RelaunchDialog : ____x_______xxx_________
{
    private static readonly _x_xx_x_xx__x_x_xx_x_x_.ILogger Log = _x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(DecodeText("0\u0003\u0017;òæçû²çÏÂÓË©½ú\u009A\u0086\u008D¾\u0098\u008Ac~VTomYVR*+", "ni\u0082\nÉ\u0086"));

    /// <summary>
    /// Set once in the constructor and queried only inside Relaunch.
    /// </summary>
    private readonly __x_xx_xx_x_xx_x_x_x_x_ _positionSource;

    public RelaunchDialog(__x_xx_xx_x_xx_x_x_x_x_ positionSource)
    {
        _positionSource = positionSource;

        // Runs after the field is assigned, so the callback registered here can read the position
        // source.
        BuildContent();
    }

    private void BuildContent()
    {
        Title = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeText("&\n\u00112ìþôëÝéàðÒ£¥¿°ð±\u0085\u0087\u0096g", "ïà9]ÆþÈ\u0001"), 0, false);
        Width = 600;

        var label = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeText("¯\u0091\u0098Jdf|Seaxx*+=78H)\u0011\u0008áûùçêÌÃÝ", "#IÞ£,\u0008"), 0, false))
        {
            Wrap = WrapMode.Word
        };

        var vbox = new VBox();
        Content = vbox;
        vbox.PackStart(label);

        // Relaunch is passed in as a callback rather than called during construction.
        __xx_x_x_xxxx____xx_x_(() =>
        {
            Relaunch();
        });

        ___x_x___xx___x_xxxx_();
    }

    private void Relaunch()
    {
        // The coordinates are taken before Close, while the dialog is still open.
        _positionSource.____x__________x_xx_x__x(out int x, out int y);

        Close();

        __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(
            WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeText("miand", "D1E\u000F0"), 0, false),
            WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeText("'\t\u00105íýõäÜêá÷Ó\u00A0¤\u00A0±ó«\u009B\u0097\u008B`|fysgD_I,\":0", "5ÉùmF"), new[] { x.ToString(DecodeText("V/", "")), y.ToString(DecodeText("G ", "")) }));
    }

    /// <summary>
    /// XORs each char with (seed + 7i) % 255, where seed is the sum of the first four key chars
    /// truncated to a char. For example, the char at i = 2 uses mask (seed + 14) % 255. Running the
    /// result through again with the same key restores the input.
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
