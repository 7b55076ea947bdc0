// Stand-in for the Xwt UI toolkit (headless): easing curves of animations (the project imports Xwt.Motion).
using System;

namespace Xwt.Motion
{
	public class Easing
	{
		readonly Func<double, double> func;

		public Easing (Func<double, double> func)
		{
			this.func = func;
		}

		public double Func (double t) => func (t);

		public static readonly Easing Linear = new Easing (t => t);
	}
}
