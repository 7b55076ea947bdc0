// Join: this folder's dialog label, entry and button (_xxxx__xxx_xx_____xxx_, _x_xx_xxxx___x_xxx___xxx,
// ___x___xx_xxx_xx_x__x__x; declared nowhere, used in some twenty files of the folder).
// LicenseActivationWindow.cs, set against its readable twin Licensing/LicenseActivationDialog.cs, pairs them with DialogLabel,
// DialogTextEntry and DialogButton at the same places; they name the built ones, as the dialogs of
// _xxxxxx_x_x_____x______ do (ScrambledDialogNames.cs).
global using _xxxx__xxx_xx_____xxx_ = WelreLio.DialogLabel;
global using _x_xx_xxxx___x_xxx___xxx = WelreLio.DialogTextEntry;
global using ___x___xx_xxx_xx_x__x__x = Xwt.DialogButton;
