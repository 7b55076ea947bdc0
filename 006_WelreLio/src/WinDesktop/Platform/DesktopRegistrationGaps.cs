// Gap (join): DesktopRegistration.Register, which the Windows platform registration (PlatformRegistration.cs) calls first,
// in the place where the macOS start's registration (005 MacMain.RegisterServices) calls the client registration: the
// desktop's client registration is built as 015 _xxxxx_xx____x___x_____/DesktopServiceRegistrar.cs (its readable copy
// 015 Desktop/DesktopRegistration.cs, under this name, is not built). It hands on to it with the same three things; the
// core settings the Windows start makes (SELREREX/StartRegistrationGaps.cs) are the core's start settings it takes.
namespace WelreLio.WinDesktop.Platform
{
    internal static class DesktopRegistration
    {
        public static void Register(TinyIoC.TinyIoCContainer container, ClientMode clientMode, WelreLio.Core.CoreOptions coreOptions)
        {
            WelreLio._xxxxx_xx____x___x_____.DesktopServiceRegistrar.RegisterServices(container, clientMode,
                (WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions)coreOptions);
        }
    }
}
