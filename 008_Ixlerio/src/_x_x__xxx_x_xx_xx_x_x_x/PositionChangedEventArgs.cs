/*
 * Event data for a position that either moved from an original to a current value or was shifted
 * by an offset. The private constructor leaves the two factory methods as the only way to build
 * one, and each fills one of those two forms.
 */
using System;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public class PositionChangedEventArgs : EventArgs
    {
	    public readonly _xxx_xx__x__xx__xxxx Original;
	    public readonly int Offset;
	    public readonly _xxx_xx__x__xx__xxxx Current;

        /// <summary>
        /// Returns true if the current position differs from the original one
        /// </summary>
        public bool HasChanged => Current != Original;

        private PositionChangedEventArgs(
	        _xxx_xx__x__xx__xxxx original,
	        _xxx_xx__x__xx__xxxx current, 
	        int offset)
        {
	        Original = original;
	        Current = current;
	        Offset = offset;
        }

        /// <summary>
        /// Offset form: Original and Current are the same position, so HasChanged is false and only
        /// Offset carries the change.
        /// </summary>
        public static PositionChangedEventArgs FromOffset(_xxx_xx__x__xx__xxxx
	        position, int offset)
        {
            return new PositionChangedEventArgs(position, position, offset);
        }
        /// <summary>
        /// Change form: Offset is always 0, and HasChanged follows the position type's own
        /// inequality operator.
        /// </summary>
        public static PositionChangedEventArgs FromChange(_xxx_xx__x__xx__xxxx
	        original, _xxx_xx__x__xx__xxxx current)
        {
            return new PositionChangedEventArgs(original, current, 0);

        }

    }
}
