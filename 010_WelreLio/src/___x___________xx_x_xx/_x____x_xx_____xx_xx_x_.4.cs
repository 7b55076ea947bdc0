/*
 * Returns loaded calendar events wrapped for an id, lists a parent's child items filtered and
 * sorted, and strips flagged items and certain types from a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;

namespace WelreLio.___x___________xx_x_xx
{
    public abstract partial class _x____x_xx_____xx_xx_x_
    {
        public __xx___x___x___xx_ _xxx_x__x_x__xx___x____x(Guid id)
        {
            // Stays null when the load has a null or empty event list, so callers get null rather
            // than an empty wrapper.
            __xx___x___x___xx_ events = null;

            _x_x_x___xxxxxx__xx__x_x nltLoad = _xx_xxxx_xx___x____x_xx_(id);
            if (nltLoad.CalendarEvents != null && nltLoad.CalendarEvents.Count > 0)
            {
                events = new __xx___x___x___xx_(nltLoad.CalendarEvents);
            }

            return events;
        }

        public List<__xx___x___x___xx_> ___x___x__xx_x____xx(Guid parentId, __xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ kind)
        {
            // Keeps allowed types that are not flagged; ties on Position are broken by Name, e.g.
            // "B" and "A" at position 0 come out A, B.
            return _____xx_____xx_x__xx___x(parentId, kind, true).Item
                    .Where(item => __xx___x__xxxxxxx_x_x___.Contains(item.Type) && !item._____x_x_x_x_xxx_x__x)
                    .OrderBy(item => item.Position)
                    .ThenBy(item => item.Name).ToList();
        }

        private static void _____x_x__xx_x__xxx__xx(List<__xx___x___x___xx_> items)
        {
            // Removes entries from the caller's list in place.
            items.RemoveAll(item => item._____x_x_x_x_xxx_x__x || item.Type == __x__xx__x__x_x_x_x_x_.Collapsed_Inside_Attribute ||
                    item.Type == __x__xx__x__x_x_x_x_x_.External_Attribute || item.Type == __x__xx__x__x_x_x_x_x_.Workspace || 
                    item.Type == __x__xx__x__x_x_x_x_x_.Bookmark);
        }
    }
}
