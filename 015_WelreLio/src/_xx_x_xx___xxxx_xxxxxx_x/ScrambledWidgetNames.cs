// Joins: the themed widgets and the window base that this folder's dialogs (NoticeDialog, its base
// ___xx_____xx_xx____x__ and _x_x__x____x_x_xx_xx_x_) name by scrambled names, declared nowhere under them, are the
// built WelreLio.Widgets.Styled* and WelreLio.BaseWindow (the readable twins DetailsDialog.cs, Dialogs/BaseDialog.cs
// use them at the same places: label with word wrap, dialog button, check box, combo box).
global using _xxxx_x___xx_xxxxx___xxx = WelreLio.Widgets.StyledLabel;
global using ______x_xx____x__x__xx_ = WelreLio.Widgets.StyledButton;
global using __x___x___xx______xxxx_x = WelreLio.Widgets.StyledCheckBox;
global using _x__x__x__xxxx____x_____ = WelreLio.Widgets.ThemedComboBox; // the combo box; its copy Widgets.StyledComboBox is listed out
// The spinner of this folder's progress window ___xx_xx___xx_____xxxxx.cs, declared nowhere under this name: its twin
// Dialogs/ProgressWindow.cs shows WelreLio.Widgets.BusySpinner at the same place.
