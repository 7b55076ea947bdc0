/*
 * Event data that carries one item, set once in the constructor and read-only to handlers
 * afterward.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_ {
	using System;
	using WelreLio._x__x__xx_______xxxxx__x;

	public class AutomationEventArgs : EventArgs {
		public ___xx_x___x_x_xx_xx_x_x Item { get; private set; }

		public AutomationEventArgs(___xx_x___x_x_xx_xx_x_x item) {
			Item = item;
		}
	}
}
