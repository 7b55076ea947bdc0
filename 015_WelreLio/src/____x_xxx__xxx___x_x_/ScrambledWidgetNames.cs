// Join: the label this folder's files build from nothing or a text (23 files, declared nowhere): token alignment against
// their readable twins pairs it with ThemedLabel; this folder holds no label of its own, so it names the built
// WelreLio.Desktop.ThemedLabel (same constructors).
global using _x____xxx__x_x__x__x_xx = WelreLio.Desktop.ThemedLabel;
