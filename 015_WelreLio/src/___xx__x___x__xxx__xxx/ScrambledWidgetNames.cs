// Join: this folder's label and button (declared nowhere; 19 and 12 files build them from nothing, a text or a label):
// their readable twins pair the label with ThemedLabel and the button with StyledButton; this
// folder holds no copy of either, so they name the built WelreLio.Desktop.ThemedLabel and WelreLio.Widgets.StyledButton.
global using ___xx_____x_x_x__xx_x_ = WelreLio.Widgets.ThemedLabel; // the label; its copy Desktop.ThemedLabel is listed out
global using _xxx__xxxx__xxxx_xx_xx__ = WelreLio.Widgets.StyledButton;
// Its text entry ___xxxxx_xx_______xxx_ (7 files; assigned to TextEntry fields, parameterless): its users'
// readable twins pair it with StyledTextEntry (4 places) and DialogTextEntry (2): the built StyledTextEntry.
global using ___xxxxx_xx_______xxx_ = WelreLio._xxxxx_xx____x___x_____.StyledTextEntry;
