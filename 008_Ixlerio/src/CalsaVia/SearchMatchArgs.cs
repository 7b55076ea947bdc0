/*
 * Event data for a search match at a single position or over a span. The constructor is private,
 * so instances come only from the two factories. AtPosition sets Start and End equal, which makes
 * IsRange false, and ForRange always sets MatchIndex to 0.
 */
using System;

namespace CalsaVia
{
    public class SearchMatchArgs : EventArgs
    {
        public readonly __xxx_x___x__xxx__x_x_xx Start;
        public readonly int MatchIndex;
        public readonly __xxx_x___x__xxx__x_x_xx End;

        public bool IsRange
        {
            // Depends only on the == and != operators of the position type, so a ForRange call
            // with equal ends also reports false.
            get { return End != Start; }
        }

        SearchMatchArgs(__xxx_x___x__xxx__x_x_xx start, __xxx_x___x__xxx__x_x_xx end, int matchIndex)
        {
            Start = start;
            End = end;
            MatchIndex = matchIndex;
        }

        public static SearchMatchArgs AtPosition(__xxx_x___x__xxx__x_x_xx position, int matchIndex)
        {
            return new SearchMatchArgs(position, position, matchIndex);
        }

        public static SearchMatchArgs ForRange(__xxx_x___x__xxx__x_x_xx start,
                                                          __xxx_x___x__xxx__x_x_xx end)
        {
            return new SearchMatchArgs(start, end, 0);
        }
    }

}
