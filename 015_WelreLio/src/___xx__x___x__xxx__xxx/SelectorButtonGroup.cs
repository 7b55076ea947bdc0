/*
 * Creates count SelectorButtons owned by this group and marks the one at selectedIndex selected
 * and the rest normal. An out-of-range index leaves none selected, and a count of zero or less
 * yields an empty list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class SelectorButtonGroup {
		public List<SelectorButton> Buttons = new List<SelectorButton>();


		public SelectorButtonGroup(int count, int selectedIndex) {
			for (int i = 0; i < count; i++) {
				SelectorButton button = new SelectorButton(this);
				if (i == selectedIndex) {
					button.State = SelectorButtonState.____x_x_____xxx_xxx_x_xx;
				} else {
					button.State = SelectorButtonState.___x__x__x_xx_xx_xx;
				}
				Buttons.Add(button);
			}
		}
	}
}
