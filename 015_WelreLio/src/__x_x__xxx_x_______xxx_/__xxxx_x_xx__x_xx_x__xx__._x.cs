/*
 * Lets the user pick one of several labelled buttons: the chosen label goes into
 * _xx__xxxx___x_xxxxxxx_xx and the window closes. _______xx__x__x_xx____x_ must run first to
 * create the buttons. The default button is reached by its Clicked event and by the action stored
 * in _xxx__xx____xx___xx_xx__. Each other button is reached by its own Clicked handler. Every path
 * goes through SelectButton.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class _xxx_x_xx_x_xx_x___x_x: _x__x_x__x__xx___xx_xxx_
    {
        public _xxx_x_xx_x_xx_x___x_x()
        {
        }

        /// <summary>
        /// The default button is stored in __xx__x__xx____xx__xxx, and only the other buttons are
        /// added to __xxx_xxxxxxxx_xxx___x__ here. With an empty otherLabels, the default button is
        /// the only one created.
        /// </summary>
        public void _______xx__x__x_xx____x_(string defaultLabel, params string[] otherLabels)
        {
            __xx__x__xx____xx__xxx = new ____xx_xxxxxx_____xxxxx(defaultLabel);
            // IsDefault is set when the first flag is true, or when the second flag is true and
            // the OS major version is 14 or higher.
            if (WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__._xxx_x__x____xxxx______x  ||
                WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__._xx__xx_x____x___x_xxx__ && System.Environment.OSVersion.Version.Major >= 14
            )
			{
				__xx__x__xx____xx__xxx.IsDefault = true;
			}
            _xxx__xx____xx___xx_xx__ = new System.Action(() =>

            {
            SelectButton(__xx__x__xx____xx__xxx.Label);
        });
            __xx__x__xx____xx__xxx.Clicked += (object sender, System.EventArgs e) =>
            {
                SelectButton(__xx__x__xx____xx__xxx.Label);
            };
            var buttons = new Xwt.Button[otherLabels.Length];
            for (var i = 0;  i < buttons.Length; i++)
            {
                buttons[i] = new ____xx_xxxxxx_____xxxxx(otherLabels[i]);

                // The label is copied into a local inside the loop so that each handler keeps its
                // own button's label. The handler does not capture the loop index.
                var label = buttons[i].Label;
                buttons[i].Clicked += (
                    object sender,
                    System.EventArgs e
                ) => SelectButton(label);
                __xxx_xxxxxxxx_xxx___x__.Add(buttons[i]);
            }
        }

        /// <summary>
        /// Acts as a gate for SelectButton. Here it always returns true, and a subclass can
        /// override it to return false so clicks neither record a label nor close the window.
        /// </summary>
        public virtual bool ______x__xxx_xx___x__xxx
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// When the gate allows it, records the clicked label as the result and then closes the
        /// window. When it doesn't, the click is ignored and the window stays open.
        /// </summary>
        void SelectButton(string buttonLabel)
        {
            if (!______x__xxx_xx___x__xxx)
            {
                return;
            }



			_xx__xxxx___x_xxxxxxx_xx = buttonLabel;
			Close();
		}

	}
}
