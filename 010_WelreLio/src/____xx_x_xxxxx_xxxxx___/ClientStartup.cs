/*
 * Prepares the client at startup. The constructor sets Newtonsoft.Json's process-wide default
 * settings. Start then pulls services from the injected resolver, opens and disposes a connection,
 * runs an entry-directory step under one condition, and ends with a static call that gets
 * settings, services and a path.
 */
using System;
using System.IO;
using Ixlerio;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x._________xx_x_x__;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;

namespace WelreLio.____xx_x_xxxxx_xxxxx___;

public class ClientStartup{
    private readonly IDependencyResolver _resolver;
    public ClientStartup(IDependencyResolver resolver) {
        _resolver = resolver;
        // DefaultSettings is global, so any later JsonConvert call without explicit settings uses
        // the RectangleF converter.
        Newtonsoft.Json.JsonConvert.DefaultSettings = () => new Newtonsoft.Json.JsonSerializerSettings() {
            Converters = { new RectangleFJsonConverter() }
        };
    }

    public void Start(Action<Action> invoker) {
        // The using block disposes the connection before anything below runs.
        using (_x__x_xx___xxxx_x_x__x_ connection = _resolver.__xx___x_xx__x____xxx_x_<IClientDataConnectionManager>().___xxxxxxx_xx_xx__x_xx_()){
            connection.___xx__xx_x__x___x__xx();
        }
        // The directory step runs only while this ClientInfo member still equals its type's
        // default value.
        if(_resolver.__xx___x_xx__x____xxx_x_<ClientInfo>().__xx__xx_x__x______x__ == default(___x_xx_x___xxx_x__xxxx_.__x__x_xxxxx_xxx_x_x_xxx)){
            var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
            // GetEntryAssembly can return null, and then the step is skipped without an error.
            if(entryAssembly!=null) {
                var entryDirectory = Path.GetDirectoryName(entryAssembly.Location);
                // The invoker given to Start is passed through here unchanged.
                _resolver.__xx___x_xx__x____xxx_x_<Ixlerio.__xx__xx_xx__x_x_xx_xxxx>().__xxx_xx__xx___x_xx_x___(_resolver.__xx___x_xx__x____xxx_x_<_xx_xxxx_xx_x_x____x___>()._xx_x_xx_x_x___xx_xxxx__, _resolver.__xx___x_xx__x____xxx_x_<_xx_xx__xx__x___x_x___xx>()._x_xx_x_xx_x__xx_x______, entryDirectory, invoker);
            }
        }
        var settings = _resolver.__xx___x_xx__x____xxx_x_<ClientInfo>();
        var services = _resolver.__xx___x_xx__x____xxx_x_<_x___x_x_xxx__xxx__x_x__.______xxx_x__x___xx____>();
        var paths = _resolver.__xx___x_xx__x____xxx_x_<_xx_xxxx_xx_x_x____x___>();
        __x____x____x___xxx__x_x._xx_x_xx_xxxx_x_x__xxx_(settings, services, paths._xx_x________xxx_____xxx);
    }
}
