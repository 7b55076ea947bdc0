using System;
using System.IO;
using System.Reflection;
using Ixlerio;
using Newtonsoft.Json;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.Configuration;
using WelreLio.Core.IO;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
    /// <summary>
    ///     Base client application that provides common functionality that different client application types can then use.
    /// </summary>
    public class BaseClient
    {
        private readonly IDependencyResolver _dependencyResolver;

        /// <summary>
        ///     Whether or not the client is able to support (finish the process) of changing a user.
        ///     Defaults to true, but some applications may not fully be able to support when a user requests to switch users,
        ///     in that case false should be returned.
        /// </summary>
        public virtual bool SupportsUserChanged => true;

        public BaseClient(IDependencyResolver dependencyResolver)
        {
            _dependencyResolver = dependencyResolver;

            JsonConvert.DefaultSettings = () =>
                new JsonSerializerSettings {Converters = {new GuidJsonConverter()}};
        }

        public void Init(Action<Action> initCompleted)
        {
            using (var conn = _dependencyResolver.Resolve<IClientDataConnectionManager>().CreateNewConnection())
            {
                conn.AddMissingColumns();
            }

            if (_dependencyResolver.Resolve<IClientUserAuthenticator>().CurrentState ==
                ClientUserAuthenticatorState.NoUser)
            {
                var asm = Assembly.GetEntryAssembly();
                if (asm != null)
                {
                    var binFolder = Path.GetDirectoryName(asm.Location);
                    _dependencyResolver.Resolve<IIxlerioAppAssociationHelper>().RegisterAppExtensions(
                        _dependencyResolver.Resolve<IFileDatabaseManager>().DatabaseFileExtension,
                        _dependencyResolver.Resolve<IClientApplicationIdentifier>().ApplicationIdentifier,
                        binFolder,
                        initCompleted);
                }
            }

            var authenticator = _dependencyResolver.Resolve<IClientUserAuthenticator>();
            var data = _dependencyResolver.Resolve<IDataProtection>();
            var fileDatabaseManager = _dependencyResolver.Resolve<IFileDatabaseManager>();
            Settings.Init(authenticator, data, fileDatabaseManager.UserSettingsFilePath);
        }
    }
}
