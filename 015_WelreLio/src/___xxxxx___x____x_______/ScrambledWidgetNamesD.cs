// Joins: the button and window base of this folder's dialogs (16 and 7 files), declared nowhere under these names. The built
// copy of the button dialog _xxx__x___xxx____xxx__x_.cs, _x_x_x_________xx_____x/__xx__x__x_xx__x_x__xxx_.cs,
// names them there: StyledButton and the dialog base _x_x__x____x_x_xx_xx_x_.
global using __x__x__x___x______xxxx_ = WelreLio.Widgets.StyledButton;
// (That dialog base, _xx_x_xx___xxxx_xxxxxx_x/_x_x__x____x_x_xx_xx_x_.cs, is Dialogs/DialogBase.cs under other names: the
// name points at DialogBase.)
global using ___x____x_____x_xxxxxx_ = WelreLio.Dialogs.DialogBase;
