using System;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x._x_xxx_x_xxx__xx__x____;

internal abstract class RefreshCacheAction<T> : CacheAction<T>
where T : WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx, new() {
    public override void Execute(_x_x____x_x____xxxx_x_xx context, T entity) {
        if (((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) entity).Id == Guid.Empty)
        {
            context.___x__xx_x__x_x______xx.__xx__x_xxx_x_xxxxxx___<T>(entity);
            context._x_x_x___xxx___xx__xxx_x.Add(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__._x_x_xxx_xx_x_x_x_x_x_x(Decode("", "O\u009E`Ú\u0089%"), 0, false));
        }
    }

    private static string Decode(string text, string key) {
        char seed = (char) (key [0] + key [1] + key [2] + key [3]);
        char [] chars = text.ToCharArray ();
        for (int i = 0; i < chars.Length; i++) {
            chars [i] = (char) (chars [i] ^ ((seed + i * 7) % 255));
        }
        return new string (chars);
    }
}
