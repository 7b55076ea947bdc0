/*
 * Prepares the client at startup. The constructor keeps the resolver and sets the global
 * Newtonsoft.Json defaults. Initialize then resolves services in order: it opens a data
 * connection, calls one method on it and disposes it. On Desktop only, it passes resolved values,
 * the entry assembly's folder and the dispatch callback to another service. Last, it hands the
 * settings and two other resolved values to a static call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_;

    public class ClientStartup
    {
        private readonly IDependencyResolver _resolver;

        public ClientStartup(IDependencyResolver resolver)
        {
            _resolver = resolver;
            // This replaces any earlier DefaultSettings for the whole process, so each JsonConvert
            // call without explicit settings gets this one converter.
            Newtonsoft.Json.JsonConvert.DefaultSettings = () => new Newtonsoft.Json.JsonSerializerSettings
            {
                Converters = new List<Newtonsoft.Json.JsonConverter> {new _x____x_xxx_xx_xxxxxx_()}
            };
        }

        /// <summary>
        /// Initialize does not call dispatch itself; it is only passed on along the Desktop path.
        /// </summary>
        public void Initialize(Action<Action> dispatch)
        {
            // The using block disposes the connection even if the call inside throws.
            using (var connection =
                   _resolver
                       .__x_xx_x___xxxxxx_x<IClientDataConnectionManager>().__xxx___xx_xxx___x__x__x())
            {
                connection._xx_x_x___xxx__xxx__x_x();
            }


            if (_resolver.__x_xx_x___xxxxxx_x<_______x_xx__xx_x>()._x__xx_xx____x_xx_xx_xxx ==
                 ___x___xxx_x_x__x_____x_._xxx______xxx_x_xx___.Desktop)
            {
                var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, for example when called from unmanaged code,
                // and then the Desktop step is skipped.
                if (entryAssembly != null)
                {
                    var directory = Path.GetDirectoryName(entryAssembly.Location);

                    _resolver.__x_xx_x___xxxxxx_x<Ixlerio.____x___x_____xxxx_____>()
                        ._x_____xx____x_x__x_xx(_resolver.__x_xx_x___xxxxxx_x<_____xx__xxx___x__xx_xx_>()
                            ._xx_x__x______xxx_x_xx_x, _resolver
                            .__x_xx_x___xxxxxx_x<_xx__xxx__x_x_x_xxx_xx_x>().__xxx_xx__x____x_x_xxx_, directory,
                            dispatch);
                }
            }

            var settings = _resolver.__x_xx_x___xxxxxx_x<_______x_xx__xx_x>();
            
            var service = _resolver
                .__x_xx_x___xxxxxx_x<_x__x__xx___x_xx__x__.__xx_xxx__xx_x_xxx_x_x_x>();

            var clientServices = _resolver.__x_xx_x___xxxxxx_x<_____xx__xxx___x__xx_xx_>();
            
            // This runs on every platform, after the Desktop-only step.
            __xx_xx_x_x_xx__x___xx__._x___xx_xx__x_x_xxxx__xx(settings, service, clientServices.__x_x_x____xxxxxx_xx_x);
        }
    }
