/*
 * Runs a step supplied by a subclass at most once per instance. The public method sets a flag and
 * then calls the abstract step. Any later call raises an alert through the notification manager
 * passed to the constructor, and returns. The alert's title and body are built at run time by a
 * private character transform. Subclasses also expose one abstract string property.
 */
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx;

public abstract class __xxxx_x__xx_xxx_xx_x___
{
    private readonly WelreLio.Client.NotificationManager _xx___xxxxxxx_xx_xxx____;
    private bool _xx______xx__x_x_x_;

    public __xxxx_x__xx_xxx_xx_x___(WelreLio.Client.NotificationManager _xxx_xxxxx__xxxx_xx__x__)
    {
        _xx___xxxxxxx_xx_xxx____ = _xxx_xxxxx__xxxx_xx__x__;
    }

    public void ___x_x_xxxxxxxxx__xx__()
    {
        if (_xx______xx__x_x_x_)
        {
            _xx___xxxxxxx_xx_xxx____.RaiseAlert(___x__xx__x___x__xx_x___("ôÖÊ¤\u0085½®\u0084\u008F\u009D\u009F\u0089|\"RyUA@X|(978\u0004\u001E>\u0010\u000EååãõúÂùÝÏ®¬", "¡º\u009F´\u0013¨]¦ë").GetText(), ___x__xx__x___x__xx_x___("Ë÷éÅâÜÍ¥\u00A0¼¼¨\u009AÄ°\u009Btna{]OXTY[?\u001D1)\u0004\u0006\u0002\u001A\u001BáÈöéÂÚÆÆÉ\u00AD¤¼", "¼5SJ\u009CÌO\u0003ç").GetText());
            return;
        }

        // The flag is set before the step runs, so a step that re-enters or throws still counts as
        // run, and later calls only raise the alert.
        _xx______xx__x_x_x_ = true;
        ________xx_x__xxxx____();
    }

    private static string ___x__xx__x___x__xx_x___(string text, string key)
    {
        // The seed is the sum of the first four key characters, cut to 16 bits by the char cast,
        // so the key needs at least four characters.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod 255; at
            // i = 2 the mask is (seed + 14) % 255, and running the transform twice gives back the
            // input.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    protected abstract void ________xx_x__xxxx____();
    public abstract string _x_xxxx_xx_xxx_x__xx_ { get; }
}
