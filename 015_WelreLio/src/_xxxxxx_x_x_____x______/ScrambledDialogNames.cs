// Join: the dialogs of this folder name their base, label, entry and button with scrambled names declared nowhere;
// ActivationDialog.cs's readable twin Licensing/LicenseActivationDialog.cs
// names them BaseDialog, DialogLabel, DialogTextEntry and DialogButton at the same places.
global using __x_xx_x_x__xxxxxxxx___x = WelreLio.DialogLabel;
global using ____x_x_____xxx_xx_xx___ = WelreLio.DialogTextEntry;
global using ___x__xxxx_x_x___xxx_xx_ = Xwt.DialogButton;
// The dialog base of ShareDialog, OpenCacheDialog, NewVersionDialog and DetailsDialog: its callers set Title and Content,
// call __x_x__xx__xx__xxx_x_xx_(firstLabel, otherLabels) (which these callers call SetButtons) and run it with a parent
// window (___xxxx_x_x_xx__x_____x.cs), the members of the built WelreLio.Desktop.DialogBase.
global using _x_xx____x_xxx_____xxx__ = WelreLio.Desktop.DialogBase;
// The check box of this folder's dialogs and windows: its readable twins name it ThemedCheckBox (Desktop/WhatsNewPopup.cs
// against ChangeLogWindow.cs), or SettingsCheckBox, WrappingCheckBox, AppCheckBox, each a themed Xwt check box; the built
// one of these is WelreLio.Widgets.ThemedCheckBox (the global alias ThemedCheckBox), with the () and (label) constructors used.
global using _xx____xxx_xx_x_x_xxxx_x = WelreLio.Widgets.ThemedCheckBox;
