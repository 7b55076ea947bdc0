// Joins: the window base and two widgets of this folder, declared nowhere under these names. AuthenticatingWindow.cs
// is a copy of DesktopUI/BusyWindow.cs (align.py: 95% alike), which names them at the same places UIWindow, UILabel and
// UISpinner (Widgets/WidgetNamespaces.cs: WelreLio.BaseWindow, AppLabel, BusySpinner).
global using _xxx__xxx___xx___x_xxx = WelreLio.BaseWindow;
global using __xx_xx___xx_xx__xx___ = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppLabel;
global using __x__x__x_x_xxx_xx__xx__ = WelreLio.Widgets.BusySpinner;
