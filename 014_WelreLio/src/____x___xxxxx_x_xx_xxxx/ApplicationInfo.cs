using System;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    public sealed class ApplicationInfo
    {
        /// <summary>
        /// This specific application's GUID
        /// </summary>
        private static readonly Guid AppId = Guid.Parse(Decode("t/4l\u0006WXBQ¶î¡ü²\u0092\u009BÖ\u008DïðåçëÈÕ\u0090Í1k\"u{\u0012\u001CP_", "ûú\u0003JÙ³"));

        /// <summary>
        /// Whether this is a Mac running OS X
        /// </summary>
        public static bool IsMacOs { get; } = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX);

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i <
                chars.Length; i++)
                chars[i] = (char)(
                    chars[i] ^ ((
                        seed + (i * 7)) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Whether this is Windows
        /// </summary>
        public static bool IsWindows { get; } = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);

        /// <summary>
        /// Whether this is a Windows running Windows 7 or Vista
        /// </summary>
        public static bool IsWindows7OrOlder { get; } = ApplicationInfo.IsWindows && Environment.OSVersion.Version.Major <= 6 && !(Environment.OSVersion.Version.Minor > 1);

        /// <summary>
        /// Whether this OS version is older than the supported minimum (Windows 7 or earlier, Windows 8.0, OS X before 10.13)
        /// </summary>
        public bool IsLegacyOperatingSystem => IsWindows7OrOlder || IsWindows && (OperatingSystemVersion.Major == 8 && OperatingSystemVersion.Minor < 1) ||
                                                (IsMacOs && OperatingSystemVersion.Major != 0 && (OperatingSystemVersion.Major < 10 || (OperatingSystemVersion.Major == 10 && OperatingSystemVersion.Minor < 13)));

        /// <summary>
        /// Human readable name.
        /// </summary>
        public string _x________xx_x__xx_x { get; }

        /// <summary>
        /// Unique to an install of the app.
        /// </summary>
        public Guid __x_x_x_xxx_x_xxxxx_ { get; }

        /// <summary>
        /// The version of this install
        /// </summary>
        public Version __x____xxx__x_xx__xxxxx { get; }

        /// <summary>
        /// The user agent
        /// </summary>
        public WelreLio.Core.ClientKind Kind { get; }

        /// <summary>
        /// The type of device
        /// </summary>
        public WelreLio.Core.Model.ClientPlatform Platform { get; }

        /// <summary>
        /// Version of the OS
        /// </summary>
        public Version OperatingSystemVersion { get; }

        /// <summary>
        /// Friendly name of the OS (not reliable)
        /// </summary>
        public string OperatingSystemName { get; }

        /// <summary>
        /// Whether this device is a mobile device (phone)
        /// </summary>
        public bool IsMobile => Platform == WelreLio.Core.Model.ClientPlatform.Android ||
                                               Platform == WelreLio.Core.Model.ClientPlatform.Ios;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationInfo" /> class.
        /// </summary>
        private ApplicationInfo(string name, Guid installId, Version version, WelreLio.Core.ClientKind userAgent, WelreLio.Core.Model.ClientPlatform deviceType, Version osVersion, string osName)
        {
            _x________xx_x__xx_x = name;
            __x_x_x_xxx_x_xxxxx_ = installId;
            __x____xxx__x_xx__xxxxx = version;
            Kind = userAgent;
            Platform = deviceType;
            OperatingSystemVersion = osVersion;
            OperatingSystemName = osName;
        }

        public static ApplicationInfo ____xx_x_x_x_______xxxxx(string name, Version version, WelreLio.Core.ClientKind userAgent, WelreLio.Core.Model.ClientPlatform deviceType, Version osVersion, string osName)
        {
            var installId = WelreLio.Sys.GuidUtility.Create(AppId, name);

            return new ApplicationInfo(name, installId, version, userAgent, deviceType, osVersion, osName);
        }
    }
}
