/*
 * Holds the parameters of one timed transition: its kind, the start tick, a duration, either a
 * pair of numbers or a pair of rectangles, and optional callbacks for completion and for each
 * step. Each constructor fills only one pair, so the other pair keeps its default values.
 */
using System;
using Xwt.Drawing;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
	public class _xxx_x__xxxxxx_xx_x____x {
		public enum __x_xx_x____x___x_xxxx_x {
			__xxx_xx_x_xxx____x__,
			____xxx__xxxxx_xxx_xx,
			__x_x__x_xx__x_x_xxxxxx,
			_x___x__xxx_x_x___xxx__x}

		public __x_xx_x____x___x_xxxx_x __xx____x_x___x_xx_____;
		public int _xxx___x____xx_x_x_xx__x;
		public int _x_xxx__xx___xx_xxxxx_x_;
		public double _xx_x_xx__xx___xx_xx_xx;
		public double _x_x__xx_x_xxx_x___;
		public Xwt.Rectangle _x___xx_xxx___xx_____x__;
		public Xwt.Rectangle ___xxx_xxxx_x______xxx__;
		public Action __xx___xxxx_x__xxxx___x_;
		public Action<object> __xxxxxxx_xx_xxx____xx_;
		public _xxx_x__xxxxxx_xx_x____x(__x_xx_x____x___x_xxxx_x kind, int duration, double startValue, double endValue, Action onCompleted = null, Action<object> onStep = null) {
			__xx____x_x___x_xx_____ = kind;
			// Environment.TickCount counts milliseconds since system start and wraps around, and
			// an elapsed time taken by subtraction in unchecked arithmetic stays correct across
			// the wrap.
			_xxx___x____xx_x_x_xx__x = Environment.TickCount;
			_x_xxx__xx___xx_xxxxx_x_ = duration;
			// The start value goes into _x_x__xx_x_xxx_x___ and the end value into
			// _xx_x_xx__xx___xx_xx_xx, the reverse of their declaration order.
			_x_x__xx_x_xxx_x___ = startValue;
			_xx_x_xx__xx___xx_xx_xx = endValue;
			__xx___xxxx_x__xxxx___x_ = onCompleted;
			__xxxxxxx_xx_xxx____xx_ = onStep;
		}
		public _xxx_x__xxxxxx_xx_x____x(__x_xx_x____x___x_xxxx_x kind, int duration, Xwt.Rectangle startRect, Xwt.Rectangle endRect, Action onCompleted = null, Action<object> onStep = null) {
			__xx____x_x___x_xx_____ = kind;
			_xxx___x____xx_x_x_xx__x = Environment.TickCount;
			_x_xxx__xx___xx_xxxxx_x_ = duration;
			// In the same way, startRect goes into ___xxx_xxxx_x______xxx__ and endRect into
			// _x___xx_xxx___xx_____x__.
			___xxx_xxxx_x______xxx__ = startRect;
			_x___xx_xxx___xx_____x__ = endRect;
			__xx___xxxx_x__xxxx___x_ = onCompleted;
			__xxxxxxx_xx_xxx____xx_ = onStep;
		}
	}
}
