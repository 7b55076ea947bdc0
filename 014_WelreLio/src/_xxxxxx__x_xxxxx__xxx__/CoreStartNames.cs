// Gap: names of the program's start that no file declares. The core's start settings, which the macOS start (005
// AppDelegate) fills and hands to the service registrations (005 MacMain.RegisterServices, 015 DesktopServiceRegistrar,
// 010 BrainClientRegistration), the storage paths and the client's database manager; the platform they name; and the
// services object the start builds on the container's resolver and hands on as the client's dependencies; the app
// description's platform flags and the factory MacMain makes it with; the log file's name. Only the members those files set and read.
using System;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    // the core's options as the start hands them on: 010 BrainClientRegistration passes them to the core's registration
    // (Core/CoreRegistration.RegisterServices), which takes CoreOptions
    public class CoreStartOptions : WelreLio.Core.CoreOptions
    {
        // the root folder of the app's data; the paths below lie under it
        public string DataDirectory { get; set; }
        public string _xxx__x_x______x_xx___xx { get; set; }
        public string ShortRootFolder { get; set; }
        public string BrainsDirectory { get; set; }
        public long ___xxx_x___xxx__xxxx { get; set; }
        public long ___xxxx_____x____x_xx__x { get; set; }
        public ____xx_xxxxx__x__xx_._x__x_xx_xxxxxxxxx__x_x _x_x__xx_____x_xxxx_ { get; set; }
        public bool ____x__x___x_xx_x_xx_ { get; set; }
        public bool _xxx_x_x_xxx_____xx_x_x { get; set; }
        public bool _xxxxxxx__x_xx_x___x_xx { get; set; }
        public bool __x_x__x____x__xxx_xxx_ { get; set; }
        public bool _xxxx___x_x_x__x____xx { get; set; }
    }

    // the start's services object: made on the container's resolver, registered as the client's dependencies
    // (010 BrainClientRegistration), then started with the UI thread's invoker; the start hands it to the UI's start as the
    // platform services (its readable twins: 004 Main.ki.cs DependencyContainer(resolver), which DesktopApp.5.cs takes as
    // PlatformServices and asks GetService<T>): the services the container resolves, and the data root and its support
    // folder as the start sets them on the core's settings (004 Main.ki.cs DataDirectory, SupportDirectory), which the
    // core's registration puts in the container as its CoreOptions.
    // Join: it is the client's start (010 Client/ClientStartup.cs), as its other versions are (015 Desktop/DesktopPlatform.cs
    // : ClientPlatform, IocContainer.cs : the client start ___xx_xx__xxxxxxxxxxx_x_ of 010 WelreLio.Client.cs), and the call
    // the start makes on it after the registration, with the UI thread's invoker (006 WelreLioApp.cs: with none), is the
    // client start's Start (004 AppDelegate.cs calls that copy's start method there).
    public class DependencyContainer : WelreLio.Client.ClientStartup, WelreLio.___xxxx____x___x___xx_x_.IClientDependencies, WelreLio.Core.IPlatformServices
    {
        private readonly WelreLio.Core.IDependencyResolver resolver;

        public DependencyContainer(WelreLio.Core.IDependencyResolver resolver) : base(resolver)
        {
            this.resolver = resolver;
        }

        public void _x____x_xx_xxx__x_xxxx(Action<Action> invoker) => Start(invoker);

        public string DataDirectory => Settings.DataDirectory;

        public T Get<T>() where T : class => resolver.Resolve<T>();

        private CoreStartOptions Settings => (CoreStartOptions)resolver.Resolve<WelreLio.Core.CoreOptions>();
    }

    // the app's description (005 MacMain.CreateAppInfo builds it); the platform flags that the UI's files read here
    // hand on to the built app description ____x___xxxxx_x_xx_xxxx.ApplicationInfo, which holds them
    public class AppDescription
    {
        // macOS (the ⌘ symbols and the application-wide main menu depend on it)
        public static bool _x_x___xx__x_xxx_____x_ => WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs;

        // Windows
        public static bool IsWindows => WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows;

        // what 005 MacMain.CreateAppInfo hands the factory below: the app's name and version, its client kind and
        // interface, the system's version and description, and a last flag (its readable twin MacPlatformRegistration.cs
        // hands the same seven to ApplicationFolders.Create, the Windows twin 013 PlatformInfo.Create names it Option)
        public string AppName { get; private set; }
        public Version AppVersion { get; private set; }
        public ____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_ ClientKind { get; private set; }
        public ____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_ Interface { get; private set; }
        public Version OsVersion { get; private set; }
        public string OsDescription { get; private set; }
        public bool Option { get; private set; }

        public static AppDescription Create(string appName, Version appVersion,
            ____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_ clientKind, ____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_ userInterface,
            Version osVersion, string osDescription, bool option)
        {
            return new AppDescription
            {
                AppName = appName, AppVersion = appVersion, ClientKind = clientKind, Interface = userInterface,
                OsVersion = osVersion, OsDescription = osDescription, Option = option
            };
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    // the platform the core runs for (the settings' platform, CoreSettings' mode)
    public enum _x__x_xx_xxxxxxxxx__x_x
    {
        _x_xxx_____x_xx_x__x_,
    }

    // the client kind and the interface of the app's description (005 MacMain.CreateAppInfo: Macos, Gui)
    public enum _xx_x__xxxxxx_xxxx_xx_x_
    {
        Macos,
    }

    public enum __x_xx_xx_x_x__xxxxx_x_
    {
        Gui,
        // the system family StoragePaths (__xx___xxxx__xx___xxx_x) compares the description's fourth value with
        Windows,
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x
{
    public partial class _xxxxx_x__xx___xxxx_
    {
        // the log file under the app's data root, where the start points the log manager (005 AppDelegate) and where the
        // client's diagnostics read it (010 Client/DiagnosticsManager: "Logs", "Output.log")
        public static readonly string LogFileName = System.IO.Path.Combine("Logs", "Output.log");
    }
}
