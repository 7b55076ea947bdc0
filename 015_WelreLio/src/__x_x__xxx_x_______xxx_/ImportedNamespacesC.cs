// Namespaces this folder's files import (using directives) and no file declares; they stay empty until a type the files
// use is found in them (as in src/ImportedNamespaces.cs).
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_ { }
// Imported by the ThoughtFocused condition of _x_x__xxx_x____xxx_x_xx (its twin imports WelreLio.Core.Models there):
// the folder's own command namespace, whose files are not built yet.
namespace WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx { }
// Imported by the menu-state handlers of ___x____x_x__x_x_x__xxx_ (ThoughtFocused, CursorInTable ...); no file declares it.
namespace WelreLio.___x____x_x__x_x_x__xxx_._xxxxxxx_x__xxxx___xx { }
