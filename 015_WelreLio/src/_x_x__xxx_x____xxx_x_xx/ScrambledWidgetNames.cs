// Join: this folder's label, button and check box (declared nowhere; 21, 14 and 8 files): their users, set
// against the readable twins, pair them with ThemedLabel, StyledButton and ThemedCheckBox; this folder holds no copy of
// them, so they name the built WelreLio.Desktop.ThemedLabel, WelreLio.Widgets.StyledButton, WelreLio.Desktop.ThemedCheckBox.
global using ___x__xx___xx__x_xx__x__ = WelreLio.Widgets.ThemedLabel; // the label; its copy Desktop.ThemedLabel is listed out
// (The button's name is not joined: every file that uses it is listed out.)
// Its combo box _xxxxxx__x__x__xxxxxxx__ (6 files, declared nowhere; assigned to ComboBox fields): WebSearchDialog.cs,
// set against its readable twins Dialogs/WebSearchDialog.cs and Desktop/SearchWebDialog.cs, pairs it with
// ThemedComboBox; it names the built WelreLio.Desktop.ThemedComboBox (same parameterless constructor).
// Its text entry __x_x_x_xxxxx_____xxxxxx (12 uses, parameterless; name, e-mail, file and search entries):
// WebSearchDialog.cs, set against Dialogs/WebSearchDialog.cs, pairs it with ThemedTextEntry; it names the same StyledTextEntry.
