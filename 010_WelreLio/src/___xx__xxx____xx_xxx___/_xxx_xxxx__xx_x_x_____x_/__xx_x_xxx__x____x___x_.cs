/*
 * Lets a subclass step run at most once per instance. The first call to _x_x_xxxx_x___xx_xxx_xx_
 * marks the instance and runs the abstract hook. Any later call only raises an alert through the
 * NotificationManager passed to the constructor, using two localized texts.
 */
using WelreLio.garvabex;


namespace WelreLio.___xx__xxx____xx_xxx___._xxx_xxxx__xx_x_x_____x_
{
    public abstract class __xx_x_xxx__x____x___x_
    {
        private bool _hasRun;

        private readonly WelreLio.Client.NotificationManager _auditWriter;

        public __xx_x_xxx__x____x___x_(WelreLio.Client.NotificationManager auditWriter)
        {
            _auditWriter = auditWriter;
        }

        public void _x_x_xxxx_x___xx_xxx_xx_()
        {
            if (_hasRun)
            {
                _auditWriter.RaiseAlert(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("©\u0095\u008FbC\u007FlzA_]O;g\u00114*\u000C\u0003\u001D;íúê÷ùÝû×Ë¦¨¼¸¹\u0087¾\u0098\u008Clb", "1÷»\tV\u0016\u001B2*"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("èÒÎ\u00A0\u0081¡¢¸\u0083\u0099\u009B\u008Dx&NuiMD\\x,5+48\u001A:\u0014\n\u0019éÿùþÆíÕÄÝ·¥£®\u0088\u0087\u0081", "¿Ä\u001D\u000B ~4ïUÅ"), 0, false));
                return;
            }

            // The flag is set before the hook runs, so a hook that throws, or that calls back in,
            // still counts as run.
            _hasRun = true;

            __x_xxxx_xx_x___x_xx___x();
        }

        /// <summary>
        /// Uses the same scheme as the other decoders: each character is XORed with (sum of four
        /// key characters + 7i) mod 255.
        /// </summary>
        private static string Decode(string text, string key) { char c = (char)(key[0] + key[1] + key[2] + key[3]); char[] arr = text.ToCharArray(); for (int i = 0; i < arr.Length; ++i) arr[i] = (char)(arr[i] ^ (char)((c + i * 7) % 255)); return new string(arr); }

        public abstract string _x_xxx____xx____x_xxx__x { get; }

        protected abstract void __x_xxxx_xx_x___x_xx___x();

    }
}
