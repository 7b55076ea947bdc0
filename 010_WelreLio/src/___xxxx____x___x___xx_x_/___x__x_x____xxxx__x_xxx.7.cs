/*
 * Reads event data in an abstract partial class and turns it into ___xx__xxx____x_x_x_xx_ objects.
 * One method looks up the entry for an item id and wraps that entry's CalendarEvents, or returns
 * null. Another fetches attachments for an owner and a selection, then filters and sorts them. A
 * private static helper prunes a given list in place, removing hidden entries and four task types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;

namespace WelreLio.___xxxx____x___x___xx_x_ {
    public abstract partial class ___x__x_x____xxxx__x_xxx {
        public 
            ___xx__xxx____x_x_x_xx_ 
                    _xxxxx___x__xx_xxxx____(
                        Guid itemId)
            {
                ___xx__xxx____x_x_x_xx_ result = null;
                AttachmentLookup entity = __xx_x__x_xx_x__xxx_x_xx(
                                                itemId);

                // A null list and an empty list both give null, so callers must read null as "no
                // events" and not expect an empty wrapper. For example, an entry with zero events
                // returns null.
                if (entity.CalendarEvents != null && entity.CalendarEvents.Count > 0) {
                    result = new ___xx__xxx____x_x_x_xx_(
                                    entity.CalendarEvents);
                }

                return result;
            }
        public 
            List<___xx__xxx____x_x_x_xx_> 
                    _xxxxxxx_xxxx____x__xx_x(
                        Guid ownerId, 
                        ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x selection) 
            {
                // Keeps only events whose Type is in _x__x___xxxxx___x___xx and whose
                // IsHidden flag is false. It orders by Position, and equal
                // positions fall back to Name.
                return GetAttachments(
                            ownerId, 
                            selection,
                            true
                )
                .Item
                .Where(
                    (calendarEvent) => 
                        _x__x___xxxxx___x___xx
                            .Contains(
                                calendarEvent.Type)
                            && calendarEvent.IsHidden == false
                )
                .OrderBy(
                    calendarEvent =>
                        calendarEvent.Position
                )
                .ThenBy(
                    calendarEvent => 
                        calendarEvent.Name
                )
                .ToList();
            }

        /// <summary>
        /// Changes the caller's list in place and returns nothing. An entry is dropped if IsHidden
        /// is true or if its Type is any of the four task kinds, so a visible CalendarTask entry is
        /// still removed.
        /// </summary>
        private static void RemoveHiddenEntries(
                List<___xx__xxx____x_x_x_xx_> 
                    calendarEvents) 
        {
            
            calendarEvents.RemoveAll( 
            calendarEvent => 
                        calendarEvent.IsHidden
                        || calendarEvent.Type == 
                                        ____xxx_xx__xxxx___x__xx.CalendarTask
                        || calendarEvent.Type == 
                                        ____xxx_xx__xxxx___x__xx.CalendarTasks
                        || calendarEvent.Type == 
                                        ____xxx_xx__xxxx___x__xx.CalendarPartialTask
                        || calendarEvent.Type == 
                                        ____xxx_xx__xxxx___x__xx.CalendarPartialTasks
                    );
        }

    }
}
