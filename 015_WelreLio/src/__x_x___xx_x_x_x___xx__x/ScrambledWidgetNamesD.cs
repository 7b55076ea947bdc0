// Join: the button of this folder's dialogs (8 files), declared nowhere under this name. Token alignment of the button
// dialog _x_x_xx__x__x_x___x__x.cs with the built _x_x_x_________xx_____x/__xx__x__x_xx__x_x__xxx_.cs (95%) names it
// StyledButton there.
global using _xx__x___x__x_x__x__x_xx = WelreLio.Widgets.StyledButton;
