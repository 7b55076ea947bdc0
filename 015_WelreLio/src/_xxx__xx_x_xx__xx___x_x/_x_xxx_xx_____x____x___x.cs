/*
 * Builds the button row of a dialog whose result is the label of the button that closed it.
 * _xx_xx_xx__x__xx______xx creates the default button from its first argument and one more button
 * per extra label. The click handlers and the __x_____xxx_x_x_____xxx_ delegate all go through
 * CloseWithResult, which stores the label and closes only while the overridable
 * __x_xxxx_____xxxx____x__ is true.
 */
using System;
using WelreLio._xxx____x_xx____xx_______x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLioClient;
using WelreLioCore._xx____x__x_xxx_x_x_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _x_xxx_xx_____x____x___x: __xxxx_xx_x__x___x_x_xx
	{
		public virtual bool __x_xxxx_____xxxx____x__ => true;

		public _x_xxx_xx_____x____x___x()
		{
		}

		public void _xx_xx_xx__x__xx______xx(string defaultLabel, params string[] otherLabels)
		{
			__xxx_x__xxx_xxx_x_x_x = new __x_xx___xx_x___x__x_xx_(defaultLabel);
			// The default button is marked IsDefault when the first static flag is set, or when
			// the second is set and the OS major version is at least 14.
			if (WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxxxxxxxxx_x___x__xx__x._xxxx__xx__xxx_xx_xx___ || (WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxxxxxxxxx_x___x__xx__x._xxx__x__xxxxxx_xxx__x__ && Environment.OSVersion.Version.Major >= 14))
			{
				__xxx_x__xxx_xxx_x_x_x.IsDefault = true;
			}
			__x_____xxx_x_x_____xxx_ = delegate
			{
				CloseWithResult(__xxx_x__xxx_xxx_x_x_x.Label);
			};
			__xxx_x__xxx_xxx_x_x_x.Clicked += delegate
			{
				CloseWithResult(__xxx_x__xxx_xxx_x_x_x.Label);
			};
			Xwt.Button[] array = new Xwt.Button[otherLabels.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new __x_xx___xx_x___x__x_xx_(otherLabels[i]);
				// The label is copied into a per-iteration local so that each handler closes with
				// its own button's label and not with a shared loop index.
				string label = array[i].Label;
				array[i].Clicked += delegate
				{
					CloseWithResult(label);
				};
				__x_x______x__xxxxxxxxxx.Add(array[i]);
			}
		}

		private void CloseWithResult(string result)
		{
			// When an override returns false, clicks neither set a result nor close the dialog.
			if (__x_xxxx_____xxxx____x__)
			{
				___xxx_x___xx____x____x = result;
				Close();
			}
		}
	}
}
