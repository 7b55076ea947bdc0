/*
 * Wires the Windows desktop build's services into the TinyIoC container. The shared desktop
 * registrations are made first. Then the Windows implementations of graphics, native utilities,
 * update logic, platform services and file-type access are mapped to their interfaces. Last, a
 * platform settings object is created once and registered as a ready instance.
 */
namespace WelreLio.WinDesktop.Platform
{
    using Ixlerio;
    using Ixlerio.Windows;
    using WelreLio.Client;
    using WelreLio.Desktop;
    using WelreLio.Graphics;
    using WelreLio.Core;
    using WelreLio.WinDesktop.Graphics;
    using WelreLio.WinUI.Platform.Wpf;
    using WelreLio.WindowsPlatform;
    using WelreLio._xx__xx__x___x__xx______.WpfDesktop;

    internal static class PlatformRegistration
    {
        public static void Register(TinyIoC.TinyIoCContainer container, ClientMode clientMode, CoreOptions coreOptions)
        {
            DesktopRegistration.Register(container, clientMode, coreOptions);
            // Every mapping from here down is added after the shared desktop registrations above.
            container.Register<IGraphicsManager, WpfGraphicsManager>().AsSingleton();
            container.Register<INativeDesktopUtilities, NativeDesktopUtilities>().AsSingleton();
            container.Register<INativeClientUtilities, NativeUtilities>().AsSingleton();
            container.Register<INativeCoreUtilities, NativeUtilities>().AsSingleton();
            container.Register<UpdateManager.IPlatformUpdateLogic, WindowsUpdateLogic>().AsSingleton();
            container.Register<IPlatformServices, WindowsPlatformServices>().AsSingleton();
            container.Register<IFileTypeAccessor, WindowsFileTypeAccessor>();
            IPlatformSettings platformSettings = PlatformSettingsFactory.Create();
            container.Register<IPlatformSettings>(platformSettings);
        }
    }
}
