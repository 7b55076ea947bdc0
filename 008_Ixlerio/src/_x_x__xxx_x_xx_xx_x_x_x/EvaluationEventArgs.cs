/*
 * Event data for one evaluation result: a source, an index range, primary and completion flags, a
 * state value and a span snapshot, all set once and exposed as readonly fields.
 */
using System;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public class EvaluationEventArgs : EventArgs
    {

        public readonly int StartIndex;
        public readonly int EndIndex;
        public readonly bool IsPrimary;
        public readonly bool IsComplete;
        public readonly SpanSnapshot Span;
        public readonly ____x__xxxx______xx_xxx State;
        public readonly _x___x___xx___xx__xxx_x_ Source;



        /// <summary>
        /// Each argument is stored as given, with no null or range checks, so StartIndex is not
        /// forced to be at or below EndIndex.
        /// </summary>
        public EvaluationEventArgs(_x___x___xx___xx__xxx_x_ source, int startIndex, int endIndex, bool isPrimary, bool isComplete, ____x__xxxx______xx_xxx state, SpanSnapshot span)
        {
            Source = source;
            StartIndex = startIndex;
            EndIndex = endIndex;
            IsPrimary = isPrimary;
            IsComplete = isComplete;
            State = state;
            Span = span;

        }

    }
}
