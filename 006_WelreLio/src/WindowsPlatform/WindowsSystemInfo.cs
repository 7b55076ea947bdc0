/*
 * Collects operating-system and application details from the 64-bit view of the local machine
 * registry and packs them into a SystemInfo. GetSystemInfo reads a product name, then calls
 * GetOsDescription and GetOsVersion, which read values under the shared VersionKeyPath. It
 * combines these with the entry assembly's version and fixed channel and architecture values.
 * Registry names are passed through Decode before each read.
 */
namespace WelreLio.WindowsPlatform 
{
    using Microsoft.Win32;
    using System;
    using System.Reflection;
    using System.Windows;
    using WelreLio.Diagnostics;
    using static WelreLio.RegistryHelper;

    internal static class WindowsSystemInfo 
    {

        public static SystemInfo GetSystemInfo() 
        {
            string productName = GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, Decode("", "Éd\u000Fë\u001BÙ*ïº"), Decode("\n/64\n\u0004\u0014?\nïé", ""));
            string osDescription = GetOsDescription();
            Version osVersion = GetOsVersion();
            // The release channel and CPU architecture are fixed values, not detected. The
            // application version comes from the entry assembly.
            return SystemInfo.Create(productName, Assembly.GetEntryAssembly().GetName().Version, SystemInfoTypes.ReleaseChannel.Canary, SystemInfoTypes.CpuArchitecture.x86, osVersion, osDescription);
        }

        private static Version GetOsVersion() 
        {
            int buildNumber = 0;
            // If the build value does not parse as an integer, the whole result is 0.0.0.0.
            if (!int.TryParse(ReadValue<string>(RegistryHive.LocalMachine, VersionKeyPath, Decode("®\u0081\u0089qo\u007Fl]SDX_\u000C<=5;\u0017", "£ä\u0017NÑ~îåÃ¬§\u008Ej¶P")), out buildNumber)) 
            {
                return new Version(0, 0, 0, 0);
            }
            int major = 0;
            int minor = 0;
            if (RegistryHelper.TryGetValue<int>(RegistryHive.LocalMachine, VersionKeyPath, Decode("*\u0005\u0005\u000Càâç×ÀÂÀÄë¡¹¡°\u008F\u0089\u00A0\u0080\u0091fn`", "$\u009BdE/[\u0012è"), out major)) 
            {
                if (RegistryHelper.TryGetValue<int>(RegistryHive.LocalMachine, VersionKeyPath, Decode("", "Òy¹M'Léà\u0089)\u000Bª"), out minor)) 
                {
                    return new Version(major, minor, buildNumber);
                }
                return new Version(0, 0, 0, 0);
            }
            // Fallback path: the dotted string must split into exactly two integer parts. For
            // example, "10.2" with build 500 gives 10.2.500, while "10.2.1" or "10" gives 0.0.0.0.
            string[] versionParts = ReadValue<string>(RegistryHive.LocalMachine, VersionKeyPath, Decode("", "N]j\u0003s¦ÏNý³")).Split(new char[]{'.'});
            int partMajor = 0;
            int partMinor = 0;
            if (versionParts.Length == 2 && int.TryParse(versionParts[0], out partMajor) && int.TryParse(versionParts[1], out partMinor)) 
            {
                return new Version(partMajor, partMinor, buildNumber);
            }
            return new Version(0, 0, 0, 0);
        }
        private static string GetOsDescription() 
        {
            string description = GetValue<string>(RegistryHive.LocalMachine, VersionKeyPath, Decode("ChNLZUI\n*?<", "JNA9û"));
            string suffix;
            // The suffix is appended after a decoded separator only when the value exists.
            // Otherwise the description is returned as read.
            if (RegistryHelper.TryGetValue<string>(RegistryHive.LocalMachine, VersionKeyPath, Decode("²«DQkgoJE_", "%H\u0002\u0082"), out suffix)) 
            {
                description = description + Decode("e", "") + suffix;
            }
            return description;
        }
        /// <summary>
        /// Character i is XORed with (seed + 7i) mod 255, where seed is the sum of the first four
        /// key characters.
        /// </summary>
        private static string Decode(string text, string key) 
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) 
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// The shared key path for the version and description reads, decoded once when the type is
        /// initialized.
        /// </summary>
        private static readonly string VersionKeyPath = Decode("<9;ÐÜÓËåûãÜß±¥¢·¹\u0092±£\u0092mn~ol\u0006c`g\u0001<\"%;\u000B\u0018%\u001Fóûæùó", "¸c\u001F4â");
    }

}
