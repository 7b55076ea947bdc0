/*
 * Sets up the client at startup. The constructor replaces Json.NET's process-wide default settings
 * with a factory that adds one custom converter, and this affects every later JsonConvert call
 * that uses the defaults. The dispatch method opens a client data connection, makes one call on it
 * and disposes it. If the client setting equals ServerExecutablePath, it then passes the entry
 * assembly's directory and the dispatch delegate to a service. Finally it hands the client
 * settings, the path provider and one settings value to a static method. Services are fetched from
 * the dependency resolver where each one is used.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;
namespace WelreLio._x_____x_xxxxxx__xx___x
{
	public class __x__x_x_x_x__xxxxxx__x_
	{
		private readonly WelreLio.Core.IDependencyResolver _dependencyResolver;
		public virtual bool _x_x_xx___x_xx_xxx__x_
		{
			get
			{
				return true;
			}
		}
		public __x__x_x_x_x__xxxxxx__x_(WelreLio.Core.IDependencyResolver dependencyResolver)
		{
			_dependencyResolver = dependencyResolver;
			// This replaces any earlier DefaultSettings factory, so converters registered there
			// are lost. Each call of the lambda builds a new settings object.
			JsonConvert.DefaultSettings = () => new JsonSerializerSettings
			{
				Converters =
				{
					new _xxxx_xx__xx___x_x_____()
				}
			};
		}
		public void __x___x____xx_x_x___xxx(Action<Action> dispatch)
		{
			using (_xxx__xxxx_x_xxx__x__xxx connection = _dependencyResolver.___xxxx_xxxx__x__x_xx<IClientDataConnectionManager>().__xxxx__x___xx_x___xxx())
			{
				connection.__x__xx_x____x__xx_xx_x_();
			}
			if (_dependencyResolver.___xxxx_xxxx__x__x_xx<_xxxxxxxxxx_x___x__xx__x>()._x_x__xxx__x_xxx____xxx_ == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__x_xx__xx____x_xx_x_.ServerExecutablePath)
			{
				Assembly entryAssembly = Assembly.GetEntryAssembly();
				// GetEntryAssembly can return null, for example when the process was started from
				// unmanaged code. In that case this step is skipped without any error.
				if (entryAssembly != null)
				{
					string directory = Path.GetDirectoryName(entryAssembly.Location);
					_dependencyResolver.___xxxx_xxxx__x__x_xx<Ixlerio.___x____x_xx_xxx_xxx_xxx>()._xx_x__xx_xxx___x__x__x_(_dependencyResolver.___xxxx_xxxx__x__x_xx<_xxx_xxxxx_x___x_x_xx>()._x_____x_x_xxxx_xxxxxxx_, _dependencyResolver.___xxxx_xxxx__x__x_xx<_x__xxxxxx___x_xxxxxxxxx>()._x_____xx__x_x__x_x___, directory, dispatch);
				}
			}
			// This runs whether or not the step above ran.
			_xxxxxxxxxx_x___x__xx__x clientSettings = _dependencyResolver.___xxxx_xxxx__x__x_xx<_xxxxxxxxxx_x___x__xx__x>();
			______x_x__x_x_xx___xxx pathProvider = _dependencyResolver.___xxxx_xxxx__x__x_xx<______x_x__x_x_xx___xxx>();
			_xxx_xxxxx_x___x_x_xx settings = _dependencyResolver.___xxxx_xxxx__x__x_xx<_xxx_xxxxx_x___x_x_xx>();
			_x_xx_xxxx_x_x_xx___x_x._xxx_xxxxx__x_xxxxx__xx_(clientSettings, pathProvider, settings.__xx_x__x_x__x_x__x_);
		}
	}
}
