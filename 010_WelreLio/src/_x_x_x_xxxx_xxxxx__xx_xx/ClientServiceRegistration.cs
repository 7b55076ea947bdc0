namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    using global::TinyIoC;

    public static class ClientServiceRegistration {
        public static void _xxx__xxx_x_x__x__x_x__(TinyIoCContainer container, _x_x_x___x_xx___xx_x_xxx clientInstance, WelreLio._x__x__xx_______xxxxx__x._xxxx_xx____x___xxxx_x coreSettings)
        {
            container.Register<_x_x_x___x_xx___xx_x_xxx>(clientInstance);
            container.Register<WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.IBrainDataConnectionManager, WelreLio.Data.Sqlite._xx__xxx______x_x_xx_xx_>().AsSingleton();
            container.Register<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx.IClientDataConnectionManager, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx._xx_xxx_xx___xxx__xx_x_x>().AsSingleton();
            container.Register<IHttpClientFactory, __xxxx_xx_xx______x_xx_x>().AsSingleton();

            container.Register<WelreLio.Core.IAttachmentSearchLogic, ____xxx____xx_xx_x_x_>().AsSingleton();
            container.Register<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xxxxx_xx_xxx_xxxxx_x._x_xxxx_x___xxxx_x__x__x>().AsSingleton();
            container.Register<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xxxxx_xx_xxx_xxxxx_x._xx____xxxx_xx___xx__x>().AsSingleton();

            container.Register<global::WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xx_x_xx___x_x_xx__>().AsSingleton();
            container.Register<global::WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x______xxx__x____xxxx_>().AsSingleton();
            container.Register<global::WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xxx_xx_x_x__x_xx_x_x>().AsSingleton();
            container.Register<global::WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxx___x___x_xxxx___x_x>().AsSingleton();

            global::WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__x__x__x_._x__x_xxx_______x___(container, coreSettings);
        }
    }
}
