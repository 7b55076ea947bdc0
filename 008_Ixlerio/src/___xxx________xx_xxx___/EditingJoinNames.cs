// The text position of this folder's editor classes (and of their callers in 002, 008 and 015) under its
// scrambled name: the one declaration Ixlerio.TextModel.TextPosition (line, column, compared with <= and >=).
global using _xx_x_____xxxx_x_____xx_ = Ixlerio.TextModel.TextPosition;
