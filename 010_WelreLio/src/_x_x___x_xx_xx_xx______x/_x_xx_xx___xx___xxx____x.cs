/*
 * Sets up startup work through one dependency resolver. The constructor stores the resolver and
 * installs process-wide Json.NET default settings. The method then runs a call on a client data
 * connection manager. On iOS only, it passes the entry assembly's folder and the caller's
 * main-thread invoker to another resolved service. Finally it hands settings, a factory and a
 * file-system value to a static call.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using WelreLio.____xx__x__x__x__x;
using Ixlerio;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public class _x_xx_xx___xx___xxx____x
    {
        private readonly IDependencyResolver _resolver;

        public _x_xx_xx___xx___xxx____x(IDependencyResolver resolver)
        {
            _resolver = resolver;

            // DefaultSettings is global, so each later JsonConvert call without explicit settings
            // uses this converter, and each new instance replaces the factory.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
				Converters = { new __xxxx___xxxx___xxxx_xx_() }
            };
        }

        public void _x_xx_xxx_x_x_x_x_xx_x__(Action<Action> invokeOnMainThread)
        {
            // The manager is disposed as soon as its single call returns.
            using (var cdataMgr = _resolver._xx____x_x____xx___xxxx_<IClientDataConnectionManager>().__x_xxx___x_xxxx___xxx_())
            {
                cdataMgr._x_x_x_x_xxx__xxx_x__x();
            }

            if (_resolver._xx____x_x____xx___xxxx_<_x_______x________x___>()._x_x__xx____x____x_x__x_ == __x_xxxxxx_xxxx___x___._xx__xxx__xxx____xx_x.iOS)
            {
                var ass = System.Reflection.Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, for example when called from unmanaged code,
                // and then the folder step is skipped.
                if (ass != null)
                {
                    var dir = Path.GetDirectoryName(ass.Location);
                    _resolver._xx____x_x____xx___xxxx_<__xxx_x_xxxxxxx_x______>().____xxxx_xx__x_x__x_xx__(_resolver._xx____x_x____xx___xxxx_<___x___x_x__xxxxx_xxxx>().___x_xx___x__x_x______, _resolver._xx____x_x____xx___xxxx_<_xxx___x__xxxxxx_xx__x__>().____x_____x_x__xx___xxx, dir, invokeOnMainThread);
                }
            }

            var appSettings = _resolver._xx____x_x____xx___xxxx_<_x_______x________x___>();

            var sqliteFactory = _resolver._xx____x_x____xx___xxxx_<_xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_>();

            var fileSystem = _resolver._xx____x_x____xx___xxxx_<___x___x_x__xxxxx_xxxx>();
            _x__x__x_xx_x__x_x.__x_xx_x_x_x_xxxx_xx_x(appSettings, sqliteFactory, fileSystem.___x____x_xxxx_x_xxxxx);
        }
    }
}
