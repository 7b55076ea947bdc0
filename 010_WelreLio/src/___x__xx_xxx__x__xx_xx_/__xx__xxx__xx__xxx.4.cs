/*
 * Builds and filters item objects for an id. One method wraps a source's CalendarEvents into a
 * single item. Another fetches items of a kind and keeps unflagged ones whose Type is allowed,
 * sorted by Position then Name. A helper strips flagged items and four listed types from a list in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using _xx_xx_x__xx____xx__x = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using _xx__x_x_xx__x_x__xxx___ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class __xx__xxx__xx__xxx
    {
        public ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x _x__x____x_x_x_x_x__xx_x(Guid id)
        {
            // Stays null unless the source has at least one calendar event, so callers must handle
            // a null return.
            ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x result = null;
            _xx_xx_x__xx____xx__x._xxx___x______x_xx_xx__ source = _x_xx__x_x__xxx_xxxx_x(id);
            if (source.CalendarEvents != null && source.CalendarEvents.Count > 0)
            {
                result = new ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x(source.CalendarEvents);
            }
            return result;
        }

        public List<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x> __x_____xxx_xx__x_x_xx_(Guid id, ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ kind)
        {
            // ToList builds a new list, so the order of the fetched Item collection is left
            // unchanged.
            return _x__xxxx_xxx_xx__x_x____(id, kind, true).Item.Where((___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x item) =>
                {
                    return __xx___xx_xxxx__x___x_x.Contains(item.Type) && !item.__x_x___x_x__x_x_x__xxx;
                }).OrderBy((___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x item) =>
                {
                    // Ties on Position fall back to Name: Positions 2, 1, 1 with Names B, C, A
                    // come out as A(1), C(1), B(2).
                    return item.Position;
                }).ThenBy((___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x item) =>
                {
                    return item.Name;
                }).ToList();
        }

        private static void ___x__xx___x_xxxxx_x___x(List<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x> items)
        {
            // Changes the caller's list in place instead of returning a filtered copy.
            items.RemoveAll((___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x item) =>
                {
                    return item.__x_x___x_x__x_x_x__xxx || item.Type == _xx__x_x_xx__x_x__xxx___.__x____xx____x_x____ || item.Type == _xx__x_x_xx__x_x__xxx___.___x__xx______x__x___ || item.Type == _xx__x_x_xx__x_x__xxx___._x__x_x__xxx___ || item.Type == _xx__x_x_xx__x_x__xxx___.___x__x_x__xxx___;
                });
        }
    }
}
