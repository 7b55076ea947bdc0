/*
 * Command keyed Attachment.EditLocation that, for a single item whose enum value is 3, passes the
 * item to one static call. When the item's owner is found, that owner goes with the item.
 * Otherwise the call is anchored to one of two inherited objects. It is placed at a point derived
 * from the item's own position, or else at the mouse location.
 */
using Xwt;
using WelreLio;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[_xxxxx__xx_x_xx__x_____("Attachment.EditLocation")]
	public class EditLocationCommand : __xxx_x___xx_xxx__x_xxxx
	{
		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			return __xxxxxxxx_x_x_xx___x && _x_xx__xxxxx__xxxxx___xx.Count == 1 && _x_xx__xxxxx__xxxxx___xx[0]._xx____xxx_xx_xx_xxx_xx == (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x)3;
		}

		protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
		{
			// Execute assumes the list is non-empty; it does not repeat the single-item test from
			// the first override.
			__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx attachment = _x_xx__xxxxx__xxxxx___xx[0];
			_x_x__xx__xxx___x___xx_x owner = _xxxx_x_x_xxxxx__xxxx(attachment);
			if (owner != null)
			{
				_x_x___xxxxxx__x_xxx____.__xxx_x___xxxxxxxxx_x__(owner, attachment, _x_x___xxxxxx__x_xxx____.__x_xx_xx____x__x___x_._xxx_x____x_x___x__xxxx);
			}
			else if (_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_ != null && _xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x != null)
			{
				Point? point = _xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x.______xxx_xxx_____x__xx(attachment.__x__xxx_xxxxxxx_x__xx_x);
				if (point.HasValue)
				{
					// Adds 10 to X and subtracts 12 from Y, so (100, 50) becomes (110, 38). The
					// final false here, against true at the mouse location, is the other
					// difference between these calls.
					Point location = new Point(point.Value.X + 10.0, point.Value.Y - 12.0);
					_x_x___xxxxxx__x_xxx____.__xxx_x___xxxxxxxxx_x__(_xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x._xx__xx__xx_xxxx__x_xxx, attachment, _x_x___xxxxxx__x_xxx____.__x_xx_xx____x__x___x_._xxx_x____x_x___x__xxxx, location, false);
				}
				else if (!_xx__x____xx____xxxxxx._xxx__x__xxx_x_xxx_xx__x.__xxx_x__x__x___x_x___.IsDisposed)
				{
					_x_x___xxxxxx__x_xxx____.__xxx_x___xxxxxxxxx_x__(_xx__x____xx____xxxxxx._xxx__x__xxx_x_xxx_xx__x, attachment, _x_x___xxxxxx__x_xxx____.__x_xx_xx____x__x___x_._xxx_x____x_x___x__xxxx, Desktop.MouseLocation, true);
				}
				else
				{
					_x_x___xxxxxx__x_xxx____.__xxx_x___xxxxxxxxx_x__(_xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x._xx__xx__xx_xxxx__x_xxx, attachment, _x_x___xxxxxx__x_xxx____.__x_xx_xx____x__x___x_._xxx_x____x_x___x__xxxx, Desktop.MouseLocation, true);
				}
			}
		}
	}
}
