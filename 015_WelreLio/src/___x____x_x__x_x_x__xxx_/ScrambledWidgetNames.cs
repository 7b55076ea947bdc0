// Join: the themed button this folder's files build (token alignment against their readable twins pairs it with
// ThemedButton); this folder holds no copy of its own, so it names the built WelreLio.Desktop.ThemedButton (same
// constructors: none, or the label).
global using _x_x__xx_xxx_xx__x___x_ = WelreLio.Desktop.ThemedButton;
