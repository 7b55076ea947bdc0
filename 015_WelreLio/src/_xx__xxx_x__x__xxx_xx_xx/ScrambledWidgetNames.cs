// Join: the label this folder's files build from nothing or a text (23 files, declared nowhere): token alignment against
// their readable twins pairs it with TextLabel (declared nowhere), StyledLabel and ThemedLabel; this folder holds no label
// of its own, so it names the built WelreLio.Desktop.ThemedLabel (same constructors).
global using _xxx__xxx__x_xx_xx_x = WelreLio.Desktop.ThemedLabel;
