using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio.__x__x_xx____x______x_x_.IntegrityChecks
{
    public abstract class IssueFix
    {
        private readonly ___xxxx_x__x___xx__x__x notifier;
        private bool applied = false;
        public IssueFix(___xxxx_x__x___xx__x__x notifier)
        {
            this.notifier = notifier;
        }
        public void Apply()
        {
            if (applied)
            {
                notifier._x__x_xxx__xx_x_x__xx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("öØ´¦\u0087»¨\u0086\u008D\u0083\u0091t~ T\u007FWC^V~*?1:\u0006\u0010 \u0012\u000Cããá÷ÄÌûßÉ¨®", ""), 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("KwiEb\\M% <<(\u001AD0\u001B\u000BïâúÚÎÛÕÖÚ¼\u009C¶¨\u0087\u0087\u009D\u009B\u0098aHviBZFFI-$<", ""), 0, false));
            }
            else
            {
                applied = true;
                ApplyCore();
            }
        }
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        public abstract string Description { get; }
        protected abstract void ApplyCore();
    }
}
