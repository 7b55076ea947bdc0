namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.___x__xx____xx__x_x__x__
{
    internal abstract class MissingEntityRestoreHandler<T> : ___xx___x_x_x_x__x_xx__<T> where T : WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_
    {
        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Logger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx._x_xx_x__x_x_xxx___xxxxx(MissingEntityRestoreHandler<T>.Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕ@ec}1bL@Z\u000B'$29\u0017\u0005\u0007\u0003¯Üîåö×\u0085û×¶¦¢¼¸·\u0085\u009C\u009Assa{ygKEYv(91<\u0010\0\u0004\u000E*äÿø", "È'H\u008B*íêX7áy%\u008C"));

        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        protected abstract string GetDisplayName(___x___x_x__xxxx__xx__x_ context, T entity);

        public override void _____xxxx_xxx_x__xx_xxxx(___x___x_x__xxxx__xx__x_ context, T entity)
        {
            if (context._x__xx_xx_xxx_xx_x___x_._x_x__x_xx_x____xxx_xx_x<T>(entity.Id))
            {
                return;
            }
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___ deletion = context._x__xx_xx_xxx_xx_x___x_.___x_x_x_xx___xxx_x___xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___>(entity.Id);
            if ((object)deletion == null)
            {
                return;
            }
            MissingEntityRestoreHandler<T>.Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(typeof(T).Name + MissingEntityRestoreHandler<T>.Decode("\"", "¢ã%Vã.Ò.\u0003Z") + string.Format("{0}", entity.Id) + MissingEntityRestoreHandler<T>.Decode("", "\\Ãú\u0014hññ'câ-Ó")));
            entity.SyncUpdateDateTime = global::System.DateTime.UtcNow;
            context._x__xx_xx_xxx_xx_x___x_.___xxx_x_xx_xxxxxxxxxxx(entity);
            context._x__xx_xx_xxx_xx_x___x_._x_x__x_x_x___x_xx(deletion);
            global::System.Collections.Generic.List<__xx__x__xxxx_x_xx___xx> issues = context._xxxxxxx__xx__x___xxx_;
            __xx__x__xxxx_x_xx___xx issue = new __xx__x__xxxx_x_xx___xx();
            issue._x__xxxx_x__x_xxx_xxxx_ = WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(MissingEntityRestoreHandler<T>.Decode("", "\u0098\u000B:ùíB\u0005çâ2¬³<"), new string[]
            {
                typeof(T).Name,
                GetDisplayName(context, entity)
            });
            issue._x___xx__xxxxx_x____x_ = WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(MissingEntityRestoreHandler<T>.Decode("KwiEb\\M% <<(\u001AD8\u0016\tçáýÿöÆÝÕÍ±£½¿\u00AD\u0087\u0081\u0091¹`\u007FphHX[_R*", "o³Ö\u0015X&4z\u008FÚ"), new string[]
            {
                typeof(T).Name
            });
            issue._x__x_x_xxx_xxxxxxx__x__ = entity;
            issues.Add(issue);
        }

        protected MissingEntityRestoreHandler()
        {
        }
    }
}
