/*
 * Forwards item operations keyed by a Guid to a shared helper, always passing the same field as
 * the first argument, and declares delegate types for updating a tab name and a brain availability
 * value. The lookup method returns the Item of the helper's result. The get-or-add method derives
 * a key from its argument, looks that key up, and only when nothing is found builds a new item and
 * passes it to the forwarding method that takes an item.
 */
using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._xx_x_____x___x {
	public partial class _xx_xx_x_xxx_xxxxxxxxxx {
        public delegate void UpdateTabNameHandler(string _____xxxxxx_x___xx_xxxxx);
        public delegate void UpdateTabBrainStatusHandler(BrainAvailability __x________x_x__x__xx__x);

        public void __x__x__x_x_x_xxxxxxx_xx(Guid __x_xx_x__xx____xx__) {
            _x_x___xxxx_xxxx_xx___._x_xx__xx_x_xxx__x__x(___x__x_xxxx__x__xxx__x_, __x_xx_x__xx____xx__);
        }

        /// <summary>
        /// Reads Item from the helper's result, so callers get the item itself rather than the
        /// wrapper.
        /// </summary>
        public _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xx_x_xx_xx_x_x__xxxx_ _xxxx_x___x____x_x_xx__(Guid _x_xx____x_x__x___x___) {
            var _x__x___x_xx___x_xx_xx_ = _x_x___xxxx_xxxx_xx___.____x_x___xxx_x__xxx_x_(___x__x_xxxx__x__xxx__x_, _x_xx____x_x__x___x___);
            return _x__x___x_xx___x_xx_xx_.Item;
        }

        public void __xx___xx_x__x_x___x____(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xx_x_xx_xx_x_x__xxxx_ _x___x__x_x_x__xx_xx_xx_) {
            _x_x___xxxx_xxxx_xx___._x__x___x_x____xxxxx___(___x__x_xxxx__x__xxx__x_, _x___x__x_x_x__xx_xx_xx_);
        }

        public void _x_xxxxx_x___x____xxxxx_(Guid _xxxx____xx___xxx__xxx__) {
            _x_x___xxxx_xxxx_xx___._x_____xxx_xx__xxx___xx(___x__x_xxxx__x__xxx__x_, _xxxx____xx___xxx__xxx__);
        }

        /// <summary>
        /// Both the key derivation and the creation take the same shared field and argument. A
        /// non-null lookup result leaves everything unchanged.
        /// </summary>
        public void _xxxxx_x_xx____xx_xx___(_x____xxxxxxxx__xx_xx_x_._____x_xxx____x_x_____xx __xxx_x____xxx__xxxxxx__) {
            var xxx__x_xxx_x_x__xx_x____ = _xxxx_x___x____x_x_xx__(_x____xxxxxxxx__xx_xx_x_._____x_xxxx____xxx____xx(___x__x_xxxx__x__xxx__x_,
                __xxx_x____xxx__xxxxxx__));
            if (xxx__x_xxx_x_x__xx_x____ is null) {
                xxx__x_xxx_x_x__xx_x____ =
                    _x____xxxxxxxx__xx_xx_x_.__xxxx___x_x__x_x____x_x(___x__x_xxxx__x__xxx__x_, __xxx_x____xxx__xxxxxx__);
				// The new item is passed on only here, so an item that already exists is never
				// replaced.
				__xx___xx_x__x_x___x____(xxx__x_xxx_x_x__xx_x____);
			}
		}
	}
}
