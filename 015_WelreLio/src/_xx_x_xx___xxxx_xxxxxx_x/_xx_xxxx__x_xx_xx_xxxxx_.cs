/*
 * Snapshots a _x_xxx_xxx___xxxxx_xx_xx by copying seven of its members. Each entry of the source's
 * _x_x_____xx_xxx__xxx__ becomes a SearchTabState in _____x_xxxx_xx________x. The inherited list
 * is disabled, so tab data is reachable only through the SearchTabState list.
 */
using System;
using System.Collections.Generic;
using WelreLio._x______xxxx_x_x__x_xx_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class _xx_xxxx__x_xx_xx_xxxxx_ : _x_xxx_xxx___xxxxx_xx_xx
    {
        /// <summary>
        /// Reading this property always throws InvalidOperationException, and any value assigned to
        /// it is discarded.
        /// </summary>
        public override List<_xx_x_x_x__xxx__x_xx> _x_x_____xx_xxx__xxx__
        {
            get
            {
                throw new InvalidOperationException(DecodeString("ùÕÙ\u0091½±£»\u0096Ì\u0092\u0088g)~xj\u0005MCJ-!,7?\u0008\u000ER\rï§ØôðÊÎæÑÑ¢¢£\u0088\u0096\u0088\u0084\u0092Ð", "Ûî§;»}\u000C^"));
            }

            set
            {
            }
        }

        public List<SearchTabState> _____x_xxxx_xx________x { get; set; }

        /// <summary>
        /// The source's _x_x_____xx_xxx__xxx__ must be readable and non-null. An instance of this
        /// class as source throws on the overridden getter, and a null list makes the foreach throw
        /// NullReferenceException.
        /// </summary>
        public _xx_xxxx__x_xx_xx_xxxxx_(_x_xxx_xxx___xxxxx_xx_xx source)
        {
            __xxxx_xxx_x_____x_x__x_ = source.__xxxx_xxx_x_____x_x__x_;
            __x_xx___xx___xxx___x__x = source.__x_xx___xx___xxx___x__x;
            _x_x_xxxx_xxx__xxxxxx___ = source._x_x_xxxx_xxx__xxxxxx___;
            _x_xxxxxx___x__xx_xxxx_x = source._x_xxxxxx___x__xx_xxxx_x;
            // This assignment goes through the overridden setter, which ignores it.
            _x_x_____xx_xxx__xxx__ = null;
            _xx__xx__xx__xx_x_x__xx = source._xx__xx__xx__xx_x_x__xx;
            _x___x____x_xx__x__x_x__ = source._x___x____x_xx__x__x_x__;
            ___xxxxx__x_xxxxx__x_ = source.___xxxxx__x_xxxxx__x_;

            _____x_xxxx_xx________x = new List<SearchTabState>();
            foreach (_xx_x_x_x__xxx__x_xx tab in source._x_x_____xx_xxx__xxx__)
            {
                _____x_xxxx_xx________x.Add(new SearchTabState(tab));
            }
        }
        /// <summary>
        /// Works like the popup's DecodeString: each character is XORed with (key + i * 7) % 255,
        /// where key is the sum of the first four seed characters.
        /// </summary>
        private static string DecodeString(string encoded, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new String(chars);
        }
    }
}
