using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio.Data.Sqlite;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public static class ClientServiceRegistration
    {
        public static void _xx___x____x_____xx__(TinyIoC.TinyIoCContainer container,
                                                 __x__x_x_x_x__xxxxxx__x_ platform, _x__xxxxxx___x_xxxxxxxxx settings)
        {
            container.Register(platform);

            container
                .Register<IBrainDataConnectionManager, _x_____x_x____x_xxxx___x>()
                .AsSingleton();
            container
                .Register<IClientDataConnectionManager, _x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_.___xxxx__xxx_x__xx__x___>()
                .AsSingleton();

            container.Register<IHttpClientFactory, __x_x_xx_x___x_x__x_x_>()
                .AsSingleton();
            container
                .Register<IAttachmentSearchLogic, ______xx___x_x___x_x__xx>()
                .AsSingleton();

            container
                .Register<_x_____x_xxxxxx__xx___x.______x___x____x_xxx_x_._xx_x______xxxx__x_x_xxx>()
                .AsSingleton();
            container
                .Register<_x_____x_xxxxxx__xx___x.______x___x____x_xxx_x_.__xx___xx_xxx_x_x__>()
                .AsSingleton();

            container.Register<_xx___x____xxxx_x_xx__x>().AsSingleton();
            container.Register<____xx_xxxx____xxx_x____>().AsSingleton();
            container.Register<___xxxx____xxxxxx__xxxxx>().AsSingleton();
            container.Register<_____x_xx___x____xx__x_>().AsSingleton();

            _xxx_x__xx_x_x_xx_xxxxx_._xx_x__xxx_x__x_x___x__x.___xx_______xx_x_xx(container, settings);
        }
    }
}
