// Join: the themed button this folder's files build (their readable twins pair it with
// ThemedButton); this folder holds no copy of its own, so it names the built WelreLio.Desktop.ThemedButton (same
// constructors: none, or the label).
global using _x_x__xx_xxx_xx__x___x_ = WelreLio.___xxxxx___x____x_______.CustomButton; // the button; its copy Desktop.ThemedButton is listed out
// The label the same files build from nothing or a text (33 files; their readable twins pair it with
// TextLabel, declared nowhere, DialogLabel and ThemedLabel): the built themed label, as for the button.
global using _x_x__xxxx_x_xx_xx_x____ = WelreLio.Widgets.ThemedLabel; // the label; its copy Desktop.ThemedLabel is listed out
// Its text entry _x_x_xxx_x_x_xx___x_x__ (6 files, parameterless): its users' readable twins
// pair it with StyledTextEntry (3 places): the built one of _xxxxx_xx____x___x_____.
global using _x_x_xxx_x_x_xx___x_x__ = WelreLio._xxxxx_xx____x___x_____.StyledTextEntry;
// The vertical slider of SliderPopup.cs (parameterless, a VSlider): no readable twin names it; the styled text entry's
// folder holds the one themed VSlider that, like this folder's widgets, gives itself an accessible text (VerticalSlider).
global using ___xx__x__xxxxx_x______x = WelreLio._xxxxx_xx____x___x_____.VerticalSlider;
