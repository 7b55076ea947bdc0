/*
 * Dialog subclass that makes an inherited widget sensitive with zero left and right margins. It
 * overrides a string property whose value is built at runtime by DecodeString.
 */
using WelreLio._x_x_x_________xx_____x;
using Xwt;
using _xx___x_xxx_x_____x____x_xxx_x;
using _x_xx___xxx______x____x_xxx____x;
using __x__x_x______x___x_;
using WelreLio.Sys.x_x_x_x__xx___xx_;
using Ixlerio;

namespace WelreLio._x_x_x_________xx_____x;

public class GptDataDialog : _xxx_x_x_x_xxxx_x_x_x_x
{
    public GptDataDialog(__x_xxxx__xx________x__x owner) : base(owner)
    {
        __x_x_xx_x_xx__xx_xx_x__.Sensitive = true;
        __x_x_xx_x_xx__xx_xx_x__.MarginLeft = 0;
        __x_x_xx_x_xx__xx_xx_x__.MarginRight = 0;
    }

    protected override string _xxxxx_x___x_xx_xx_xx___ => DecodeString("vP2('", "");

    /// <summary>
    /// Sums the first four key characters into a seed c, then XORs each character i with (c + 7*i)
    /// % 255. For example, with c = 100 and i = 2, the mask is 114. Running it again with the same
    /// key restores the input.
    /// </summary>
    private static string DecodeString(string data, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] r = data.ToCharArray();
        for (int i = 0; i < r.Length; i++)
        {
            r[i] = (char)(r[i] ^ ((c + (i * 7)) % 255));
        }

        return new string(r);
    }
}
