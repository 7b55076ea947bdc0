/*
 * Builds a window-state snapshot from another __xx_xxxxx____x___ by copying its scalar properties
 * and turning each of its tab entries into a SavedTabState held in SavedTabs. The inherited tab
 * list is blocked on this type: reading it throws and writing it is ignored. Tabs must therefore
 * be read through SavedTabs.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class SavedWindowState : __xx_xxxxx____x___
    {
        public override List<_xxx_xx_xxxx_xx_x__x__x> __xxxx_x_xxx____xxxxx_x_
        {
            // Reading throws InvalidOperationException with a message built by Unscramble at run
            // time. The empty setter lets the constructor's null assignment succeed without
            // storing anything.
            get => throw new InvalidOperationException(Unscramble("úÔÞ\u0090¾°¬º\u0095Í\u0095\u0089f*\u007Fwk\u0006LDK. 36<\t\tS\u000Eî¨Ù÷ñÍÏåÐ®£¡¢\u008F\u0097\u008B\u0085\u009D.", "y9\u0094gGX¼"));
            set
            {
            }
        }
        public List<SavedTabState> SavedTabs { get; set; }

        public SavedWindowState(__xx_xxxxx____x___ source)
        {
            _xx__x_x_x__x_x__x___x_x = source._xx__x_x_x__x_x__x___x_x;
            __x_x_xx_x_xx___xxxxxx_ = source.__x_x_xx_x_xx___xxxxxx_;
            _xxx_xx__xxx_xxxxxxxx_xx = source._xxx_xx__xxx_xxxxxxxx_xx;
            _xx__x____xxx____x_x____ = source._xx__x____xxx____x_x____;
            __xxxx_x_xxx____xxxxx_x_ = null;
            _xx____x___xx__x___xxx__ = source._xx____x___xx__x___xxx__;
            __xx_xx__________x__xx__ = source.__xx_xx__________x__xx__;
            _xxx_____xxx_x__x___x_x = source._xxx_____xxx_x__x___x_x;

            SavedTabs = new List<SavedTabState>();

            // Each source tab becomes a new SavedTabState, so the zero-splitter patch also runs on
            // the source's tabs. If the source list is null, foreach throws
            // NullReferenceException.
            foreach (var tabState in source.__xxxx_x_xxx____xxxxx_x_)
                SavedTabs.Add(new SavedTabState(tabState));
        }

        /// <summary>
        /// XORs each char with (seed + 7i) % 255, where seed is the sum of the first four key chars
        /// cast to char, so the key needs at least four chars. With seed 100, chars 0, 1 and 23 use
        /// 100, 107 and 6. Running it twice with the same key gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] +
                     key[1] +
                     key[2] +
                     key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }
    }
}
