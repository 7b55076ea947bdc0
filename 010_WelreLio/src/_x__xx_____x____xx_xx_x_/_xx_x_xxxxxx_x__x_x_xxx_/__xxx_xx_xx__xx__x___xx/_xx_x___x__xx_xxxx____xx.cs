namespace WelreLio._x__xx_____x____xx_xx_x_._xx_x_xxxxxx_x__x_x_xxx_.__xxx_xx_xx__xx__x___xx;
using System;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
internal abstract class _xx_x___x__xx_xxxx____xx<T> : __xxx_xxxx__xxxxxx___xxx<T>
    where T : _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____
{
    private static readonly ILogger Logger = _xxxx__x____x____xxx_x_.____xxxxx_x__x_x_xx__xx(Unscramble("¦\u0091dJ}wtJ\u0005qV2\"`\u0011=\u0017\u000B8\u0016\u000BãêæòÖÐ\u009Eãß¶§\u00A0ô¨\u0086\u0099\u0097\u0091lhGuLJ\\BR*.\u00168\u0014\u0006'\u001B\u0008æíãñëßùÕÈ©", ""));
    protected abstract string GetDisplayName(_x_xx__xx_xxxx__x__xx context, T item);
    public override void __xxxx__x_xx_x_xx__xxx_(_x_xx__xx_xxxx__x__xx context, T item)
    {
        if (context._x_x__xx_________xxxxx.___x_xx_xx_x_x_x_x<T>(((_x___xx___x___x_x_x___x_)(object)item).Id))
        {
            return;
        }
        _____x____xx__xxxxxx_ deletion = context._x_x__xx_________xxxxx._x__x___xxxxx__x_x__xx__<_____x____xx__xxxxxx_>(((_x___xx___x___x_x_x___x_)(object)item).Id);
        if (deletion == null)
        {
            return;
        }
        Logger.___x__xx___xxxxxxx_x____(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(typeof(T).Name + Unscramble("±", "ÕØvl\tÙè±½!;¨") + $"{((_x___xx___x___x_x_x___x_)(object)item).Id}" + Unscramble("É\u0098\u0096\u008D&l4OMDRDJ*\"6", "")), 31);
        ((_xx___x_x_x_x__xx_xx____)item).SyncUpdateDateTime = new DateTime?(DateTime.UtcNow);
        context._x_x__xx_________xxxxx.__x____x__xxxxx_x______<T>(item, false, false);
        context._x_x__xx_________xxxxx.____xxxx_x____x____xx<_____x____xx__xxxxxx_>(deletion);
        context.___xx_x___x__________.Add(new _xx_x__xxxxxxx_x_x__x_x
        {
            _xx__x_xxx___xxxxx___x__ = _xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(Unscramble("", "åÁ1ÖG"), new string[]{
        typeof(T).Name,
        GetDisplayName(context, item)
    }),
            _x_xxxx_x_x_xx_x_x_xxx = _xxx_xx_x_x__xx__x_____x.__x_xxx___x_x_x_x____(Unscramble("ÏóíÁîÀÁÙ¤¸¸¬¦È¤\u009A\u008Dbfx|KI@VH6&>2\u0012\n\u0002\u0014>äûìäôÔßÛÖ®", "\u001B}ú÷\tKàÊ]ø\u0093"), new string[]{
        typeof(T).Name
    }),
            _x__xxx_x____xxx_x__x__x = (_xx___x_x_x_x__xx_xx____)item
        });
    }
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
