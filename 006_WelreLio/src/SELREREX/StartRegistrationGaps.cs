// Gap: the registration the Windows start (SELREREX.WelreLioApp.RunApplication) calls once it has made the container, the
// resolver and the services object, as StaticHelpers.ApplicationDIOperations.RegisterDIObjectsForAppStartUp; declared
// nowhere. It is the step where the macOS start (005 AppDelegate.2.cs) calls its platform registration,
// MacMain.RegisterServices(container, services, settings), after filling the core's start settings with its folders; the
// Windows twin of that registration is WinDesktop/Platform/PlatformRegistration.cs. The Windows start hands its folders
// instead (ApplicationPath) and resolves them from the container right after, so they are registered here, and the core's
// start settings take from them what the macOS start sets from its folders: the data root (the application data directory)
// and the brains folder (the default brains directory the start chose).
namespace WelreLio.Support
{
    using TinyIoC;
    using WelreLio.Support.Files;

    public static class StaticHelpers
    {
        public static class ApplicationDIOperations
        {
            public static void RegisterDIObjectsForAppStartUp(TinyIoCContainer container, ICentralManagerV3 services, ApplicationPath applicationPath)
            {
                container.Register(applicationPath);
                var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions();
                settings.DataDirectory = applicationPath.ApplicationDataDirectory;
                settings.BrainsDirectory = applicationPath.DefaultBrainsDirectory;
                WelreLio.WinDesktop.Platform.PlatformRegistration.Register(container, services, settings);
                // The update logic is registered under its older contract name; the windows resolve the built contract.
                container.Register<WelreLio.Desktop.Updates.IPlatformUpdateLogic>((c, p) => c.Resolve<WelreLio.Desktop.UpdateManager.IPlatformUpdateLogic>());
            }
        }
    }
}
