/*
 * A list populated from a given entry list. The constructor stores the entries and the brain
 * object, then loads at once. Loading asks the brain to match with a null query, turns the matches
 * into items and passes them to the base class.
 */
using System.Collections.Generic;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class _xxx_xxx____xx___xx : _xx___xx_____x_xxx___x_x
	{
		protected __x_xx____x_xxx__xx_x_xx ___xx__xx_xx_x_xxxxxxxxx;

		List<__xx_xxxxxxxxx_xxxx_xxxx> SourceEntries { get; set; }

		public _xxx_xxx____xx___xx( Widget owner, Rectangle area, WindowFrame parentFrame, __x_xx____x_xxx__xx_x_xx brain, List<__xx_xxxxxxxxx_xxxx_xxxx> entries) : base(owner, area, parentFrame, brain, null, true)
		{
			SourceEntries = entries;

			___xx__xx_xx_x_xxxxxxxxx = brain;

			LoadItems();
		}

		/// <summary>
		/// The brain field must already be set here, which is why the constructor assigns it before
		/// calling this.
		/// </summary>
		void LoadItems()
		{
			var matches = ___xx__xx_xx_x_xxxxxxxxx.______x___xx____xx((string)null, SourceEntries);
			var items = new List<_x_x_xx_x__xxx__xxx_x__>();
			items.AddRange(_xxx__x_____xx_x__xx_(matches, ___xx__xx_xx_x_xxxxxxxxx));
			__xxxx_x__xxxxx__xx__x__(items);
		}
	}
}
