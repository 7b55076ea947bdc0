/*
 * Builds __x__xx___xx_xx_x_x_____ items for an entry id: one method wraps the entry's
 * CalendarEvents, another filters and sorts the items fetched for an entry and kind, and a static
 * helper prunes a list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x____xx_x__x_____x__;
public abstract partial class __xx__x__xx____x__xx_x {
	public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ ___x_xxxxx_xx_xxxxx(Guid entryId) {
		// Stays null when CalendarEvents is null or empty, so callers get null rather than an
		// empty item.
		WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ result = null;
		WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._x_x___x__xxxx_xxxxx_xx obj = _xx______x__xx__x_xxxx(entryId);
		if (obj.CalendarEvents != null && obj.CalendarEvents.Count > 0) {
			result = new WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____(obj.CalendarEvents);
		}
		return result;
	}
	public List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____> ____xxx__x_x__xx___x_x_x(Guid entryId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ kind) {
		// Keeps items whose Type is in __xxx_xx___x_x__x_xxxx__ and whose flag is false, sorted by
		// Position, then Name when positions tie.
		return (
				from item
				in __xxx_xx_x__x___xxx__(entryId, kind, true).Item
				where __xxx_xx___x_x__x_xxxx__.Contains(item.Type) && !item.__x__x__x_xx_xx__xxx_xx_
				orderby item.Position, item.Name
				select item
			   ).ToList();
	}
	private static void __xx_xx_x_xxxx_____xx__(List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____> items) {
		// Changes the caller's list in place, dropping flagged items and any whose Type has value
		// 5, 6, 12 or 13.
		items.RemoveAll((WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ item) => item.__x__x__x_xx_xx__xxx_xx_ || item.Type == (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x)5 || item.Type == (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x)6 || item.Type == (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x)12 || item.Type == (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x)13);
	}
}
