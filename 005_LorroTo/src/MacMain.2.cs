using System;
using System.Reflection;
using System.Text.RegularExpressions;
using TinyIoC;

namespace LorroTo
{
    internal static class MacMain
    {
        /// <summary>
        /// Registers the Mac implementations of the platform services.
        /// </summary>
        public static void _xxx__x_____xxxx___x_xx_(TinyIoCContainer container,
            WelreLio.___x___________xx_x_xx.__x_x_xx_x_xxx_x__x_xx_x clientSettings,
            WelreLio._xx__x_x__xx_x___x_xx_._____x_xxxx___x__x__x__x coreSettings)
        {
            WelreLio.___x__xx_xx____x___x_xx_._x____xx___x___xxxxxx_xx.____x__xx___x______xx_x_(container, clientSettings, coreSettings);
            container.Register<WelreLio._____x___xxxx_xxx_xx_xx.ISkiaTypefaceManager, Ixlerio.__x___x_xxx__xx_xxxxxx._x_xx_x_______x__x_xxxx_>().AsSingleton();
            container.Register<WelreLio.Drawing.SkiaSharp.ISkiaNativeImageLoader, __xx___x_x_xx__xx__xx_>().AsSingleton();
            container.Register<WelreLio._xx__xx__xxxx_xxxxx_xxx_.IGraphicsManager, WelreLio.Drawing.SkiaSharp.___xx__xx_xx___x__xxx>().AsSingleton();
            container.Register<WelreLio._x_______xxx_xxx__x_x_.__x_x__xx_x_xxxx_xxxxx>().AsSingleton();
            container.Register<WelreLio.___x__xx_xx____x___x_xx_.INativeDesktopUtilities, MacDesktopUtilities>().AsSingleton();
            container.Register<WelreLio._xx__x_x__xx_x___x_xx_.INativeCoreUtilities, MacNativeUtilities>().AsSingleton();
            container.Register<WelreLio.___x___________xx_x_xx.INativeClientUtilities, MacNativeUtilities>().AsSingleton();
            container.Register<WelreLio.___x__xx_xx____x___x_xx_._x__x_xx_xxx__x_x_xxxx_.IPlatformUpdateLogic, ___x___x______x__x_x_xx_>().AsSingleton();
            container.Register<Ixlerio.____x__xx___x_____xx, Ixlerio.__x_xxxxx_xxxx__x____x._x_x__x_x___xx_xx___xxx_>().AsSingleton();
            container.Register<WelreLio.___x__xx_xx____x___x_xx_.IFileTypeAccessor, __xx_xxx__x_x_______xxx_>().AsSingleton();

            WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_ clientInfo = CreateClientInfo();
            container.Register<WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_>(clientInfo);
        }

        /// <summary>
        /// Builds the client information from the application and operating system versions.
        /// </summary>
        private static WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_ CreateClientInfo()
        {
            string machineName = _x___x___x____xxxxxxxxx.___x_xx_xx____x_x_x__xxx();
            string osVersionText = Foundation.NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
            Regex versionPattern = new Regex(Decode("", ""));
            Version osVersion;
            Match match = versionPattern.Match(osVersionText);
            if (match.Success)
            {
                int major = int.Parse(match.Groups[Decode("5\u001Eìâæ", "á.nù÷I76")].Value);
                int minor = int.Parse(match.Groups[Decode("ìÁÁÙÏ", "")].Value);
                int build = match.Groups[Decode("", "\u008CòÀ§6ÉP?ôh\u0089")].Success
                    ? int.Parse(match.Groups[Decode("óÍÖª©", "")].Value)
                    : 0;
                osVersion = new Version(major, minor, build);
            }
            else
            {
                osVersion = new Version(0, 0, 0, 0);
            }

            return WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_.____x_x__xxx_x__x_xxx__(
                machineName,
                Assembly.GetEntryAssembly().GetName().Version,
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx__x_xx___xx_xx_.Desktop,
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx____xx_xx____xx_x__.Mac,
                osVersion,
                osVersionText,
                false);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
