// Join: the dialogs of this folder name their base, label, entry and button with scrambled names declared nowhere;
// align.py pairs ActivationDialog.cs with its readable twin Licensing/LicenseActivationDialog.cs (96% of tokens), which
// names them BaseDialog, DialogLabel, DialogTextEntry and DialogButton at the same places.
global using _xx__x___xxxx_xxxx__x = WelreLio.Dialogs.BaseDialog;
global using __x_xx_x_x__xxxxxxxx___x = WelreLio.DialogLabel;
global using ____x_x_____xxx_xx_xx___ = WelreLio.DialogTextEntry;
global using ___x__xxxx_x_x___xxx_xx_ = Xwt.DialogButton;
