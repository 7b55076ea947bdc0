// Join: the text entry, slider and password entry of this folder's preferences window (__xxxx_xx_xxx_xxxx__xx.3.cs creates
// them, .cs binds them), declared nowhere under these names; the readable twins of the window name them SettingsTextEntry,
// SettingsSlider and SettingsPasswordEntry, declared nowhere either. The window and the other files of this folder that
// use them (____x___x_x___x__xxxxx_x.cs, _x___x_____x__x_xx___.cs ...) call only Xwt's own members on them (Text,
// ReadOnly, Password, PlaceholderText, MinimumValue, MaximumValue, StepIncrement, Value, ValueChanged), so they stand for
// Xwt's widgets.
global using ______x___x_x_xx__xx___x = Xwt.TextEntry;
global using ___x___xx____xx_xxxxx_x_ = Xwt.HSlider;
global using _xxx__x__x__x_x__x_xx_x = Xwt.PasswordEntry;
// The check box and combo box the window's row helpers make (.2's CreateSettingCheckBox and CreateComboBox; SettingsCheckBox
// in the readable twin) stand under the same names in _xxxxx__x___xx_x_xx__x_.cs, a copy of Dialogs/ExportOptionsDialog.cs,
// which names them ThemedCheckBox and ThemedComboBox at those places: the built themed widgets.
global using __xx___xx_xx__xxxxxx = WelreLio.Widgets.ThemedCheckBox;
global using __xxx___xx_x__x__xx_xx = WelreLio.Widgets.ThemedComboBox;
