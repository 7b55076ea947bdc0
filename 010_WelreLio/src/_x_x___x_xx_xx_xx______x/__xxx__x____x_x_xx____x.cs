/*
 * Wires the client's services into a TinyIoC container in one static call. The supplied options
 * object is registered as the exact instance to hand out. Interfaces are then mapped to concrete
 * types, and several concrete types are registered as themselves, all as singletons, so each
 * resolves to one shared object built on first use. The last step passes the container and the
 * platform value to a platform-level helper, after every registration here is in place. Call this
 * before resolving any of these types.
 */
using __xxxxxx_x_x_xx___x_xx.v4;
using _xxxx_xx_xx___x_xxxx;
using CalsaVia._xx_x_x__x_x__xxx_xx;
using CalsaVia._xxxxxxx_x_xx_x_x__x._xxxxxxxxxx_xx_x___xxx_x;
using CalsaVia._xxxxxxx_x_xx_x_x__x;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using System.Net.Http;
using WelreLio.xxxxxxx_xx_xxx___x;
using __xxxxxxx_x_xxx__ = WelreLio.__xxxxx_x__x___xxxxx__.__xxxxxxx_x_xxx__;
using WelreLio.balance.v7;
using WelreLio.__xxxxx_x__x___xxxxx__;
using static WelreLio.est;
using _____x_xxxx_x___x__xx = WelreLio._x_x___x_xx_xx_xx______x.x______xx_x_x_____xxx._____x_xxxx_x___x__xx_;
using _xx_xx___xxx_x____x_x_ = WelreLio._x_x___x_xx_xx_xx______x.x______xx_x_x_____xxx._xx_xx___xxx_x____x_x_;
using WelreLio._x_x___x_xx_xx_xx______x.xxxx_xx_xx___x_xx_xx__;
using WelreLio.___x_x_xxxx____x__xx_xx;
using WelreLio.____xx__x__x__x__x.x__xxx_xx_x__xxxx_xx__x;
using WelreLio.____xx__x__x__x__x.x__xxx_xx_x__xxxx_xx__x._x_x______xx___xxx_x_xxx;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__x_xxx___x_xxxx___xxx_;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__xxxx_xx__xx_xx_xxx_xxx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._xx_x___x_xxxx__xx_x__x;
using System.Diagnostics.CodeAnalysis;
using CalsaVia._xx____x_x_xxxx_x_xx_;
using TinyIoC;
using System.Net.Http.Headers;
using _xxxxxx_xx_xxxx_xx_xxx;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio.___xxx_x_x__x_xx___xxx;
using WelreLio.____xx__x__x__x__x;
using _xxx_x_x_xxx__xxxx__x_xx;
using _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._______x_x___x_xxxx_xxxx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._x_____xxx______xx____x;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._xxxxxx_x_____x_x_x_x_xx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._xx__xxxx____xx___x;
using WelreLio._x_x___x_xx_xx_xx______x.__________xxx_x___x_xx;
using WelreLio.__xxxxx_x__x___xxxxx__._x_xxx__x____x_xxx_x;
using WelreLio.___xxx_x_x__x_xx___xxx.x_x_x___xxx_x_xxxx_;
using _xx_x___________xxx = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.__x_xxxxxxxxxx_xxxxx.x__xx_____xxxx___x.x_______xx_xx___xx;
using static WelreLio.est.x_x_______x_____x___x_xx_x;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public static class __xxx__x____x_x_xx____x
    {
        public static void __xxx_x____xx_x__xxx_xx(
            TinyIoCContainer container,
            _x_xx_xx___xx___xxx____x options,
            WelreLio.____xx__x__x__x__x._xxx___x__xxxxxx_xx__x__ platform
        )
        {
            // Registers the caller's own options instance, so every resolve of the options type
            // returns that object and never builds a new one.
            container.Register<_x_xx_xx___xx___xxx____x>(options);
            // One shared HTTP client factory; as a singleton, TinyIoC builds it on the first
            // resolve and reuses it after that.
            container.Register<IHttpClientFactory, _____xx_x_xx_x___x__x>().AsSingleton();
            container.Register<WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.IClientSyncOrchestrator, WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__xxx__xxxxxx___xx_x__x>()
                .AsSingleton();
            // Sync data goes through the file-system implementation, so changing this mapping
            // changes the store used by every consumer of ISyncDataStore.
            container.Register<WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x.ISyncDataStore, WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x.FileSystemSyncDataStore>()
                .AsSingleton();
            container.Register<IAttachmentSourceDirectoryVerifier, __xxxx_xx__xx_xx_xxx_xxx>().AsSingleton();
            // Concrete types registered as themselves, so consumers ask for the class directly;
            // AsSingleton keeps one instance of each for the container's lifetime.
            container.Register<WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__x__xxxx_x_x_x_xxx___>().AsSingleton();
            container.Register<_xxxxxx_x_____x_x_x_x_xx>().AsSingleton();
            container.Register<_x_____xxx______xx____x>().AsSingleton();
            container.Register<_______x_x___x_xxxx_xxxx>().AsSingleton();
            container.Register<___x__xxx_x____x__>().AsSingleton();
            // Runs last with the same container and the platform argument, once all the
            // registrations above already exist.
            WelreLio.____xx__x__x__x__x.__xxxxxx_xx_x_xxx_xxxx__._x_x__x__xx_xx_x_____xxx(container, platform);

        }
    }
}
