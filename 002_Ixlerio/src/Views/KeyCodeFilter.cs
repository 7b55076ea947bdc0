/*
 * Answers whether a raw key code belongs to a fixed set of allowed KeyCode values, checked through
 * a hash set built on first use.
 */
using System;
using Foundation;
using ObjCRuntime;

namespace Ixlerio.Views {
    class KeyCodeFilter {
        /// <summary>
        /// The allowed keys; add or remove entries here to change what IsAllowed accepts, since the
        /// set is built from this array.
        /// </summary>
        static KeyCode[] allowedKeys = { KeyCode.____x_x_x___x__x_xx_x___, KeyCode.___x_xxx_x_xxx____xx____, KeyCode.____x______x_______xxx_, KeyCode.____xx_____xxxxx__x___x, KeyCode.__xxxx_x_x____x_x___xxxx, KeyCode.___xxx__x__x___x__x, KeyCode._xx___x___x_xx__x__x_xx, KeyCode._xxx_x_x_x_x_____x_xxx_x, KeyCode._xxx_x_x__x_x_xxx___xxx, KeyCode._x_x__xxx__x_xxx_xx__x_x, KeyCode.__x_x__xx_x_xxx_x_xxxxx_, KeyCode.__xx_x__xx_____xx____xx, KeyCode.___x_xxx_x___x_xx__xx_x, KeyCode._xxx_x__xx_xx___x_xxxx__, KeyCode._____xx__xxx___x_xx_xxx, KeyCode._x__xxx_xxx__xxxx_x_x__x, KeyCode.___xx_xx__xx_x_x_x___x_, KeyCode.______xx___xxx_x_x_, KeyCode.___xx__xx__x_xx_____xx_, KeyCode._x_x_x_x__x_x_x_x____x_x, KeyCode._xxx_xxx__xx_x__xxx_x__, KeyCode.__x_xx_x___xx_xx___xx__x, KeyCode._xx_xx_____x___x__x_x__, KeyCode.____xx_xxxx__xxxx_xx_xx, KeyCode.__x_x___xx__xxxx_____xxx, KeyCode._xx___xxx_x_xxx___xx__xx, KeyCode._x____x__x____x__x_x_x__, KeyCode.___xxxxxxx_x__xxx___x_x, KeyCode._xx_x___xx_x_xxx___x__x_, KeyCode._x__xxxx___xxxxx__xxx_x, KeyCode.____xx__x_xxx_x_x_x__xx, KeyCode.__x_xxx__x_____x___xx__x, KeyCode._x_xx__x_xx__x__x_____x_, KeyCode._xxx__x___xx_x___xx___x_, KeyCode._x_xxx__xx_x__xx__x__x_x, KeyCode.__x_xx_xxxx_xxxx__x____x };
        /// <summary>
        /// Stays null until the first IsAllowed call fills it; changes to allowedKeys after that
        /// are not seen.
        /// </summary>
        static System.Collections.Generic.HashSet<KeyCode> allowedSet = null;
        public static bool IsAllowed (ushort keyCode)
        {
            if (allowedSet == null)
            {
                allowedSet = new System.Collections.Generic.HashSet<KeyCode> ();
                foreach (KeyCode key in allowedKeys) allowedSet.Add (key);
            }

            // The ushort is cast straight to KeyCode, so any code not listed returns false,
            // including one with no named KeyCode value.
            return allowedSet.Contains ((KeyCode)keyCode);
        }
    }
}
