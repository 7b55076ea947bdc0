/*
 * Carries a press position and button number, plus a Handled flag that starts false for handlers
 * to set.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class PointerPressEventArgs : EventArgs
	{
		public double X;

		public double Y;

		public int Button;

		public bool Handled;

		public PointerPressEventArgs(double x, double y, int button)
		{
			X = x;
			Y = y;
			Button = button;
			Handled = false;
		}
	}
}
