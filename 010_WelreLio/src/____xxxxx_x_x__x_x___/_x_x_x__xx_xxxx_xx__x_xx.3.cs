/*
 * Looks up an entry by id, wraps its calendar events in an attachment object, and lists or prunes
 * an entry's attachments. The listing method calls a retrieval helper with a true flag. It keeps
 * attachments whose Type is in a shared collection and whose flag field is false, then sorts them
 * by Position and then Name. The static helper removes flagged attachments and four specific types
 * from a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio.____xxxxx_x_x__x_x___
{
	public abstract partial class _x_x_x__xx_xxxx_xx__x_xx
	{
		public ___x__x__xx__xxxx_x__x.___xxxx_xxx__x_____x____ _xx_x_____xxxx_xx_xx_xx(
			Guid itemId
			) 
		{
			// Hands an instance field and the id to a static member of another type.
			return __x____x__xx_xxx__xxxx__._x___x___xxx__x_x_xx_xx(
				_xxxx____x__xx____x_x_x,
				itemId
				);
		}

		public _xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x _xxx_x_xx_x_xxx_xx_x_(
			Guid entryId
			) 
		{
			_xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x attachment = null;
			___x__x__xx__xxxx_x__x.___xxxx_xxx__x_____x____ entry = __xxx_xx__x___x___xx__xx(
				entryId
				);

			// Null is returned unless the entry has at least one calendar event.
			if((entry.CalendarEvents != null) 
				&& (entry.CalendarEvents.Count > 0)
				) 
			{
				attachment = new _xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x(
					entry.CalendarEvents
					);
			}

			return attachment;
		}

		public List<_xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x> ___x_x____x_xxx_______x(
			Guid entryId,
			_xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x mode
			) 
		{
			return _xx_x_x_x_xxx_xx___x_x__(
				entryId,
				mode,
				true
				).Item.Where(
					attachment => 
					(_xx___x_xx_xxxx_xxxx____.Contains(attachment.Type) 
						&& attachment._x_x_______xx__x_____ == false
						)
					).OrderBy(
						attachment => attachment.Position
						).ThenBy(
							attachment => attachment.Name
							).ToList();
		}

		private static void _xx_x_x__x_xx_x___xx_(
			List<_xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x> attachments
			) 
		{
			// Changes the caller's list in place rather than returning a filtered copy.
			attachments.RemoveAll(
				attachment => 
				attachment._x_x_______xx__x_____ 
					|| attachment.Type == _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.x_xx_xxxx__x_x
					|| attachment.Type == _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.__x_xx
					|| attachment.Type == _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.x_x_xxxx__x_
					|| attachment.Type == _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.__xxxx_x__x_x
				);
		}
	}
}
