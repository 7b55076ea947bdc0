/*
 * Stores three client settings on top of the base ClientSettings: a Guid id and two flags, each
 * read and written through a string key. The setters for the flags compare with the current value
 * and return early, so SetValue runs only on a real change. InitializeDefaults registers
 * Guid.Empty, true and false as the starting values.
 */
using System;
using WelreLio._x_x_x_xx___x_xxxx__x_x_x___x;
using WelreLio._x_x___x_xx_xx_xx______x._x___x_x___x_x__x_____xx;
using WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_;

namespace WelreLio._x_x___x_xx_xx_xx______x;

public class _xxxxxxx___xxxx_xx_x_xxx : WelreLio.Client.ClientSettings
{
    /// <summary>
    /// Keys are produced by the local Decode when the type is first used.
    /// </summary>
    private static readonly string SelectedIdKey = Decode("", "");
    private static readonly string OptionKey = Decode("P+);5\u0005I\u000F\u0005\u000CéÿâììÒÌÆÏ§\u00AD", "æNZ\u00ADÕU%;'cßòë");

    public _xxxxxxx___xxxx_xx_x_xxx(IClientDataConnectionManager connectionManager) : base(connectionManager)
    {
    }

    public Guid _x___x_x_xxxx_xx_x_x_xxx
    {
        get => this.GetValue<Guid>(SelectedIdKey);
        set => SetValue(SelectedIdKey, value);
    }

    public bool _xxx__x_xx__x_xxxx__xxx_
    {
        get => this.GetValue<bool>(CommonKey);
        set
        {
            // Skipping equal values avoids writing to the store when nothing changed.
            if (value == this._xxx__x_xx__x_xxxx__xxx_) return;
            SetValue(CommonKey, value);
        }
    }

    public bool _xxxx_xx__x__x_x___xxxxx
    {
        get => this.GetValue<bool>(OptionKey);
        set
        {
            if (value == this._xxxx_xx__x__x_x___xxxxx) return;
            SetValue(OptionKey, value);
        }
    }
    protected override void InitializeDefaults()
    {
        // The base defaults are applied first, so the three SetDefault calls are added on top of
        // them.
        base.InitializeDefaults();
        SetDefault(SelectedIdKey, Guid.Empty);
        SetDefault(CommonKey, true);
        SetDefault(OptionKey, false);
    }

    /// <summary>
    /// Same XOR scheme as the other class's Decode: the mask at position i is (seed + i * 7) % 255,
    /// and decoding twice returns the input.
    /// </summary>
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
