// Namespaces that built files of the client import and that no file of the project declares: declared here, empty,
// so that those imports resolve.
namespace WelreLio.Logic.xxx__x_________xxxx_xxxxx__.xx_xx____x___xxx__ { }
namespace WelreLio._xx_____x_xxx___x_xxxxx_xx_._xx__x____xx_xx_x_x____ { }
namespace WelreLio.xx_x_____xxxxx_xx_x___.x_x__xx_x___x_x________ { }
namespace WelreLio.Core.Serialization { }
namespace WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_ { }
// Declared by files of 008 that are not built yet (ixlerio3's part); imported, unused, by built files here.
namespace Ixlerio.______x_xx____xxx_xx_x_ { }
// Declared by files of the client or of the core that are not built yet; imported by built files of the client.
namespace WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx { }
namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___ { }
namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_ { }
