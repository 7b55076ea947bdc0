using System.Collections.Generic;
using System.Linq;

using _x__x_xx__x__x__x =
WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x;

using _x__x_x_xxxxxxxxxxx____x =
WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x;

namespace WelreLio._x__xx_____x____xx_xx_x_ {

	public abstract partial class ____x_____xx_x_x_xx___xx {
		/// <summary>
		/// Returns the attachments for the given id as fetched through the helper; no filtering or
		/// bundling happens here.
		/// </summary>
		public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_xx____x__x_x___x___ __xx_x_______xxxx_xx___(
			System.Guid _x_x_____x__x_xx_xxx_xx
		) {
			return __xx_____xx______xx_x_._x__x_x_x_xxx_x__x_xx(
				__x___xxxx__x_x______x__,
				_x_x_____x__x_xx_xxx_xx
			);
		}
		public _x__x_xx__x__x__x _xx_x___x_____xx_x__(System.Guid _____xx_x_x_x___xxx__x) {
			_x__x_xx__x__x__x @as = null;
			_xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_xx____x__x_x___x___ by =
			_x__xx__x_____x_xx_xxxx_(_____xx_x_x_x___xxx__x);

			// Null and empty event lists are treated alike, so callers get null rather than an
			// entry with no events.
			if (by.CalendarEvents != null && by.CalendarEvents.Count > 0) {
				@as = new _x__x_xx__x__x__x(by.CalendarEvents);
			}

			return @as;
		}
		public List<_x__x_xx__x__x__x> __xxx_xxxx_xxxxxx__xxx_x(
			System.Guid _x__xxx_xxx_xxx_xxxxxx, _x__x_xx__x__x__x.____xx_x__x_xx__xx______ __xxxxxxxx_xxx__x_xx__) {

			// The result is a new list, filtered to the kinds in the allowed set and to entries
			// where the flag is false, then sorted by Position with Name breaking ties.
			return // now doing all the ordering in the client => less effective
		_x_xxx__x__xxx___x__x_x(_x__xxx_xxx_xxx_xxxxxx, __xxxxxxxx_xxx__x_xx__, true).Item
		.Where(_x__xxxx_xx__x____x_x =>
			_x__x_x_xx____xx_x__.Contains(_x__xxxx_xx__x____x_x.Type) &&
			!_x__xxxx_xx__x____x_x.___x___x__x_xxx___x____
		).OrderBy(_x__xxxx_xx__x____x_x => _x__xxxx_xx__x____x_x.Position)
		.ThenBy(_xx_x_______xxxx_x_ => _xx_x_______xxxx_x_.Name).ToList();
		}
		/// <summary>
		/// Modifies the list in place: removes flagged entries and four fixed types; an empty list
		/// stays empty.
		/// </summary>
		private static void ___xxx_xx__x_xx__x__x__x(
			List<_x__x_xx__x__x__x> __xxxxx_xx___x_x_x_x_x__) {

			__xxxxx_xx___x_x_x_x_x__.RemoveAll(
				_x__xx_x_xx__x_x_________x__xx =>
					_x__xx_x_xx__x_x_________x__xx.___x___x__x_xxx___x____
					|| _x__xx_x_xx__x_x_________x__xx.Type == _x__x_x_xxxxxxxxxxx____x._xx_xx_____x_xx_xx_xx_
					|| _x__xx_x_xx__x_x_________x__xx.Type == _x__x_x_xxxxxxxxxxx____x.__xxxx_xxx_x_xx_xxxx_
					|| _x__xx_x_xx__x_x_________x__xx.Type == _x__x_x_xxxxxxxxxxx____x._xxxx_x__x_x_xxxxx__
					|| _x__xx_x_xx__x_x_________x__xx.Type == _x__x_x_xxxxxxxxxxx____x._xxxx__x_x_xx_xxxxxx
			);
		}
	}

}
