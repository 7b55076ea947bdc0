/*
 * Flips one setting between two values, saves it and asks NativeUtilities to restart. The string
 * property reads the same setting to pick one of two strings. Availability follows CanToggle,
 * which needs a matching account entry with its flag set.
 */
using System;
using System.Linq;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using static WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_xxxx_xx_x_.__x_x_x___x____;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.ToggleInternalMode")]
    public class ToggleInternalModeCommand : _x__xx__x__xx_x_x____x_
    {
        public override string ___xxx_x_x_xx_xx_x__x___
        {
            get
            {
                // Single throws when no item or several items carry the matching key. The cast
                // throws for any item of another type, so exactly one such setting must exist.
                if (__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.
                    _x_xx____xx_x__xx_xxx().Single(item =>
                        ((__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)item).___x_____xx___x____x_xxx ==
                        __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x._xxx__x__x__x_xx___xx)._x_xx_xx_xxx_xx_xxxxxx_x == __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x.__xx__x_x_______x_x_x___
                    )
                {
                    // The first string is returned only for that one value; any other value falls
                    // through to the second string.
                    return __xx_x__xxxx_x__x__x_xxx_.__x__x_x___x__xx_xx__x_x__;
                }

                return __xx_x__xxxx_x__x__x_xxx_.__xx__x_x__x__xx_x_x__;
            }
        }

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            // This is the same lookup as the getter, so the same single-match rule applies.
            __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x setting = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.
                _x_xx____xx_x__xx_xxx().Single(item =>
                    ((__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)item).___x_____xx___x____x_xxx == __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x._xxx__x__x__x_xx___xx
                );

            // Any value other than the compared constant becomes that constant, so a third value
            // is reset rather than swapped. Two runs starting from the constant go to the other
            // value and back.
            if (setting._x_xx_xx_xxx_xx_xxxxxx_x == __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x.__xx__x_x_______x_x_x___)
            {
                setting._x_xx_xx_xxx_xx_xxxxxx_x = __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x.____x____x__x___xxxx__xx;
            }
            else
            {
                setting._x_xx_xx_xxx_xx_xxxxxx_x = __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x.__xx__x_x_______x_x_x___;
            }

            // The save happens before Restart, so the stored value is already changed whether or
            // not the restart succeeds.
            __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._xxx_xxx_xxx__xxx_xx_xx_(setting);

            // When Restart returns false, a string from Unscramble goes to the same static method
            // ContactUsCommand uses, with a constant second argument. The saved value stays
            // changed.
            if (!__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.Restart(true))
            {
                __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(Unscramble("©fyeymR\rf^3<9%;\u0001", "\u009E\u009E¿þ"), _x_x_x__x__x_x_xxxxx_xxx.__x__xx_xxxxx__x__x__x);
            }
        }

        public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context) => CanToggle;

        public override bool ___x__xx_xxxx_x________x => false;

        public override bool __x__xxx_xx__xxx_x__x_x => CanToggle;

        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context) => CanToggle;

        private bool CanToggle
        {
            get
            {
                // SingleOrDefault yields null when no entry matches and throws when more than one
                // does.
                __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____ account = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx
                    .SingleOrDefault(entry => entry.__x__xx__xx__xx_xxxx__xx == __x_xxx_xx_x_xxxxxxxx_.__xxxx_x___xxxxx_______);

                return account != null && account._x_____x_x_x____x__x___x;
            }
        }

        /// <summary>
        /// This key has exactly four chars, the minimum the seed calculation reads.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
