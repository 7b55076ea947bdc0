/*
 * Registered as Thought.OpenThoughtInWebClient, this command opens the active brain in a web
 * client. It is available only when three conditions all hold: a base-class flag is set, a login
 * state equals LoggedIn, and a brain record exists for a shared Guid value. Running it looks up
 * that record again and then finds the single server it names. If the server matches one
 * particular type, a link is built and opened from a base value, a stored id and the active
 * brain's id; otherwise a message is logged.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    using System;
    using System.Linq;
    using WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x;
    using WelreLio.__xxxx_x__xx_x_xx_x_x___;

    [_xx_xxxx_x__x_x______xx_("Thought.OpenThoughtInWebClient")]
    public class _x__x__xxx____x_xx_xxx_x : _x_x___x__xx____xxxxx__x
    {
        /// <summary>
        /// The &amp;&amp; operators short-circuit, so the brain lookup runs only after the flag and
        /// login checks have both passed.
        /// </summary>
        public override bool CanExecute(CommandContext context) =>
             ________x__x_x_x_xx__x_.__xxx__xxxxx__x__xx___ && _xxx__xx__x___xx_xx_x_xx.____xx_____xx______x_ == WelreLio.__xx__x___x_xxxx____x_x.___x_x___xx___x_xxx_x___.LoggedIn && FindBrainInfo(________x__x_x_x_xx__x_.__xxx___xx__x__x_xx_____._x_x___x_xx_xx_x_x_xxxxx.Value) != null;

        /// <summary>
        /// XORs each char with a mask taken from the sum of the key's first four chars, so the key
        /// needs at least four chars or indexing throws. Because % binds tighter than ^, the mask
        /// is (chKey + i*7) % 255, which is always 0 to 254. For example, if the key sum is 400,
        /// the mask at i = 2 is 414 % 255 = 159. Applying the routine twice with the same key gives
        /// back the input.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            char chKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chArray = encoded.ToCharArray();
            for (int i = 0; i < chArray.Length; i++) chArray[i] = (char)(chArray[i] ^ (chKey + i * 7) % 255);
            return new string(chArray);
        }

        static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("", "\u0084ß\u007F(hëÕÃ¯þV"));

        protected override void OnExecute(CommandContext context)
        {
            // This repeats the CanExecute lookup, so it is non-null when execution follows a
            // passed availability check.
            var brainInfo = FindBrainInfo(________x__x_x_x_xx__x_.__xxx___xx__x__x_xx_____._x_x___x_xx_xx_x_x_xxxxx.Value);
            // Single throws if no server, or more than one server, matches the record's server
            // value.
            var server = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x_xxxxxxxx_x__x_xx___x().Single(candidate => candidate._____xx_______xx___xxx == brainInfo._x__xxx_xxx_xx_x_x____x);
            if (server._____xx_______xx___xxx == _x_x__x_xxx_x_x____xx_.___x_x__x_xx______)
                _x_x_x___x__x_xx__xx__x.__xxx__xxxx_xx_x______x(_x_x__x_xxx_x_x____xx_.__xxx_xx____xxxxxxx__x_x + DecodeString("ÏÆÚ«§£ø", "÷\u0091\u0083\u00A0+|U")
                    + _xxx__xx__x___xx_xx_x_xx.___xxxxxxx_xx_x__x__x_xx.ToString() + DecodeString("øÒŽ¥\u00132øÙ\u0081§¨ÜÚö\u00A2Ä«Î½l", "H\u00A7æÆp½¨\u0094")
                    + ________x__x_x_x_xx__x_.ActiveBrain._____x_x__x__x_x_xx___x_.Id.ToString(), true);
            else
                Logger.____x____x__xx___xx_x_x_(
                    WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                        DecodeString("0\u001Bïæàâ½ÒÂ×Îà®\u00A0õ¾\u0091\u0085\u0086\u008Beu.wy@KDKZf9<2\u0011I\u0019\u0004^ëãçºÕÀÊ\u0096Í¶¤¶¬\u0083\u0093\u0087\u009A\u0092$n|}PHG[Hyj", "ê3çm\u001C`\u0092rNà")
                        + server.__x____x_xxx_xx_xx___x__, Array.Empty<object>()), 37);
        }

        /// <summary>
        /// The sentinel Guid returns null without searching. Otherwise SingleOrDefault returns null
        /// when no record matches and throws when several do.
        /// </summary>
        WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x FindBrainInfo(Guid brainId)
            => brainId == WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x ? null
            : __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._______x__x_xx__x_.SingleOrDefault(brainInfo => brainInfo._xx__x_x_x___x_xx_x___x_ == brainId);
    }
}
