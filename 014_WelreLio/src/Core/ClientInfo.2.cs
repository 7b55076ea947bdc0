/*
 * Describes the running client: app version, edition, platform and OS, plus host checks computed
 * once when the type loads. The static constructor parses NamespaceId and reads the runtime OS
 * flags before any member is used. Create then derives Id from NamespaceId and the name through
 * GuidUtility and passes everything to the private constructor, so every instance is built through
 * Create. IsUnsupportedOperatingSystem combines the static host flags with the instance's
 * OsVersion.
 */
using System;
using WelreLio.Core.Model;
using WelreLio.Utilities;

namespace WelreLio.Core
{
    public sealed class ClientInfo
    {
        private static readonly Guid NamespaceId;

        public static bool IsMac
        {
            get;
        }

        /// <summary>
        /// The key needs at least four chars, or indexing throws. The first four are summed into a
        /// seed, and char i is XORed with (seed + 7*i) % 255; for example, seed 300 gives masks 45,
        /// 52 and 59 for i = 0, 1 and 2.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (((seed + (i * 7)) % 255)));
            }

            return new string(chars);
        }

        public static bool IsWindows
        {
            get;
        }

        public static bool IsLegacyWindows
        {
            get;
        }

        public bool IsUnsupportedOperatingSystem
        {
            get
            {
                // Legacy Windows is always unsupported. Otherwise Windows 8.0 is rejected, and a
                // Mac below 10.13 is rejected: 10.12 gives true, while 10.13 and 11.0 give false.
                // A Mac OsVersion with Major 0 is treated as unknown and passes.
                if (!IsLegacyWindows)
                {
                    if (IsWindows && (OsVersion.Major == 8 && OsVersion.Minor < 1))
                    {
                        return true;
                    }

                    return IsMac && OsVersion.Major != 0 && (OsVersion.Major < 10 || (OsVersion.Major == 10 && OsVersion.Minor < 13));
                }

                return true;
            }
        }

        static ClientInfo()
        {
            NamespaceId = Guid.Parse(Decode("", "\"e\u0011c¯_ê."));
            IsMac = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX);
            IsWindows = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);
            // Major must be at most 6 and Minor at most 1, so 6.1 counts as legacy and 6.2 does
            // not.
            IsLegacyWindows = IsWindows && System.Environment.OSVersion.Version.Major <= 6 && System.Environment.OSVersion.Version.Minor <= 1;
        }

        public string Name
        {
            get;
        }

        public Guid Id
        {
            get;
        }

        public Version AppVersion
        {
            get;
        }

        public ProductEdition Edition
        {
            get;
        }

        public PlatformType Platform
        {
            get;
        }

        public Version OsVersion
        {
            get;
        }

        public string OsDescription
        {
            get;
        }

        public bool IsPrerelease
        {
            get;
        }

        public bool IsMobile
        {
            get
            {
                // Only Android and Ios count as mobile.
                if (Platform != PlatformType.Android)
                {
                    return Platform == PlatformType.Ios;
                }

                return true;
            }
        }

        private ClientInfo(string name, Guid id, Version appVersion, ProductEdition edition, PlatformType platform, Version osVersion, string osDescription, bool isPrerelease)
        {
            Name = name;
            Id = id;
            AppVersion = appVersion;
            Edition = edition;
            Platform = platform;
            OsVersion = osVersion;
            OsDescription = osDescription;
            IsPrerelease = isPrerelease;
        }

        public static ClientInfo Create(string name, Version appVersion, ProductEdition edition, PlatformType platform, Version osVersion, string osDescription, bool isPrerelease)
        {
            Guid id = Utilities.GuidUtility.Create(NamespaceId, name);
            return new ClientInfo(name, id, appVersion, edition, platform, osVersion, osDescription, isPrerelease);
        }
    }
}
