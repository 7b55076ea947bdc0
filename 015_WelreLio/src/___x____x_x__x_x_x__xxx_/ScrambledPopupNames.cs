// Join: the popups of this folder (RoundedPopupWindow, ItemContentPopup, SplashWindow ...) derive from this name and
// override DismissOutsideThisRect, DoNotDismissInsideRects and CanClose (SliderPopup, _x_x_xxxx_x__x___xxx_x_x.*), the
// members that WelreLio.UI.MenuPopup (src/Ui/MenuPopup.xwt.cs) declares, with the same constructor (Widget owner).
global using __xx_x___xxxxxxxx_x_x_x = WelreLio.UI.MenuPopup;
