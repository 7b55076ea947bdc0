/*
 * Registers the services for the macOS desktop build in a TinyIoC container and builds the app
 * description that goes into it. The shared desktop registrar runs first, then the platform
 * implementations are bound as singletons. Last, CreateAppInfo reads the running OS version
 * string, parses it with a regular expression into a System.Version, and packages it with the
 * entry assembly's version and fixed platform and UI kind values.
 */
using System;
using Foundation;
using TinyIoC;

namespace LorroTo
{
    internal static partial class MacMain
    {
        public static void RegisterServices(TinyIoCContainer container,
                                            WelreLio.___xxxx____x___x___xx_x_.IClientDependencies clientConfig,
                                            WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions coreConfig)
        {
            // Shared desktop registrations run before the macOS-specific bindings below.
            WelreLio._xxxxx_xx____x___x_____.DesktopServiceRegistrar.RegisterServices(container, clientConfig, coreConfig);
            container.Register<WelreLio.SkiaCommon.ISkiaTypefaceManager, WelreLio.Drawing.SkiaSharp.SkiaTypefaceManager>().AsSingleton();
            container.Register<WelreLio.Drawing.SkiaSharp.ISkiaNativeImageLoader, MacNativeImageLoader>().AsSingleton();
            container.Register<WelreLio.Graphics.IGraphicsManager, WelreLio.Drawing.SkiaSharp.SkiaGraphicsManager>().AsSingleton();
            container.Register<WelreLio._x_xxxx___xx_xx_xx_x_.SystemServices>().AsSingleton();
            container.Register<WelreLio.Design.INativeDesktopUtilities, NativeDesktopUtilities>().AsSingleton();
            // Both interfaces map to the same concrete type, but each registration holds its own
            // singleton, so they get separate instances.
            container.Register<WelreLio.Core.INativeCoreUtilities, MacNativeUtilities>().AsSingleton();
            container.Register<WelreLio.Client.INativeClientUtilities, MacNativeUtilities>().AsSingleton();
            container.Register<WelreLio.Desktop.Updates.IPlatformUpdateLogic, MacUpdateLogic>().AsSingleton();
            container.Register<Ixlerio.SpellChecker, Ixlerio.WordListSpellChecker>().AsSingleton();
            container.Register<WelreLio.Design.IFileTypeAccessor, MacFileTypeAccessor>().AsSingleton();
            WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription appInfo = CreateAppInfo();
            // Registered as a ready-made instance, so every resolve returns this exact object.
            container.Register<WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription>(appInfo);
        }

        static WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription CreateAppInfo()
        {
            string appName = _x___x___x____xxxxxxxxx.___x_xx_xx____x_x_x__xxx();

            string osVersionString = NSProcessInfo.ProcessInfo.OperatingSystemVersionString;

            // The pattern text comes from STR_LEN_215; the group names read below must match the
            // names it defines.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(STR_LEN_215());

            System.Version osVersion;
            System.Text.RegularExpressions.Match match = regex.Match(osVersionString);
            if (match.Success)
            {
                // int.Parse throws if a captured group is not a number or overflows int.
                int major = int.Parse(match.Groups[STR_LEN_216()].Value);
                int minor = int.Parse(match.Groups[STR_LEN_217()].Value);
                // The patch group may not take part in the match; for example, major 10 and minor
                // 15 with no patch gives Version 10.15.0.
                int patch = match.Groups[STR_LEN_218()].Success ? int.Parse(match.Groups[STR_LEN_219()].Value) : 0;
                osVersion = new System.Version(major, minor, patch);
            }
            else
            {
                // Fallback has four components, so Revision is 0 here, while a parsed version has
                // Revision -1.
                osVersion = new System.Version(0, 0, 0, 0);
            }

            return WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.Create(
                appName,
                System.Reflection.Assembly.GetEntryAssembly().GetName().Version,
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_.Macos,
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_.Gui,
                osVersion,
                osVersionString,
                false);
        }
    }
}
