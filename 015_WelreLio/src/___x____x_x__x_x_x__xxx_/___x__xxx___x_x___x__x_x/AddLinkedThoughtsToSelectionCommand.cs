/*
 * Builds its text from how many thought ids the shared lookup currently returns, and on execution
 * passes that same list on with true. Each of the three methods runs the lookup again, so nothing
 * is kept between the text calls and execution.
 */
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Notes.AddLinkedThoughtsToSelection")]
    public class AddLinkedThoughtsToSelectionCommand : _x____xx_x_____x_x___xx_
    {
        /// <summary>
        /// The id count drives the wording; the second GetText argument is 0 here and 1 in the next
        /// method.
        /// </summary>
        public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context)
        {
            _x_x_x__x_xxxx_xxxx_x_(out List<Guid> thoughtIds);
            return _x___xx__x_____x__xxxxxx.GetText(__xxxxx_x__x_______xx_(thoughtIds.Count, null), 0, false);
        }

        public override string __x__x____xx_xxxx_xxx_x(_xx___xxxx_xx_x___x____ context)
        {
            _x_x_x__x_xxxx_xxxx_x_(out List<Guid> thoughtIds);
            return _x___xx__x_____x__xxxxxx.GetText(__xxxxx_x__x_______xx_(thoughtIds.Count, null), 1, false);
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx commandContext)
        {
            _x_x_x__x_xxxx_xxxx_x_(out List<Guid> thoughtIds);
            _xxxxxxx_x__xxxx___xx.__x_x___xx_x_x____x__x._xxx__x___x_x_x_xxx_xx(thoughtIds, true);
        }
    }
}
