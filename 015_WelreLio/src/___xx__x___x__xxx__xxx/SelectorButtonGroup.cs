using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class SelectorButtonGroup {
		public List<SelectorButton> Buttons = new List<SelectorButton>();


		public SelectorButtonGroup(int count, int selectedIndex) {
			for (int i = 0; i < count; i++) {
				SelectorButton button = new SelectorButton(this);
				if (i == selectedIndex) {
					button.State = _xx_xx_xx_xx__xx_xx_x_x_.____x_x_____xxx_xxx_x_xx;
				} else {
					button.State = _xx_xx_xx_xx__xx_xx_x_x_.___x__x__x_xx_xx_xx;
				}
				Buttons.Add(button);
			}
		}
	}
}
