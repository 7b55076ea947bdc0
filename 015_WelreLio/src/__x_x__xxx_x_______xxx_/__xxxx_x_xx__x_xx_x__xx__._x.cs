namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class _xxx_x_xx_x_xx_x___x_x: WelreLio._xx_x_xx___xxxx_xxxxxx_x._x_x__x____x_x_xx_xx_x_
    {
        public _xxx_x_xx_x_xx_x___x_x()
        {
        }

        public void _______xx__x__x_xx____x_(string defaultLabel, params string[] otherLabels)
        {
            _x__xx__xx___xx__xxxx_x_ = new WelreLio.Widgets.StyledButton(defaultLabel);
            if (global::WelreLio.Common.PlatformInfo.IsWindows  ||
                global::WelreLio.Common.PlatformInfo.IsMac && System.Environment.OSVersion.Version.Major >= 14
            )
			{
				_x__xx__xx___xx__xxxx_x_.IsDefault = true;
			}
            ___xxx_x_xxx_x_x_x_xxxxx = new System.Action(() =>

            {
            SelectButton(_x__xx__xx___xx__xxxx_x_.Label);
        });
            _x__xx__xx___xx__xxxx_x_.Clicked += (object sender, System.EventArgs e) =>
            {
                SelectButton(_x__xx__xx___xx__xxxx_x_.Label);
            };
            var buttons = new Xwt.Button[otherLabels.Length];
            for (var i = 0;  i < buttons.Length; i++)
            {
                buttons[i] = new WelreLio.Widgets.StyledButton(otherLabels[i]);

                var label = buttons[i].Label;
                buttons[i].Clicked += (
                    object sender,
                    System.EventArgs e
                ) => SelectButton(label);
                __xx_xxxxx_x___xx__xxx.Add(buttons[i]);
            }
        }

        public virtual bool ______x__xxx_xx___x__xxx
        {
            get
            {
                return true;
            }
        }

        void SelectButton(string buttonLabel)
        {
            if (!______x__xxx_xx___x__xxx)
            {
                return;
            }



			___xx_xxx______xxx_xx_xx = buttonLabel;
			Close();
		}

	}
}
