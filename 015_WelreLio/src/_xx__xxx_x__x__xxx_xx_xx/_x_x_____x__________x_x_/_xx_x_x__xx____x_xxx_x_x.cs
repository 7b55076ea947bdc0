/*
 * Toggles a pin state for the Id of the static `_x__x__x_xx__x_x__x____` object. IsPinned decides
 * by looking for that Id in a collection reached through `_xxxx__xxx__xx__x_x_xx_`, and both the
 * label and the branch taken on execution follow it. Execution picks one of two ways to apply the
 * change based on the static `____x_xxx_x_x_x__x_x_x__` flag, then shows the chosen localized
 * message as a long status message. IsPinned is read before anything changes, so the branch and
 * the message match the state at the start of the command.
 */
using System;
using System.Linq;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Thought.TogglePin")]
    public class _xx_x_x__xx____x_xxx_x_x : ________x__x_x_x_xx__x_
    {
        public override string _xxxx_______x_xx__xxxx__(___xxxxx____x_____xxx__x context)
        {
            // The label reflects the current state by choosing between two resource keys.
            if (IsPinned)
                return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("µei{;NFG^NZ\u0016$:", "·í½\u0095(\u0099Hø"), 0, false);
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false);
        }

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            // When the static `_xxxxx__xxx_x__xxxxxx__` flag is false, nothing is changed and no
            // message is shown.
            if (!________x__x_x_x_xx__x_._xxxxx__xxx_x__xxxxxx__)
                    return;
            string message;
            if (this.IsPinned)
            {
                // When the static flag is set, the change goes through `_x_xxxxx_xxx___xx__`.
                // Otherwise a static call receives two values from `_xxxx__xxx__xx__x_x_xx_`
                // together with the Id, and a new wrapper is built from a chain on that same
                // object and passed on.
                if (________x__x_x_x_xx__x_.____x_xxx_x_x_x__x_x_x__)
                {
                    ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__._xx__x____x__xx______x();
                }
                else
                {
                    __x____x__x_xx_xxxx_xxx.___x____x_xx_x_xxx_xxx_x.___x___x___xxx_xxxx_____(________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__xxx____x_xx___x_xx_xx_, ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x, ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id);
                    WelreLio.____x___xxxxx_x_xx_xxxx._____x___x_xxx__xxx__xxx._x__xxxx__xxxxxx_x_x_xx_(new WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x__x__xxx_xxxxxx(WelreLio.____x___xxxxx_x_xx_xxxx._x_x__xx_____xx___x__x._____xxx_x_xx____xx_x__x(________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__xxx____x_xx___x_xx_xx_)._x_x_xxx__xx_x_x___xxxxx()));
                }
                message = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("æ×Ê³¦©°ò³\u0083\u009FªejacyG", "´ó;Ç\u0017\u007F"), 0, false);
            }
            else
            {
                // This branch mirrors the pinned one, calling the counterpart methods with the
                // same arguments.
                if (________x__x_x_x_xx__x_.____x_xxx_x_x_x__x_x_x__)
                {
                    ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__._xxx_____x__xxx_x__x_xx();
                }
                else
                {
                    __x____x__x_xx_xxxx_xxx.___x____x_xx_x_xxx_xxx_x.__xxxx_x_____xxxx____x(________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__xxx____x_xx___x_xx_xx_, ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x, ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id);
                    WelreLio.____x___xxxxx_x_xx_xxxx._____x___x_xxx__xxx__xxx._x__xxxx__xxxxxx_x_x_xx_(new WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x__x__xxx_xxxxxx(WelreLio.____x___xxxxx_x_xx_xxxx._x_x__xx_____xx___x__x._____xxx_x_xx____xx_x__x(________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__xxx____x_xx___x_xx_xx_)._x_x_xxx__xx_x_x___xxxxx()));
                }
                message = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("kHGH#.5y\u000E\u000C\u00020\u0008äéûóù", "~æ\u008888c>N©-\u008D\u001B4"), 0, false);
            }
            // Both branches leave message assigned, so the status message is built once after
            // them, using StatusType and Long.
            WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx statusMessage = WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx._xx__xx_xxx__x__x_____x(message, ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.___xx___xxx___x__x_x_x_, WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.StatusType, WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx.Long);
            __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(statusMessage);
        }

        /// <summary>
        /// Decode sums key[0] through key[3] into a char seed and XORs character i with (seed + i *
        /// 7) % 255. With a seed of 50 at i = 1, the mask is 57.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] =(char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private bool IsPinned
        {
            get
            {
                // IsPinned returns false whenever the static `_x___x__xxxx__xx_xxxxxx_` flag is
                // false, without reading the collection.
                if (!________x__x_x_x_xx__x_._x___x__xxxx__xx_xxxxxx_)
                {
                    return false;
                }
                return ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__xx_xxxx_xx___x_x_x_xx._x_xx_xx_xxx___x_xxxxxx.Contains(________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id);
            }
        }
    }
}
