/*
 * Sets up client-wide services at startup: the constructor makes Json.NET's default settings
 * include a RectangleF converter, and Initialize then prepares the data schema, the spell checker
 * and localization, in that order.
 */
using Newtonsoft.Json;
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
using Ixlerio;
using System.IO;
using System.Reflection;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
    public class ClientContainer {

        /// <summary>
        /// Always true here; being virtual, a subclass can return something else.
        /// </summary>
        public virtual bool AllowPro {
            get {
                return true;
            }
        }

        private readonly IDependencyResolver dependencyResolver;
        public ClientContainer(IDependencyResolver dependencyResolver) {
            this.dependencyResolver = dependencyResolver;

            // Replaces the process-wide default, so any JsonConvert call made without explicit
            // settings picks up this converter.
            JsonConvert.DefaultSettings = () =>{
                return new JsonSerializerSettings(){
                    Converters = {new RectangleFJsonConverter()}
                };
            };
        }

        public void Initialize() {

            // Create data schema
            // Done first because other parts of the ClientContainer depends on a schema being present
            using(var connection = dependencyResolver.Resolve<IClientDataConnectionManager>().GetConnection()){
                connection.Initialize();
            }

            // Init spell checker
            if(dependencyResolver.Resolve<PlatformInfo>().EnvironmentType == EnvironmentType.WinDesktop) {
                var assembly = Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, for instance when called from unmanaged code;
                // the spell checker is then left uninitialized.
                if (assembly != null) {
                    // Dictionaries are looked up in the folder holding the entry executable.
                    var dictionaryLocation = Path.GetDirectoryName(assembly.Location);
                    dependencyResolver.Resolve<SpellChecker>().Init(dependencyResolver.Resolve<CoreSettings>().SpellcheckLanguage, dependencyResolver.Resolve<CoreConfiguration>().ApplicationDataDirectory, dictionaryLocation);
                }
            }

            // Init language
            PlatformInfo platformInfo = dependencyResolver.Resolve<PlatformInfo>();
            CoreFilePathResolver filePathResolver = dependencyResolver.Resolve<CoreFilePathResolver>();
            CoreSettings coreSettings = dependencyResolver.Resolve<CoreSettings>();
            // Uses the interface language stored in settings, read after the schema exists.
            Localization.Initialize(platformInfo, filePathResolver, coreSettings.InterfaceLanguage);
        }
    }
}
