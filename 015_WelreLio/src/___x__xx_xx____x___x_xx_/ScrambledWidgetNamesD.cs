// Joins: the dialog widgets and window base of this folder, declared nowhere under these names. The built copy of the
// button dialog ____xx_____xx___xx__x_xx.cs, _x_x_x_________xx_____x/__xx__x__x_xx__x_x__xxx_.cs,
// names its base and button there (the dialog base _x_x__x____x_x_xx_xx_x_, StyledButton).
// (That dialog base, _xx_x_xx___xxxx_xxxxxx_x/_x_x__x____x_x_xx_xx_x_.cs, is Dialogs/DialogBase.cs under other names: the
// name points at DialogBase.)
global using __x_xxx__x_x__x____x_ = WelreLio.Dialogs.DialogBase;
