// Joins: the label and button of this folder's dialogs (41 and 23 files), declared nowhere under these names. Token
// alignment of the notice dialog __x___x__x__xxx_x_xxxx_x.cs with its built twin _xx_x_xx___xxxx_xxxxxx_x/NoticeDialog.cs
// (91%) and of the button dialog _x_xxx_xx_____x____x___x.cs with _x_x_x_________xx_____x/__xx__x__x_xx__x_x__xxx_.cs (90%)
// names them the built WelreLio.Widgets.StyledLabel and StyledButton.
global using _x_xx__xx_x__xxx_xx_x_x = WelreLio.Widgets.StyledLabel;
global using __x_xx___xx_x___x__x_xx_ = WelreLio.Widgets.StyledButton;
