// Joins: the label and button of this folder's dialogs (41 and 23 files), declared nowhere under these names. The
// built twins of the notice dialog __x___x__x__xxx_x_xxxx_x.cs (_xx_x_xx___xxxx_xxxxxx_x/NoticeDialog.cs)
// and of the button dialog _x_xxx_xx_____x____x___x.cs (_x_x_x_________xx_____x/__xx__x__x_xx__x_x__xxx_.cs)
// name them the built WelreLio.Widgets.StyledLabel and StyledButton.
global using _x_xx__xx_x__xxx_xx_x_x = WelreLio.Widgets.StyledLabel;
global using __x_xx___xx_x___x__x_xx_ = WelreLio.Widgets.StyledButton;
