// Namespaces this folder's files import (using directives) and no file declares; they stay empty until a type the files
// use is found in them (as in src/ImportedNamespaces.cs).
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_ { }
