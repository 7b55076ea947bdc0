// Join: the label this folder's files build from nothing or a text (23 files, declared nowhere): their readable
// twins pair it with ThemedLabel; this folder holds no label of its own, so it names the built
// WelreLio.Desktop.ThemedLabel (same constructors).
global using _x____xxx__x_x__x__x_xx = WelreLio.Widgets.ThemedLabel; // the label; its copy Desktop.ThemedLabel is listed out
// Its button _x____x__x_x__xxx____x_ (14 files, built from a label): __x_____x_xxxx__xxxx____.cs, set against its
// readable twin Views/LicenseActivationWindow.cs, pairs it with AppButton, which stands only in _x_xx_xxxxxxx__xxxx__x__
// (same constructors: none, the label, an image).
global using _x____x__x_x__xxx____x_ = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppButton;
// Its text entry _xxx__xx_xxxxx_____x_x_ (5 files, assigned to TextEntry fields): the readable twins pair it with AppTextEntry,
// declared nowhere, the plain themed entry of the other folders: StyledTextEntry.
global using _xxx__xx_xxxxx_____x_x_ = WelreLio._xxxxx_xx____x___x_____.StyledTextEntry;
// Its check box __x__x_x_____xx____x___ (6 files, built from a label): the readable twin of FilterToggleWindow.cs,
// Desktop/EventIgnoreWindow.cs, names it ThemedCheckBox at the same place (same constructor: the label).
global using __x__x_x_____xx____x___ = WelreLio.Widgets.ThemedCheckBox;
// Its dialog base _x_x___xxx____xxx_xxxx__ (FilterToggleWindow.cs, Program.cs): the same readable twin derives from the
// message dialog that its callers give a title, content and buttons (SetButtons) and run with a parent window (RunModal),
// whose result is the chosen button's label: the members of the built WelreLio.Dialogs.DialogBase.
global using _x_x___xxx____xxx_xxxx__ = WelreLio.Dialogs.DialogBase;
