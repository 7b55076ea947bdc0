// Join: the window base of each scrambled folder, declared nowhere under these names. Their subclasses' twins derive
// from BaseWindow (Preferences/PreferencesWindow.2.cs against ____x_xxx__xxx___x_x_/_x_xx____x___x_xxx_xxxx_.cs) or
// its other names (DialogWindowBase, BaseDialog); the blocking windows override the flag BaseWindow declares as
// ShouldBlockUI, as _xx_x_xx___xxxx_xxxxxx_x/___xxx____xx_xx_xx_xx_x_.cs does under another name.
global using __xxxxxx__xxxxx___x_x_xx = WelreLio.BaseWindow;
global using ___x__x_xx__xxx_x__x__ = WelreLio.BaseWindow;
global using _xx_xx_xx_x__x_x___x_xxx = WelreLio.BaseWindow;
global using _xxxxx_xxx_xxxx____x_x_ = WelreLio.BaseWindow;
global using ______x_xx___xx_x_xxxxx_ = WelreLio.BaseWindow;
// __x_x__xxx_x_______xxx_: UpgradePromptWindow, DataImportForm, the ITabbedWindow _x__x_x_xx_x_x_x____x_xx (blocking: ShouldBlockUI).
global using _x__x_x__x__xx___xx_xxx_ = WelreLio.BaseWindow;
// _xxxxxxxxxx____xx_xxxxxx: the base of that folder's dialog base ___xx_x_x_xxxxx__xxx_x_.cs (as its twin
// Dialogs/BaseDialog.cs, which derives from BaseWindow, names it).
global using _xxx___xxx_x__x__x_x_xx = WelreLio.BaseWindow;
