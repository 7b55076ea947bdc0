using System;
using WelreLio._xxx____x_xx____xx_______x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLioClient;
using WelreLioCore._xx____x__x_xxx_x_x_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _x_xxx_xx_____x____x___x: _xxx__xxx___xx___x_xxx
	{
		public virtual bool __x_xxxx_____xxxx____x__ => true;

		public _x_xxx_xx_____x____x___x()
		{
		}

		public void _xx_xx_xx__x__xx______xx(string defaultLabel, params string[] otherLabels)
		{
			_x__xx__xx___xx__xxxx_x_ = new _xxxx__xx_xx_x__x_x____x(defaultLabel);
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x._x___xxx_xx_x____x_ || (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.__x_xxxxxxxxx_x___xx_xxx && Environment.OSVersion.Version.Major >= 14))
			{
				_x__xx__xx___xx__xxxx_x_.IsDefault = true;
			}
			___xxx_x_xxx_x_x_x_xxxxx = delegate
			{
				CloseWithResult(_x__xx__xx___xx__xxxx_x_.Label);
			};
			_x__xx__xx___xx__xxxx_x_.Clicked += delegate
			{
				CloseWithResult(_x__xx__xx___xx__xxxx_x_.Label);
			};
			Xwt.Button[] array = new Xwt.Button[otherLabels.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new _xxxx__xx_xx_x__x_x____x(otherLabels[i]);
				string label = array[i].Label;
				array[i].Clicked += delegate
				{
					CloseWithResult(label);
				};
				__xx_xxxxx_x___xx__xxx.Add(array[i]);
			}
		}

		private void CloseWithResult(string result)
		{
			if (__x_xxxx_____xxxx____x__)
			{
				___xx_xxx______xxx_xx_xx = result;
				Close();
			}
		}
	}
}
