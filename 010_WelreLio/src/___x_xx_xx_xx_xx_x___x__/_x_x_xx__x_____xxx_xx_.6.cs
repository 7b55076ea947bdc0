/*
 * Builds attachment views for an item or owner: an optional calendar attachment wrapping an item's
 * calendar events, an ordered list of icon attachments, and an in-place filter that strips flagged
 * and selected-type attachments from a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__;

public abstract partial class _x_x_xx__x_____xxx_xx_
    {
      public ___x_xx__x_x__xxx_x__x_x? GetCalendarAttachment(Guid itemId)
      {
      ___x_xx__x_x__xxx_x__x_x? calendarAttachment = null;
      var item = _x_xxx_x_xxx_x_xxx_xx_(itemId);
        // A null or empty event collection yields null rather than an empty attachment.
        if (item.CalendarEvents != null && item.CalendarEvents.Count > 0)
{
      calendarAttachment = new ___x_xx__x_x__xxx_x__x_x(item.CalendarEvents);
}
        return calendarAttachment;
	  }

	  public List<___x_xx__x_x__xxx_x__x_x> GetIconAttachments(Guid ownerId, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x ownerKind)
	    {
	      // Keeps only allowed types whose flag is false, sorted by Position, with Name breaking
	      // ties.
	      return _____xxx__x__xx__x___x_(ownerId, ownerKind, true).Item.Where(attachment => __xxxxx__xx_xxx___x_x__x.Contains(attachment.Type) && !attachment._x_x_x_x_xxx__xx__xx_).OrderBy(attachment => attachment.Position).ThenBy(attachment => attachment.Name).ToList();
	    }

	  private static void RemoveHiddenAttachments(List<___x_xx__x_x__xxx_x__x_x> attachments)
	    {
          // Mutates the caller's list directly, dropping flagged entries plus four specific types.
          attachments.RemoveAll(attachment => attachment._x_x_x_x_xxx__xx__xx_ || attachment.Type == ____x_x_xx_xx_xxx___x__x.___x_x__xx___x_x__x__ || attachment.Type == ____x_x_xx_xx_xxx___x__x.___x_x____xx_x_x___ || attachment.Type == ____x_x_xx_xx_xxx___x__x.__xx__xxx_xx_x__x_xx_x || attachment.Type == ____x_x_xx_xx_xxx___x__x.__xx__xxx_xx____xx_xxx_);
        }
}
