/*
 * Defines the action tagged "NotesTable.SelectAllInTable", which is visible and enabled under one
 * shared condition. Running it finds the table that holds the current element and passes a start
 * and an end taken from two of its cells, with true, to a single call.
 */
using WelreLio.___x_xx___x_x____x__x_.______x___x___x___x_x;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx____xx_xx____xx_x;
using WelreLio.__x_xx___x_x____x_____._x__x______xx__x__x___;
using WelreLio.___xxxx_xx______xx__x__._________x___x__x___;
using WelreLio.__x_xx___x_x____x_____.___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
using WelreLio.___xx_____xxx_xx__xx__.__x___x__x___;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("NotesTable.SelectAllInTable")]
	public class ____x___x__x_x____x__x_ : __x_x____xxxx____xx__x_
	{
		public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ context)
		{
			// The null check comes first, so the flag is read only when the object exists.
			return __x__xxxxxxxx_xx_xx____ != null && __x__xxxxxxxx_xx_xx____._x_________xxxx____x_xx && _x__x__xxxx_x_x__xxxx___;
		}
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			return __x_x_xxx___x_x____x__xx(context);
		}

		public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx view, bool useCurrentRow)
		{
			var table = _xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_.
				__x_x_x__xxxxxx_xx_x___(_xx_xxxx_xxxxxxxx__xxx_.
					_xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x.
					_x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_);

			var start = table.__x__xx__xxx_x_x_x__x(1, 0)._x_xxx___xx_xx___x__x__x;

			// For counts of 5 and 3 the start is cell (1, 0) and the end is cell (3, 2), so the
			// first and last indexes of the first position are left out.
			var end = table.__x__xx__xxx_x_x_x__x(table._x_xx_x__x_xx__x__x__x_ - 2,
					table._____x___xxx_x_xxx_xx - 1).
				__xxxxx__xx_xxxx_x__xxx_;
			_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._xx_x_____x__x__x______x(
				start, end, true);
		}
	}
}
