// Join file: namespaces whose only type is a property attribute listed out in part.props as a copy of
// IndexedColumnAttribute; built files import them, so they are declared here, empty.
namespace WelreLio.Core.FileHandling { }
namespace WelreLio.garvabex.__x___xx____xx__x_xxx_xx { }
namespace WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x { }
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx { }
namespace WelreLio._x_xxx__xx_xxx___.CoreStorage { }
