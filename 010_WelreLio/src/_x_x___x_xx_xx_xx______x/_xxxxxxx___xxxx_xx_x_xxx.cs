using System;
using WelreLio._x_x_x_xx___x_xxxx__x_x_x___x;
using WelreLio._x_x___x_xx_xx_xx______x._x___x_x___x_x__x_____xx;
using WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_;

namespace WelreLio._x_x___x_xx_xx_xx______x;

public class _xxxxxxx___xxxx_xx_x_xxx : ___x___x_x__xxxxx_xxxx
{
    private static readonly string SelectedIdKey = Decode("", "");
    private static readonly string OptionKey = Decode("P+);5\u0005I\u000F\u0005\u000CéÿâììÒÌÆÏ§\u00AD", "æNZ\u00ADÕU%;'cßòë");

    public _xxxxxxx___xxxx_xx_x_xxx(IClientDataConnectionManager connectionManager) : base(connectionManager)
    {
    }

    public Guid _x___x_x_xxxx_xx_x_x_xxx
    {
        get => this.__xx__x_x___xxx_____x_xx<Guid>(SelectedIdKey);
        set => ______xxxxxx_xx___xxx___(SelectedIdKey, value);
    }

    public bool _xxx__x_xx__x_xxxx__xxx_
    {
        get => this.__xx__x_x___xxx_____x_xx<bool>(____xx___xx__xxx____x_x_);
        set
        {
            if (value == this._xxx__x_xx__x_xxxx__xxx_) return;
            ______xxxxxx_xx___xxx___(____xx___xx__xxx____x_x_, value);
        }
    }

    public bool _xxxx_xx__x__x_x___xxxxx
    {
        get => this.__xx__x_x___xxx_____x_xx<bool>(OptionKey);
        set
        {
            if (value == this._xxxx_xx__x__x_x___xxxxx) return;
            ______xxxxxx_xx___xxx___(OptionKey, value);
        }
    }
    protected override void _____x_x__xxx____x_xxxxx()
    {
        base._____x_x__xxx____x_xxxxx();
        _xxxxx__x___x_xx_xxxx_x_(SelectedIdKey, Guid.Empty);
        _xxxxx__x___x_xx_xxxx_x_(____xx___xx__xxx____x_x_, true);
        _xxxxx__x___x_xx_xxxx_x_(OptionKey, false);
    }

    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var chars = text.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
