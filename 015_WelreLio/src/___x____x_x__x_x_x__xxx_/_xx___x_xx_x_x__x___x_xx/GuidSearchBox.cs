/*
 * Runs a search through the searcher given to the constructor and passes the resulting set of
 * Guids to the callback also given there. StartSearch overrides the base class, awaits the
 * searcher with a value taken from the base's argument object, then invokes the callback. The
 * constructor also sets two inherited members, one to text fetched with a decoded key.
 */
using Ixlerio;
using Ixlerio._x___x_x____x___x____x__;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using System;
using System.Collections.Generic;
using System.Resources;
using Xwt;
using System.Threading.Tasks;
using WelreLio._xx_xx_x__xx______x____x;

namespace WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx
{
    public class GuidSearchBox : __x_xx_xx__xxx______x_
    {
        private readonly ___xxx__xx_x___x__x_xxx_ _searcher;
        private readonly Action<HashSet<Guid>> _onResults;

        public GuidSearchBox(___xxx__xx_x___x__x_xxx_ searcher, Action<HashSet<Guid>> onResults)
        {
            _searcher = searcher;
            _onResults = onResults;
            ____x_xx_x_xx_xxx_x__x_ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("õ\u00AD¨¾\u00A0ñ¶\u0081\u0095\u0098fb~t{C_", "/z.äÓ"), 0, false);
            ___x___x_______x_xxx_x = true;
        }

        protected override async Task StartSearch(__x_xx_xx__xxx______x_._x_____xxxx__xx__xx__xx_ args)
        {
            var results = await _searcher.___x_xxx____xx____x_x(args.__xxx_x___x_x_x_xx_);
            _onResults(results);
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the first four key
        /// characters summed as a char, so key needs at least four characters. Because % binds
        /// tighter than ^, a seed of 400 gives masks 145, then 152.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
