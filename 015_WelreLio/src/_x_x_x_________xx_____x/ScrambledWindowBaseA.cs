// Joins: the window base and widgets of this folder, declared nowhere under these names. AuthenticatingWindow.cs is a copy
// of DesktopUI/BusyWindow.cs and of _xx_x_xx___xxxx_xxxxxx_x/___xx_xx___xx_____xxxxx.cs, which name
// them at the same places (UIWindow = the dialog base _x_x__x____x_x_xx_xx_x_ on WelreLio.BaseWindow; UILabel = AppLabel, whose twin StyledLabel is built;
// UISpinner = BusySpinner). __xx__x__x_xx__x_x__xxx_.cs is a copy of _xx_x_xx___xxxx_xxxxxx_x/___xx_____xx_xx____x__.cs,
// which names the base _x_x__x____x_x_xx_xx_x_ and the button ______x_xx____x__x__xx_ (StyledButton) there.
// (That dialog base, _xx_x_xx___xxxx_xxxxxx_x/_x_x__x____x_x_xx_xx_x_.cs, is Dialogs/DialogBase.cs under other names: the
// name points at DialogBase.)
global using _xxx__xxx___xx___x_xxx = WelreLio.Dialogs.DialogBase;
global using __xx_xx___xx_xx__xx___ = WelreLio.Widgets.StyledLabel;
global using _xxxx__xx_xx_x__x_x____x = WelreLio.Widgets.StyledButton;
