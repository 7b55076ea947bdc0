/*
 * Turns the option states into a fresh result object and closes the window, or clears the result
 * on cancel.
 */
using System.Linq;
using Xwt;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public partial class _xx_xxx__xxx_xx_x_x_xx__
	{
		private void ApplyChoices()
		{
			____xxxxx__x_x____x____ = new ___xxx_x__xx__xxxx__x__x.___xxxxxxxxx__xxxx_____x();

			foreach (var group in groups)
			{
				var groupTitle = ((Label)((HBox)((_x__xx__xx__x_x_xxx___)group.__x___x_x_xxxx___xxx_xx[0]).___xxx__x__x__xxxx_x_xxx).Children.ToArray()[1]).Text;

				// Groups built with the second option go into one dictionary; those built without
				// it go into the other, where column 2 is ignored.
				if (groupTitle == groupTitle1 || groupTitle == groupTitle2 || groupTitle == groupTitle3 || groupTitle == groupTitle6)
				{
					CollectChoices(____xxxxx__x_x____x____._x__x___xx__x___x_______, group, true);
				} else if (groupTitle == groupTitle4 || groupTitle == groupTitle5 || groupTitle == groupTitle7)
				{
					CollectChoices(____xxxxx__x_x____x____.__xx_x_x_xx_x_x__x_xxxx_, group, false);
				}
			}

			Close();
		}

		private void Cancel()
		{
			// A null result after closing marks cancellation; ApplyChoices always leaves it set.
			____xxxxx__x_x____x____ = null;
			Close();
		}
	}
}
