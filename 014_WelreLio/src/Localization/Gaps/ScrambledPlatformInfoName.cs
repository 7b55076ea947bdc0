// Gap: files outside its namespace (ErrorReport, ...) name the program's platform info _xxx_x__xxx________xxx_x
// without a using that reaches WelreLio.___xx_xxx_________xx_x__; the name is declared once, there.
global using _xxx_x__xxx________xxx_x = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
// The same platform info and its operating system kind under the names the error report's callers use
// (ErrorReportGenerator makes new ErrorReport(ApplicationInfo) and sets its OperatingSystemType from an
// OperatingSystemKind); neither name is declared anywhere.
global using ApplicationInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
global using OperatingSystemKind = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.OsType;
