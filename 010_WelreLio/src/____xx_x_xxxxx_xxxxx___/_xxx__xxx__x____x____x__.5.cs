/*
 * Gathers calendar events for an id, either wrapped into one object from fetched calendar data or
 * as a filtered, ordered list, and can strip some event kinds from a list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
	public abstract partial class _xxx__xxx__x____x____x__
	{
		public __xx___xxxx__xx__xxxxxx __xxxxxx__xxxx_xx_xx_x_(Guid id)
		{
			__xx___xxxx__xx__xxxxxx result = null;
			___x_x___xx__x___xxxx_ calendarData = __x___x__x_xx_x___x__(id);
			// A calendar whose event list is null or empty yields null rather than an empty
			// wrapper.
			if (calendarData.CalendarEvents != null && calendarData.CalendarEvents.Count > 0)
			{
				result = new __xx___xxxx__xx__xxxxxx(calendarData.CalendarEvents);
			}
			return result;
		}

		public List<__xx___xxxx__xx__xxxxxx> __xxxx__xxx___xx_xx_xxx_(Guid id, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x mode)
		{
			// Keeps only unflagged events whose Type is in the allowed set, sorted by Position
			// with Name breaking ties.
			return (from calendarEvent
				in _x_xxxx_x____xxxx_____x(id, mode, true).Item
				where ___x_x_x_x_x_x_xxxxxxx_x
					.Contains(calendarEvent.Type)
					&& !calendarEvent._xx__x____x__xxxxx__xx_
				orderby calendarEvent.Position, calendarEvent.Name
				select calendarEvent).ToList();
		}

		private static void __xx__xx_xxxxxxxxxx_x_(List<__xx___xxxx__xx__xxxxxx> events)
		{
			// Mutates the caller's list, dropping flagged events and every Birthday, Anniversary,
			// Reminder or Holiday entry.
			events.RemoveAll(calendarEvent =>
				calendarEvent._xx__x____x__xxxxx__xx_ || calendarEvent.Type == __x___x__xx_x_xx_xx_xxxx.Birthday
				|| calendarEvent.Type == __x___x__xx_x_xx_xx_xxxx.Anniversary || calendarEvent.Type == __x___x__xx_x_xx_xx_xxxx.Reminder
				|| calendarEvent.Type == __x___x__xx_x_xx_xx_xxxx.Holiday);
		}
	}
}
