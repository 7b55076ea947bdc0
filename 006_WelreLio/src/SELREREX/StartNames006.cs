// Join: the Windows start's names for the core's start objects, which the macOS start (005 AppDelegate.2.cs) builds in the
// same order under their built names: the services object made on the container's resolver (014 CoreStartNames.cs; 005
// AppDelegate.cs calls it TinyIoCBootstrapper), and the client's dependencies interface it is told through how to run work
// on the UI thread (010 ClientDependencies.cs; AppDelegate.cs: CoreImpl.InvokeOnMainThread); and the UI's start that the start
// awaits with the services object, the resolver and its callback once the windows stand (015 Desktop/DesktopApp.cs StartAsync,
// which the other Windows start, 013 SELREREX/WelreLioApp.cs, awaits as desktopCoreContainer.InitializeAppAsync).
global using CentralManagerV3 = WelreLio._xxxxxx__x_xxxxx__xxx__._xxx_x___xx__xx___x;
global using ICentralManagerV3 = WelreLio.___xxxx____x___x___xx_x_.__x_x________x__xxx_xx_x;
global using Bootstrapper = WelreLio.Desktop.DesktopApp;
