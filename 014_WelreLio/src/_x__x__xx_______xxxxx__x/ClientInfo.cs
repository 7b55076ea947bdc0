/*
 * Describes the running client: its name, version, kind, platform and operating system details.
 * Instances are made only through Create, which computes the Id with GuidUtility.Create from a
 * fixed namespace GUID and the app name. The static constructor probes the host operating system
 * once through RuntimeInformation and Environment.OSVersion. IsOutdatedOs combines these host-wide
 * flags with the OsVersion the caller passed in.
 */
using System;
using System.Runtime.InteropServices;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;

namespace WelreLio._x__x__xx_______xxxxx__x {
    public sealed class ClientInfo {
        public string AppName { get; }
        public Guid Id { get; }
        public Version AppVersion { get; }

        public WelreLio.Core.ClientKind ClientType { get; }
        public WelreLio.Core.Model.ClientPlatform Platform { get; }
        public Version OsVersion { get; }
        public string OsDescription { get; }

        public bool IsMobile {
            get {
                return Platform == WelreLio.Core.Model.ClientPlatform.Android || Platform == WelreLio.Core.Model.ClientPlatform.Ios;
            }
        }

        /// <summary>
        /// Every argument is stored as given. Only the Id is computed, and it depends solely on
        /// appName and the static namespace.
        /// </summary>
        public static ClientInfo Create(string appName,
                                        Version appVersion,
                                        WelreLio.Core.ClientKind clientType,
                                        WelreLio.Core.Model.ClientPlatform platform,
                                        Version osVersion,
                                        string osDescription)
        {
            Guid guid = WelreLio.Sys.GuidUtility.Create(ClientNamespace, appName);
            return new ClientInfo(appName, guid, appVersion, clientType, platform, osVersion, osDescription);
        }

        private ClientInfo(string appName,
                           Guid id,
                           Version appVersion,
                           WelreLio.Core.ClientKind clientType,
                           WelreLio.Core.Model.ClientPlatform platform,
                           Version osVersion,
                           string osDescription)
        {
            AppName = appName;
            Id = id;
            AppVersion = appVersion;
            ClientType = clientType;
            Platform = platform;
            OsVersion = osVersion;
            OsDescription = osDescription;
        }
        
        /// <summary>
        /// Legacy Windows hosts are always outdated. On other Windows hosts, an OsVersion of 8.0 is
        /// outdated. In every remaining case the result is the macOS test: the host must be macOS
        /// and OsVersion below 10.13. For example, 10.12 is outdated, 10.13 is not, and a major
        /// version of 0 is treated as not outdated. On a Windows host IsMacOS is false, so that
        /// test yields false.
        /// </summary>
        public bool IsOutdatedOs {
            get {
                if (!IsLegacyWindows) {
                    if (!IsWindows)
                        return IsMacOS &&
                               OsVersion.Major != 0 &&
                               (OsVersion.Major < 10 ||
                                OsVersion.Major == 10 &&
                                OsVersion.Minor < 13);
                    if (OsVersion.Major != 8 || OsVersion.Minor >= 1)
                        return IsMacOS &&
                               OsVersion.Major != 0 &&
                               (OsVersion.Major < 10 ||
                                OsVersion.Major == 10 &&
                                OsVersion.Minor < 13);
                }
                return true;
            }
        }

        /// <summary>
        /// Parsed in the static constructor. Text that Guid.Parse cannot read there would make the
        /// whole type fail to initialise.
        /// </summary>
        private static readonly Guid ClientNamespace;

        public static bool IsMacOS { get; }

        public static bool IsWindows { get; }

        public static bool IsLegacyWindows { get; }

        static ClientInfo() {
            ClientNamespace = Guid.Parse(Decode("", "\\(U6\u000B¯âÍÉÁ"));
            IsMacOS = RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
            IsWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
            // A Windows host counts as legacy when its major version is at most 6 and its minor
            // version at most 1. For example, 6.1 is legacy and 6.2 is not.
            IsLegacyWindows =
                IsWindows && Environment.OSVersion.Version.Major <= 6 && !(Environment.OSVersion.Version.Minor > 1);
        }

        /// <summary>
        /// Same XOR routine as the other classes. The key is the sum of the first four keyText
        /// characters, and each character is XORed with (key + 7·i) % 255.
        /// </summary>
        private static string Decode(string value, string keyText) {
            char key = (char) (keyText[0] +
                               keyText[1] +
                               keyText[2] +
                               keyText[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
