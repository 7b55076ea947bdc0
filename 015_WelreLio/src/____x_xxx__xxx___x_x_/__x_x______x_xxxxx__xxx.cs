/*
 * Wraps an existing _xx_xx____xx_x_xx__x____ by copying seven of its members and turning each item
 * of its _xxx_x_xx_x__xxx_x__ list into a SearchTabState kept in _xx____x_____x__x_x_x_xx. The
 * overridden _xxx_x_xx_x__xxx_x__ getter throws and its setter discards the value, so tab data is
 * read from the SearchTabState list.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.____x_xxx__xxx___x_x_;

public class __x_x______x_xxxxx__xxx : _xx_xx____xx_x_xx__x____
{
    public override List<_x_x___x_xxxx___xxx> _xxx_x_xx_x__xxx_x__
    {
        get { throw new InvalidOperationException(Decode("Dv|vXRN$;o7/\u0001K\u001C\u0016ô§ïåìÏÃÒÙÝª¨ô¯\u008DÉ¦\u0096\u0092oiCrLM_@m1-'?O", "ó\u008B+e_i\u008B")); }
        set {  }
    }

    public List<SearchTabState> _xx____x_____x__x_x_x_xx
    {
        get;
        set;
    }

    /// <summary>
    /// Seeds a mask with the sum of the first four key characters, then XORs character i with (seed
    /// + 7i) % 255; % binds before ^, so index 3 uses (seed + 21) % 255.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
        }
        return new string(chars);
    }

    public __x_x______x_xxxxx__xxx(_xx_xx____xx_x_xx__x____ source)
    {
        ____x_xxx_x_xxx__xx__ = source.____x_xxx_x_xxx__xx__;
        __x_xxxx_xxx_xxx_xx_xxx_ = source.__x_xxxx_xxx_xxx_xx_xxx_;
        _x_xxxx___x__x_xx_x_xx__ = source._x_xxxx___x__x_xx_x_xx__;
        ____x_xxx_____xx_xxx_xx_ = source.____x_xxx_____xx_xxx_xx_;
        // Goes through the empty setter, so it has no effect.
        _xxx_x_xx_x__xxx_x__ = null;
        _xx__xxx__x_xx_x_xxxx = source._xx__xxx__x_xx_x_xxxx;
        _xxx__xx_xx__x___xx__x_ = source._xxx__xx_xx__x___xx__x_;
        _x__xx_xxx_xx__x_xxx_xxx = source._x__xx_xxx_xx__x_xxx_xxx;

        _xx____x_____x__x_x_x_xx = new List<SearchTabState>();
        foreach (var tab in source._xxx_x_xx_x__xxx_x__)
            _xx____x_____x__x_x_x_xx.Add(new SearchTabState(tab));
    }
}
