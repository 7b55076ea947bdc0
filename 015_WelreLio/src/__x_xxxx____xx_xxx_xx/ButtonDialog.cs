/*
 * Builds a dialog that closes when one of its buttons is chosen and records that button's label in
 * _xxxxx___x_xxx__xxx_xx_. SetButtons makes one default button plus one button per extra label.
 * Every click, and the delegate stored in ___x__x__xxx__x_x_xxx_xx, goes through OnButtonChosen,
 * which does nothing when CanClose is false.
 */
using System;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public class ButtonDialog : _xxx_xx_x_x_xxxxxxx__x__
    {
        public ButtonDialog()
        {
        }

		public void SetButtons(string defaultLabel, params string[] otherLabels)
		{
			__xxxx___xxx__xxx_x_x_x_ = new _x_xx__xxxxxx_x_x_x_xx_x(defaultLabel);

			// IsDefault is set only when the first flag holds, or when the second flag holds and
			// the OS major version is at least 14.
			if
			(
				WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__ ||

				(
					WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx &&

					System.Environment.OSVersion.Version.Major >= 14
				)
			)
			{
				__xxxx___xxx__xxx_x_x_x_.IsDefault = true;
			}
			
			___x__x__xxx__x_x_xxx_xx = () => OnButtonChosen(__xxxx___xxx__xxx_x_x_x_.Label);
			__xxxx___xxx__xxx_x_x_x_.Clicked += delegate
			{
				OnButtonChosen(__xxxx___xxx__xxx_x_x_x_.Label);
			};

			var buttons = new Xwt.Button[otherLabels.Length];

			for (int i = 0; i < buttons.Length; ++i)
			{
				buttons[i] = new _x_xx__xxxxxx_x_x_x_xx_x(otherLabels[i]);
				// The label is copied into a per-iteration local so that each delegate reports its
				// own button's label.
				string buttonLabel = buttons[i].Label;

				buttons[i].Clicked += delegate
				{
					OnButtonChosen(buttonLabel);
				};

				__x___x___x_xxx_x_xx_xx_.Add(buttons[i]);
			}
		}

		public virtual bool CanClose
		{
			get
			{
				return true;
			}
		}

		void OnButtonChosen(string label)
		{
			if (!CanClose)
			{
				return;
			}

			_xxxxx___x_xxx__xxx_xx_ = label;
			Close();
		}
	}
}
