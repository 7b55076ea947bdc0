/*
 * Holds an immutable description of a client application and the operating system it reports, plus
 * a few platform checks. Create derives the Id from the app name with GuidUtility.Create and
 * AppNamespace, then the private constructor stores every value unchanged. IsMac, IsWindows and
 * IsLegacyWindows are computed once, at type initialization, from the process that is running.
 * IsOutdatedOs combines those running-host flags with the stored OsVersion.
 */
using System;
using System.Runtime.InteropServices;
using WelreLio._xxx__xxx__xx__x__x_xxxx;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public sealed class ClientInfo
    {
        public Version OsVersion { get; }

        public string OsDescription { get; }

        public WelreLio.Core.ClientKind ClientType { get; }

        public _xx_xxxx___xx_x____xxx_.OsType Platform { get; }

        public Version AppVersion { get; }

        public string AppName { get; }

        public Guid Id { get; }

        public bool IsOutdatedOs
        {
            get
            {
                // The Windows and macOS tests use the running host, not Platform. On macOS, 10.12
                // counts as outdated and 10.13 does not, and a major version of 0 never counts. On
                // Windows, 8.0 (major 8, minor below 1) counts as outdated.
                return IsLegacyWindows || (IsWindows && this.OsVersion.Major == 8 && this.OsVersion.Minor < 1) || (IsMac && this.OsVersion.Major != 0 && (this.OsVersion.Major < 10 || (this.OsVersion.Major == 10 && this.OsVersion.Minor < 13)));
            }
        }

        private ClientInfo(string appName, Guid id, Version appVersion, WelreLio.Core.ClientKind clientType, _xx_xxxx___xx_x____xxx_.OsType platform, Version osVersion, string osDescription)
        {
            this.AppName = appName;
            this.Id = id;
            this.AppVersion = appVersion;
            this.ClientType = clientType;
            this.Platform = platform;
            this.OsVersion = osVersion;
            this.OsDescription = osDescription;
        }

        public bool IsMobile
        {
            get
            {
                // Only the Android and Ios values count as mobile.
                return this.Platform == _xx_xxxx___xx_x____xxx_.OsType.Android || this.Platform == _xx_xxxx___xx_x____xxx_.OsType.Ios;
            }
        }

        public static ClientInfo Create(string appName, Version appVersion, WelreLio.Core.ClientKind clientType, _xx_xxxx___xx_x____xxx_.OsType platform, Version osVersion, string osDescription)
        {
            // Callers cannot pass an Id; it always comes from appName under the fixed
            // AppNamespace.
            Guid id = WelreLio.Common.GuidUtility.Create(AppNamespace, appName);
            return new ClientInfo(appName, id, appVersion, clientType, platform, osVersion, osDescription);
        }

        public static bool IsMac { get; } = RuntimeInformation.IsOSPlatform(OSPlatform.OSX);

        public static bool IsWindows { get; } = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

        /// <summary>
        /// Both parts must hold: 6.1 and 6.0 give true, while 6.2 gives false because its minor is
        /// above 1.
        /// </summary>
        public static bool IsLegacyWindows { get; } = ClientInfo.IsWindows && Environment.OSVersion.Version.Major <= 6 && Environment.OSVersion.Version.Minor <= 1;

        private static readonly Guid AppNamespace = Guid.Parse(ClientInfo.Unscramble(":u~*@\u001D\u0002\u000Co|4g:HXE\u0018·¥¶£\u00AD\u0091\u0086\u008BÚ÷ô¬ç¾\u0086ÝÁ\u009Be", "ª¹NWkÔc\u009Co2"));

        /// <summary>
        /// Each character is XORed with (seed + 7·i) % 255, so the mask stays in 0..254. Applying
        /// it twice with the same key returns the input. For example, with seed 100, index 2 is
        /// XORed with 114.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // Reads key[0] through key[3], so key needs at least four characters. The cast to char
            // keeps the sum within 16 bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
