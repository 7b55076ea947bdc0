// Types that the Ixlerio.Editing files name and no file declares; only what they use.
// The saved selection state that TextSelection.Restore puts back (start, end, caret, marked start and end) is the
// text model's selection of folder _x__xx__xx__x_x___xx_x_x (the same five positions): TextSelection.Restore names that one, under its member names.
global using SelectionSnapshot = Ixlerio._x__xx__xx__x_x___xx_x_x.SelectionStateSnapshot;
