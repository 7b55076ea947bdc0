/*
 * Copies a _x_x_xxxx____xx__xxx_x_ into a subclass that keeps its tabs as a list of SearchTabState
 * instead of in the inherited _xxxxx_____xx_x___xx___ list. Here that inherited list's getter
 * always throws and its setter discards any value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class __xx_x_xx___xx_xxx__x_x_ : _x_x_xxxx____xx__xxx_x_
    {
        public override List<_x_xx_x_xxxx_x____> _xxxxx_____xx_x___xx___
        {
            // Reading throws InvalidOperationException, and writes, including the null set in the
            // constructor, are ignored, so tab data lives only in _xxx__xxxx______x_xx.
            get => throw new InvalidOperationException(DecodeText("", "\u0004P(3`\u0094ÎáUJ"));
            set
            {
            }
        }

        public List<SearchTabState> _xxx__xxxx______x_xx { get; set; }

        /// <summary>
        /// Copies seven members from source one by one, then wraps each of source's tabs in a new
        /// SearchTabState in the same order. Because source's tab list is enumerated, it must not
        /// be null.
        /// </summary>
        public __xx_x_xx___xx_xxx__x_x_(_x_x_xxxx____xx__xxx_x_ source)
        {
            this.__xx_xx_x_xx___xx___xx_ = source.__xx_xx_x_xx___xx___xx_;
            this._x__x_xx____xx___xxx_x = source._x__x_xx____xx___xxx_x;
            this.__xxx__x_x_xxxxx_x_x = source.__xxx__x_x_xxxxx_x_x;
            this.___x_x__xx__xx_x____xxx = source.___x_x__xx__xx_x____xxx;
            this._xxxxx_____xx_x___xx___ = null;
            this.____xx_x_x_xx___x_x___xx = source.____xx_x_x_xx___x_x___xx;
            this._xxx_x__xx_xxx__xxx_xx_x = source._xxx_x__xx_xxx__xxx_xx_x;
            this._xx_xx__xxxxxxxx_x__x_ = source._xx_xx__xxxxxxxx_x__x_;
            this._xxx__xxxx______x_xx = new List<SearchTabState>();
            foreach (var tab in source._xxxxx_____xx_x___xx___)
            {
                this._xxx__xxxx______x_xx.Add(new SearchTabState(tab));
            }
        }

        /// <summary>
        /// Same XOR scheme as the popup's DecodeText: the seed is the sum of the first four key
        /// characters, and the mask at index i is (seed + 7i) % 255.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] +
                    key[1] +
                    key[2] +
                    key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }
    }

}
