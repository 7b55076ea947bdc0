/*
 * Command tagged "Options.CommandSearch" that moves input to the search box. On execution it calls
 * a method on a base-class static object with false, closes everything through CloseAll, focuses
 * SearchBox and fills its text from a Decode result. Whether it is available comes from a static
 * base-class flag.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("Options.CommandSearch")]
public class CommandSearchCommand : _x__xx__x__xx_x_x____x_
{
    /// <summary>
    /// Ignores context entirely and returns the base class's static flag, so every caller sees the
    /// same answer.
    /// </summary>
    public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
    {
        return _x__xx__x__xx_x_x____x_._x___x____x_xxx_x_xx__x;
    }

    protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
    {
        _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xxxx___xxx_xxxx_x_x___x.__x__x_____xx__xxxxx_xx(false);
        __x_x__xxxxx_x_xx_x__xxx.CloseAll();
        _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx.SearchBox.SetFocus();
        // The text is set after SetFocus.
        _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx.SearchBox.SearchText = Decode("ý", "nÒ[6h\r ");
    }

    /// <summary>
    /// This command reports false here, the same value both theme base classes return.
    /// </summary>
    public override bool __x__xxx_xx__xxx_x__x_x => false;

    /// <summary>
    /// XORs each character with (s + 7*i) % 255, where s is the sum of key's first four characters
    /// cast to char. For example, if they sum to 400, index 0 uses 145 and index 1 uses 152. XOR
    /// undoes itself, so a second pass with the same key gives back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (num + (i * 7)) % 255);
        return new string(array);
    }
}
