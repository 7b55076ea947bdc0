/*
 * Describes one client application (name, app and OS version, kind, platform, description and
 * preview flag), with an Id computed from the name instead of supplied. The static constructor
 * probes the host OS once and sets a namespace Guid. The constructor is private, so Create is the
 * way to build an instance, and it derives Id from that namespace and the name.
 * IsOutdatedOperatingSystem combines the host flags with the instance's OperatingSystemVersion.
 */
using System;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public sealed class ClientInfo
    {
        private static readonly Guid NamespaceId;

        public static bool IsMacOS { get; }

        public static bool IsWindows { get; }

        public static bool IsLegacyWindows { get; }

        /// <summary>
        /// Seed is the 16-bit sum of the first four key characters, and character i is XORed with
        /// (seed + 7i) % 255, so running it again with the same key restores the input; key "ABCD"
        /// gives seed 266 and masks 11 and 18 for the first two characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public bool IsOutdatedOperatingSystem
        {
            get
            {
                // True for legacy Windows, or for a Windows host whose version is 8.0 (8.1 fails
                // the Minor check); otherwise only a macOS host can still return true.
                if (!IsLegacyWindows && (!IsWindows || OperatingSystemVersion.Major != 8 || OperatingSystemVersion.Minor >= 1))
                {
                    if (!IsMacOS)
                    {
                        return false;
                    }

                    // On macOS, Major 0 is treated as unknown and gives false, and versions from
                    // 10.13 up give false; for example 10.12 returns true while 10.13 and 11.0
                    // return false.
                    if (!(OperatingSystemVersion.Major != 0 && (OperatingSystemVersion.Major < 10 || (OperatingSystemVersion.Major == 10 && OperatingSystemVersion.Minor < 13))))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        static ClientInfo() 
        {
            NamespaceId = System.Guid.Parse(Decode("S\u000e\u0017M\u0019¶»£¶\u0097Í\u0080Ó\u0093ñú±ìÌÑÚÆÈ(5p-\u0012J\u001dTXs{1<", ""));
            IsMacOS = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX);
            IsWindows = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);
            // Must come after the IsWindows assignment it reads; host version 6.1 gives true and
            // 6.2 gives false.
            IsLegacyWindows = (IsWindows && Environment.OSVersion.Version.Major <= 6 && !(Environment.OSVersion.Version.Minor > 1));
        }

        public string Name { get; }

        public Guid Id { get; }

        public Version AppVersion { get; }

        public WelreLio.Core.ClientKind ClientType { get; }

        public WelreLio.Core.Model.ClientPlatform Platform { get; }

        public Version OperatingSystemVersion { get; }

        public string Description { get; }

        public bool IsPreview { get; }

        public bool IsMobile
        {
            get
            {
                return Platform == WelreLio.Core.Model.ClientPlatform.Android || Platform == WelreLio.Core.Model.ClientPlatform.Ios;
            }
        }
        
        private ClientInfo(
            string name, 
            Guid id, 
            Version appVersion,
            WelreLio.Core.ClientKind clientType, 
            WelreLio.Core.Model.ClientPlatform platform, 
            Version operatingSystemVersion, 
            string description, 
            bool isPreview)
        {
            this.Name = name;
            this.Id = id;
            this.AppVersion = appVersion;
            this.ClientType = clientType;
            this.Platform = platform;
            this.OperatingSystemVersion = operatingSystemVersion;
            this.Description = description;
            this.IsPreview = isPreview;
        }

        public static ClientInfo Create(
            string name, 
            Version appVersion, 
            WelreLio.Core.ClientKind clientType, 
            WelreLio.Core.Model.ClientPlatform platform,
            Version operatingSystemVersion, 
            string description,
            bool isPreview)
        {
            Guid id = WelreLio.Sys.GuidUtility.Create(NamespaceId, name);
            return new ClientInfo(name, id, appVersion, clientType, platform, operatingSystemVersion, description, isPreview);
        }
    }
}
