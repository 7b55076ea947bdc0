// Join: the themed label this folder's files build (their readable twins, e.g.
// SearchPanel/CalendarSwitchModal.cs, pair it with ThemedLabel); this folder holds no copy of its own, so it names
// the built WelreLio.Desktop.ThemedLabel (same constructors: none, or the text).
global using _x_xx___xxx___xx__xx_x = WelreLio.Widgets.ThemedLabel; // the label; its copy Desktop.ThemedLabel is listed out
// The themed button the same files build (the readable twins pair it with ThemedButton; constructors
// as the built WelreLio.Desktop.ThemedButton: none, or the label).
global using ____xx_xxxxxx_____xxxxx = WelreLio.___xxxxx___x____x_______.CustomButton; // the button; its copy Desktop.ThemedButton is listed out
// The spinner its busy windows show (3 files; the BusyWindow.cs twins pair it with BusySpinner): the built one.
global using __xx__x_x___x_xx__xx_xx_ = WelreLio.Widgets.BusySpinner;
// Its text entry _xx_xx____x__xxxx_x__ (4 files, parameterless, assigned to TextEntry fields): its users' readable
// twins pair it with StyledTextEntry (SignUpPanel.cs against Accounts/SignUpView.cs) and AppTextEntry
// (WebSearchDialog.cs against Dialogs/SearchFrame.cs, declared nowhere): the built StyledTextEntry of _xxxxx_xx____x___x_____.
global using _xx_xx____x__xxxx_x__ = WelreLio._xxxxx_xx____x___x_____.StyledTextEntry;
