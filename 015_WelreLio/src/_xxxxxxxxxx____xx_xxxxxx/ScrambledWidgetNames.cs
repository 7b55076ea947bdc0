// Join: this folder's themed widgets under the scrambled names its files call them by (as the readable twins
// of AiQueryMessageBox.cs and its fellows, e.g. Dialogs/WebSearchDialog.cs, name them); the classes
// are the Widgets/ ThemedLabel.cs, ThemedButton.cs ... (same constructors; this folder's copies of them are listed out).
global using ____x_x_xx_x_x_xxx__x__x = WelreLio.Widgets.ThemedLabel; // the label; its copy in this folder is listed out
global using _x_x_xx__x_xxxx_x__xxxxx = WelreLio.___xxxxx___x____x_______.CustomButton; // the button; its copy in this folder is listed out
global using __x_xxxx_xx_xx___x__xx_ = WelreLio.Widgets.ThemedComboBox; // the combo box; its copy _xxxxxxxxxx____xx_xxxxxx.ThemedComboBox is listed out
global using ___x__x_xxxx_____x__ = WelreLio.Widgets.ThemedCheckBox; // the check box; its copy in this folder is listed out
global using _xx_xx__xxxxxx_x__xxxxx = WelreLio.Widgets.ThemedListBox;
// The themed text entry: _____xx_xxxx______xx_xx stands where the twins put StyledTextEntry (JobSearchDialog.cs against
// Desktop/FindReplaceView.cs) and ThemedTextEntry (AiQueryMessageBox.cs against Desktop/SearchWebDialog.cs); the class is
// StyledTextEntry of _xxxxx_xx____x___x_____, which Dialogs/LinkDialog.cs and Desktop/FindReplaceView.cs name unqualified.
global using _____xx_xxxx______xx_xx = WelreLio._xxxxx_xx____x___x_____.StyledTextEntry;
global using StyledTextEntry = WelreLio._xxxxx_xx____x___x_____.StyledTextEntry;
// ThemedTextEntry, declared nowhere, is the same entry (Linking/WebLinkDialog.cs has it where its twin Dialogs/LinkDialog.cs has StyledTextEntry).
global using ThemedTextEntry = WelreLio._xxxxx_xx____x___x_____.StyledTextEntry;
// Its radio button ___xx_xx_xx_x_x___x_xxx_ (4 files, built from a label): its users' readable
// twins pair it with ThemedRadioButton (5 places); this folder's ThemedRadioButton.cs (same constructors).
// Its scroll view _xx_x_xx___x__xxxx__ (4 files, parameterless, assigned to ScrollView fields): its users'
// readable twins pair it with ThemedScrollView; Widgets/ThemedScrollView.cs (this folder's ThemedScrollView.cs is its listed-out copy).
global using _xx_x_xx___x__xxxx__ = WelreLio.Widgets.ThemedScrollView;
