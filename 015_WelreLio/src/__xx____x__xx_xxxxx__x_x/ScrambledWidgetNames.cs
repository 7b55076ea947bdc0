// Join: this folder's themed widgets (declared nowhere): their users, set against the readable twins, pair
// them with ThemedLabel (19 files), ThemedButton (13), ThemedCheckBox (10) and ThemedComboBox (10); this folder holds no
// copy of them, so they name the built ones of WelreLio.Desktop (same constructors).
global using __xx____x__x_x_xx___x_ = WelreLio.Widgets.ThemedLabel; // the label; its copy Desktop.ThemedLabel is listed out
global using ___xx__x_xxx_xx_x_x_xx_x = WelreLio.___xxxxx___x____x_______.CustomButton; // the button; its copy Desktop.ThemedButton is listed out
global using __xx_x_x__x__x_x___xxx_ = WelreLio.Widgets.ThemedCheckBox; // the check box; its copy Desktop.ThemedCheckBox is listed out
global using ______xx_xx_x____x_x_xxx = WelreLio.Widgets.ThemedComboBox; // the combo box; its copy Desktop.ThemedComboBox is listed out
// Its text entry __xxx__x_xx______xxx_x_ (5 files, parameterless): its users' readable twins
// pair it with StyledTextEntry (4 places): the built one of _xxxxx_xx____x___x_____.
