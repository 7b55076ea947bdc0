using Newtonsoft.Json;
using System.IO.Compression;
using TinyIoC;
using WelreLio._____x__x__x_x_xx_x___.___xx___xx_x_____xx_x;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._xx_x_____x___x._x_x_xx__;
using WelreLio._xx_x_____x___x._x_x_xx__._xx_x_________xxxxx_x;
using WelreLio._xx_x_____x___x.___xxxxxxx___x__x_x__;
using WelreLio._xx_x_____x___x._xx_xxxx_x_x__x__x_x;
using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x;
using WelreLio._xx_x_____x___x.___x_xxx__x_x__xx__x___.__xxxxxx__x_xx____x_;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;
using WelreLio._xx_x_____x___x.__xx__xxxx_x___x_xx___;
using WelreLio._xx_x_____x___x.__xxxx_xx___x__xxx__x;
using WelreLio._xx_x_____x___x.__x_x____x____xxxx_xxx_.__x___x__x__xx_x_xxx___;
using WelreLio._xx_x_____x___x.__x_x____x____xxxx_xxx_.__xxxx_x__xxxxxx_x_x__;
using WelreLio._xx_x_____x___x.__x_xx__xx_xx_;
using WelreLio.Sys;

namespace WelreLio._xx_x_____x___x
{
    public static class ClientServiceRegistration
    {
        public static void _x__x____xx_xxx_xx_____
            (TinyIoCContainer __xxx_xx___xxxxx_x_xxx,
            _x_x__x_x__xxx___x_x___ __x_x_xx_x_xx_xx_____x__,
            __xxx_x__x__x_xxx_xxxx_ __xxxx___xx__x_x_xxxxxx_)
        {
            __xxx_xx___xxxxx_x_xxx.Register<_x_x__x_x__xxx___x_x___>(__x_x_xx_x_xx_xx_____x__);

            __xxx_xx___xxxxx_x_xxx.Register<WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.IBrainDataConnectionManager, WelreLio.Data.Sqlite.___xxx_____xxxxxxxxx_x__>().AsSingleton();
            __xxx_xx___xxxxx_x_xxx.Register<WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x.IClientDataConnectionManager, WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x.__x___x____xx_x_x__x>().AsSingleton();
            __xxx_xx___xxxxx_x_xxx.Register<IHttpClientFactory, __x_x_xx__xx__xxxxx_x_x>().AsSingleton();
            __xxx_xx___xxxxx_x_xxx.Register<WelreLio.Core.IAttachmentSearchLogic, _____x__x__xxx_______x__>().AsSingleton();

            __xxx_xx___xxxxx_x_xxx.Register<WelreLio._xx_x_____x___x.___xxxxxxx___x__x_x__._x__x_xxxx____x__xx_____>().AsSingleton();
            __xxx_xx___xxxxx_x_xxx.Register<WelreLio._xx_x_____x___x.___xxxxxxx___x__x_x__.__x_xx_xxx__xxxx_x_xx___>().AsSingleton();

            __xxx_xx___xxxxx_x_xxx.Register<_xxxxx___x____xxxxxxx_x_>().AsSingleton();
            __xxx_xx___xxxxx_x_xxx.Register<_x_x_x___xxx_xxx_xxx_xxx>().AsSingleton();

            __xxx_xx___xxxxx_x_xxx.Register<__x_xx_x_xxx_______xxxx_>().AsSingleton();

            __xxx_xx___xxxxx_x_xxx.Register<___x___xxxxx_xxxxx_xx>().AsSingleton();

            WelreLio._____x__x__x__xxx_______.___x_x_____x_xx___x__x__.__x_xx________x__xx__x(
                __xxx_xx___xxxxx_x_xxx,
                __xxxx___xx__x_x_xxxxxx_);
        }
    }
}
