// Namespaces that files of the core import and that no file of the project declares: declared here, empty, so that
// those imports resolve; the types the files need are filled where they belong. WelreLio.Core.Model.Transient is
// imported by 38 files of the client (010) that wait on other names too.
namespace WelreLio.Core.Model.Transient { }
namespace WelreLio.Serialization { }
namespace WelreLio.Cloud.Models { }
namespace WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx { }
namespace WelreLio._xx__x_x__xx_x___x_xx_.__xxx_x_x___x_xxxxx_x_ { }
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x__x_x_xx_____x_ { }
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_xx__x__xx_x__ { }
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxxxxx_xxxx_x_x____3 { }
