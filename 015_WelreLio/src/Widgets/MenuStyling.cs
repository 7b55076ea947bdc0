// Gap: the menu item styler that the checked menu items call when they are made (Widgets/ThemedCheckBoxMenuItem.cs names
// it MenuStyling, Controls/StyledCheckBoxMenuItem.cs MenuItemStyler); declared
// nowhere. It gives the item the host's light or dark menu style, as the themed controls get theirs (UiPlatform.SetStyle).
global using MenuItemStyler = WelreLio.Widgets.MenuStyling;
using Xwt;

namespace WelreLio.Widgets
{
	internal static class MenuStyling
	{
		public const string LightStyle = "MenuItem";

		public const string DarkStyle = "MenuItemDark";

		public static void Apply(MenuItem item)
		{
			DesktopIntegration.Native.SetMenuItemStyle(item, DesktopApp.IsDarkMode ? DarkStyle : LightStyle);
		}
	}
}
