/*
 * Builds its rows from a fixed list of items through the given brain object during construction.
 * LoadEntries asks the brain for entries using a null string and those items, turns them into rows
 * with an inherited helper, and passes the rows to another inherited method.
 */
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class ______xx_x___xx__xxxxx_ : _x_xxxxxxxxxxx___x_x__x_
    {
        protected WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx _____x__xxxx_xxx_xx__;

        private List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> Items
        {
            get;
            set;
        }

        public ______xx_x___xx__xxxxx_(Widget parent, Rectangle bounds, WindowFrame owner,
            WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> items)
            : base(parent, bounds, owner, brain, null, true)
        {
            Items = items;
            _____x__xxxx_xxx_xx__ = brain;
            // Called after both fields are set, because LoadEntries reads them.
            LoadEntries();
        }

        private void LoadEntries()
        {
            List<WelreLio._____x__x__x__xxx_______.__xxx_xxxxx__xx___x_xxx> entries = _____x__xxxx_xxx_xx__.
                _xxxx______x____x_x_x___((string)null, Items);

            List<__xxx__xxx___xx_xx___> rows = new List<__xxx__xxx___xx_xx___>();
            rows.AddRange(_xx_x_x____x_x___x__x_x(entries, _____x__xxxx_xxx_xx__));

            _xxx__x_x______x__x__xx_(rows);
        }
    }
}
