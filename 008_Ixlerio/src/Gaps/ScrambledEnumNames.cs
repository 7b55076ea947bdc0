// Scrambled names that many files give the editor's alignment and paragraph-type enums (declared
// under them nowhere). The enums' members kept their names (UmbraPreserve), and each name below is
// used only with members of the one enum it is joined to here.
global using __x__x_xxx_xxx_x_xxxxxxx = Ixlerio.TextAlignment;
global using _xxxxxx__xx__x_x_x_xxx_ = Ixlerio.TextAlignment;
global using _x_xx_xxx_x___xx____xxx_ = Ixlerio.TextAlignment;
global using __x___x__x__x_____xx_xx_ = Ixlerio.TextAlignment;
global using __x____x____xxxx___xxx_x = Ixlerio.TextAlignment;
global using _x__xx__xx__xx_xx_xxxxx = Ixlerio.TextAlignment;
global using _xx_x_xxx___xx____xxxxxx = Ixlerio.TextAlignment;
global using _x____xx__x__xx_xxx_xxx = Ixlerio.TextAlignment;
