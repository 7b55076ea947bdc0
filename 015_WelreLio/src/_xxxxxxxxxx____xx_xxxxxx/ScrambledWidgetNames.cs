// Join: this folder's themed widgets under the scrambled names its files call them by (token alignment of
// AiQueryMessageBox.cs and its fellows against their readable twins, e.g. Dialogs/WebSearchDialog.cs); the classes
// are this folder's ThemedLabel.cs, ThemedButton.cs ... (same constructors).
global using ____x_x_xx_x_x_xxx__x__x = WelreLio._xxxxxxxxxx____xx_xxxxxx.ThemedLabel;
global using _x_x_xx__x_xxxx_x__xxxxx = WelreLio._xxxxxxxxxx____xx_xxxxxx.ThemedButton;
global using __x_xxxx_xx_xx___x__xx_ = WelreLio._xxxxxxxxxx____xx_xxxxxx.ThemedComboBox;
global using ___x__x_xxxx_____x__ = WelreLio._xxxxxxxxxx____xx_xxxxxx.ThemedCheckBox;
global using _xx_xx__xxxxxx_x__xxxxx = WelreLio._xxxxxxxxxx____xx_xxxxxx.ThemedListBox;
