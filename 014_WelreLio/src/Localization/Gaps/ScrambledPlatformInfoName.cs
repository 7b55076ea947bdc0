// Gap: files outside its namespace (ErrorReport, ...) name the program's platform info _xxx_x__xxx________xxx_x
// without a using that reaches WelreLio.___xx_xxx_________xx_x__; the name is declared once, there.
global using _xxx_x__xxx________xxx_x = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
