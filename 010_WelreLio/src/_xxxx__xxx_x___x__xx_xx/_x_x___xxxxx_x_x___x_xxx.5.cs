/*
 * Turns item lookups into entry objects for an abstract class. One method wraps a single item's
 * calendar events in an entry, and another lists a parent's child entries, filtered and sorted. A
 * private static helper prunes a list of entries in place.
 */
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
	public abstract partial class _x_x___xxxxx_x_x___x_xxx
	{
		public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ _x_xx_xxx_x_x___x(global::System.Guid itemId)
		{
			WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ entry = null;
			WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxxxx__xx_x__x_xx_xxx details = ___xx_x_x_xxxxxx_x_xx__x(itemId);
			// An entry is built only when calendar events exist; a null or empty collection leaves
			// the result null, so callers must handle null.
			if (details.CalendarEvents != null && details.CalendarEvents.Count > 0)
			{
				entry = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__(details.CalendarEvents);
			}
			return entry;
		}

		public global::System.Collections.Generic.List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__> __xxx_x_x_xx_xxx__xx____(global::System.Guid parentId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ kind)
		{
			// Entries are sorted by Position, with Name breaking ties, and copied into a new list.
			// For example, positions 2/"b", 1/"z", 2/"a" come out as 1/"z", 2/"a", 2/"b".
			return global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.ThenBy(global::System.Linq.Enumerable.OrderBy(global::System.Linq.Enumerable.Where(___xx__xxxxxxxxxx___x_x_(parentId, kind, true).Item, (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ entry) =>
			{
				// An entry is kept only if its Type is in the _x_x_x_xxxxx_x____x_xxxx collection
				// and its __x__xxx_______x_____xx_ flag is false.
				return global::System.Linq.Enumerable.Contains(_x_x_x_xxxxx_x____x_xxxx, entry.Type) && !entry.__x__xxx_______x_____xx_;
			}), (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ entry) =>
			{
				return entry.Position;
			}), (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ entry) =>
			{
				return entry.Name;
			}));
		}

		private static void _x_xx_x_x___x__x____xx_(global::System.Collections.Generic.List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__> entries)
		{
			entries.RemoveAll((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ entry) =>
			{
				// Entries are removed from the caller's own list if the flag is set or if Type is
				// 5, 6, 12 or 13.
				return entry.__x__xxx_______x_____xx_ || entry.Type == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_)5 || entry.Type == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_)6 || entry.Type == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_)12 || entry.Type == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_)13;
			});
		}
	}
}
