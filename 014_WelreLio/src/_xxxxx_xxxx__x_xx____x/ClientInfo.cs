/*
 * Describes one client application instance and reports which operating system family the running
 * process is on. The static constructor fills the namespace GUID and the OS flags once per
 * process, before any member is used. Create is the only way to build an instance, and it derives
 * ClientId from that namespace and the client name through GuidUtility.Create. IsOutdatedOs
 * combines the process-wide OS flags with the instance's own OsVersion.
 */
using System;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public sealed class ClientInfo
    {
        static ClientInfo()
        {
            ClientIdNamespace = Guid.Parse(DecodeString("x+0h\u0002[DN\u00AD²ê¥ø\u008E\u009E\u0087Ú\u0089ëôáë×ÄÉ\u0094É5o&yG\u001E\0T[", "Õ·Ft"));
            IsMac = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX);
            IsWindows = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);
            // Requires both major <= 6 and minor <= 1, so version 6.1 gives true and 6.2 gives
            // false.
            IsWindows7OrOlder = IsWindows && Environment.OSVersion.Version.Major <= 6 && Environment.OSVersion.Version.Minor <= 1;
        }

        private ClientInfo(
            string clientName,
            Guid clientId,
            Version clientVersion,
            WelreLio.Core.ClientKind clientKind,
            WelreLio.Core.Model.ClientPlatform platform,
            Version osVersion,
            string details,
            bool isEnabled)
        {
            ClientName = clientName;
            ClientId = clientId;
            ClientVersion = clientVersion;
            ClientKind = clientKind;
            Platform = platform;
            OsVersion = osVersion;
            Details = details;
            IsEnabled = isEnabled;
        }
        public string ClientName { get; }
        public Guid ClientId { get; }

        public Version ClientVersion { get; }

        public WelreLio.Core.ClientKind ClientKind { get; }

        public WelreLio.Core.Model.ClientPlatform Platform { get; }

        public Version OsVersion { get; }

        public string Details { get; }

        public bool IsEnabled { get; }

        public bool IsMobile => Platform == WelreLio.Core.Model.ClientPlatform.Android ||
                                Platform == WelreLio.Core.Model.ClientPlatform.Ios;
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is three alternatives. The Windows and
        /// Mac tests use the current process's flags, not Platform. On a Mac, 10.12 is outdated,
        /// 10.13 and 11.0 are not, and major version 0 never is. On Windows, 8.0 is outdated and
        /// 8.1 is not.
        /// </summary>
        public bool IsOutdatedOs =>
            IsWindows7OrOlder ||
            IsWindows && OsVersion.Major == 8 && OsVersion.Minor < 1 ||
            IsMac && OsVersion.Major != 0 &&
            (OsVersion.Major < 10 || OsVersion.Major == 10 && OsVersion.Minor < 13);

        public static bool IsMac { get; }

        public static bool IsWindows { get; }

        public static bool IsWindows7OrOlder { get; }
        private static readonly Guid ClientIdNamespace;

        /// <summary>
        /// The id is not a parameter: it is always computed from clientName, so callers cannot
        /// choose it.
        /// </summary>
        public static ClientInfo Create(string clientName,
            Version clientVersion, WelreLio.Core.ClientKind clientKind,
            WelreLio.Core.Model.ClientPlatform platform,
            Version osVersion, string details, bool isEnabled)
        {
            var clientId = WelreLio.Sys.GuidUtility.Create(ClientIdNamespace, clientName);
            return new ClientInfo(clientName, clientId, clientVersion, clientKind,
                platform, osVersion, details, isEnabled);
        }

        /// <summary>
        /// Uses the same XOR scheme: the seed sums the first four key characters, and position i
        /// uses the mask (seed + 7*i) % 255.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
