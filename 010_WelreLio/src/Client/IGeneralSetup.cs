/*
 * Runs client startup. The constructor sets a process-wide Json.NET default, and Run initializes
 * the data store, handles portable installs, then sets up BrainStatics.
 */
using Ixlerio;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using WelreLio.Core;
using WelreLio.Client.Components.DataProcessing;

namespace WelreLio.Client
{
public class IGeneralSetup
{
private readonly IDependencyResolver _dependencyResolver;

public IGeneralSetup(IDependencyResolver dependencyResolver)
{
_dependencyResolver=dependencyResolver;
// Every later JsonConvert call without its own settings uses this converter.
JsonConvert.DefaultSettings=()=>new JsonSerializerSettings {Converters={new ProviderBasicDataConverter()}};
}

public void Run(Action<Action> runMainApp)
{
// The context exists only for initialization and is disposed right after.
using(var dataContext=_dependencyResolver.Resolve<IClientDataConnectionManager>().CreateDataContext())
{
dataContext.Initialize();
}

if(_dependencyResolver.Resolve<IApplicationSettings>().InstallMode==ApplicationInfo.InstallMode.Portable)
{
var entry=Assembly.GetEntryAssembly();
// GetEntryAssembly can return null, for example when hosted from unmanaged code; portable handling
// is then skipped.
if(entry!=null)
{
var pathToExe=Path.GetDirectoryName(entry.Location);
_dependencyResolver.Resolve<IApplicationLogicHandler>().HandlePortableStartup(_dependencyResolver.Resolve<IPlatformServices>().DataDirectory,_dependencyResolver.Resolve<IProductInfo>().ProductVersion,pathToExe,runMainApp);
}
}

var settings=_dependencyResolver.Resolve<IApplicationSettings>();
var storage=_dependencyResolver.Resolve<DataStorage.IStorageLocation>();
var mono=_dependencyResolver.Resolve<IPlatformServices>();

// This runs in both install modes, after portable handling.
BrainStatics.SetupBrainStatics(settings,storage,mono.ConfigurationDataPath);
}
}
}
