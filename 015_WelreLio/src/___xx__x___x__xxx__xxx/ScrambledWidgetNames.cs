// Join: this folder's label and button (declared nowhere; 19 and 12 files build them from nothing, a text or a label):
// token alignment against their readable twins pairs the label with ThemedLabel and the button with StyledButton; this
// folder holds no copy of either, so they name the built WelreLio.Desktop.ThemedLabel and WelreLio.Widgets.StyledButton.
global using ___xx_____x_x_x__xx_x_ = WelreLio.Desktop.ThemedLabel;
global using _xxx__xxxx__xxxx_xx_xx__ = WelreLio.Widgets.StyledButton;
