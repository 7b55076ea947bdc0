/*
 * Adds one extension method that fills a TinyIoC container with this component's services. It
 * registers the supplied object as the instance for its own type, then maps several interfaces and
 * concrete classes to shared instances. Last, it hands the container and the second argument to
 * another setup method.
 */
using TinyIoC;
using WelreLio._______x____xxxxx_x_xxxx._x_xx__x_xxx__x_x_x;
using WelreLio._______x____xxxxx_x_xxxx._x_xxx_xxx_x_xxx_xxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio._______x____xxxxx_x_xxxx;

public static class __xxxx_xx_x_xxxx_x__xx
{
    public static void ___x__x_xx_x___xx__xx__(
        this TinyIoCContainer ___x_xxx_xxxxx_x__,
        ___xxxx_x_xx___x___x_x_ ____xx_x__xx__xxx______,
        __xxxx_x__x___xx_x____ _xxxxx_x___x_________xxx)
    {
        // Registers the supplied object itself, so every resolve of this type returns that same
        // instance.
        ___x_xxx_xxxxx_x__.Register<___xxxx_x_xx___x___x_x_>(____xx_x__xx__xxx______);
        // AsSingleton makes the container hand out one shared instance for each registration in
        // this block.
        ___x_xxx_xxxxx_x__.Register<IHttpClientFactory, _x_x_xxx__x___x_x_>()
                     .AsSingleton();
        ___x_xxx_xxxxx_x__.Register<_x__xxx_xxx_____xx__x.IClientSyncOrchestrator, _x__xxx_xxx_____xx__x.__x_x____xx_x_x__x_xx___>()
                     .AsSingleton();
        ___x_xxx_xxxxx_x__.Register<________x_x_xx__x__xxxx.ISyncDataStore, ________x_x_xx__x__xxxx._x___x_x__________xxxxx_>()
                     .AsSingleton();
        ___x_xxx_xxxxx_x__.Register<IAttachmentSourceDirectoryVerifier, ___x_xx_x_xx_x__x___xx_x>()
                     .AsSingleton();
        ___x_xxx_xxxxx_x__.Register<_x__xxx_xxx_____xx__x._xxxx_x___x__x_x____x__>()
                     .AsSingleton();
        ___x_xxx_xxxxx_x__.Register<__x____x_x_xxx___xx_x__>()
                     .AsSingleton();
        ___x_xxx_xxxxx_x__.Register<__x_xx___x_x___x__x_x_xx>()
                     .AsSingleton();
        ___x_xxx_xxxxx_x__.Register<_xxxxxxxx____x__xx___>()
                     .AsSingleton();
        ___x_xxx_xxxxx_x__.Register<_x__x__xx____x__xxx_xx__>()
                     .AsSingleton();

        // Runs after all registrations above, receiving the same container and the second argument
        // unchanged.
        _xxx_xx_xx___xxx___xxxxx.__x_x_xx______x_xxxxxx(___x_xxx_xxxxx_x__, _xxxxx_x___x_________xxx);
    }
}
