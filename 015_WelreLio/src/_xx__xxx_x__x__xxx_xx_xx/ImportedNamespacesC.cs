// Namespaces this folder's files import (using directives) that no built file declares yet (its own files in
// _x_x_x___xx__x___xxxx_x_/ are not built yet); empty until a type the files use is found in them.
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_ { }
