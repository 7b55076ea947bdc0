using System;
using System.Reflection;

namespace WelreLio._xxx_xx_xx____xx_x_xx.______x__xxxx_x__x__x__x
{
    static class PlatformInfoProvider
    {
        private static readonly string RegistryKeyPath = DecodeString("", "");

        public static WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx _xx__xx__xxx_xx___x_x___()
        {
            string registryId = _xx________x__xx___x_xxx.__x___x____xxx__x_xx_x__<string>(
                Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64,
                DecodeString("", ""),
                DecodeString("", "^0-\u009Cï\u00ADR"));

            string osName = GetOsName();

            System.Version osVersion = GetOsVersion();

            return WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx._xx_xxx__xxx__xxxx_x_xxx(
                registryId, Assembly.GetEntryAssembly().GetName().Version,
                WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_xx___x_x__x____x__.___xxx__x__x__x_xx_x____,
                    WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xxxx__x_x_x_x_xx__x____.__xx_xx__x____xxx__xx_,
                    osVersion, osName, false);
        }

        private static string DecodeString(string encoded, string key)
        {
            char[] keyChars = key.ToCharArray();
            char seed = (char)(keyChars[0] + keyChars[1] +
                               keyChars[2] + keyChars[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^
                                      ((seed + index * 7) % 255));
            }

            return new string(chars);
        }

        private static System.Version GetOsVersion()
        {
            if (!int.TryParse(_xx________x__xx___x_xxx._x_x____xxx_xx__x_____x_<string>(
                Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath,
                DecodeString("", "")), out int build))
            {
                return new System.Version(0, 0, 0, 0);
            }

            if (_xx________x__xx___x_xxx._x_x_x_xxxxxxxxxxx___x_x<int>(
                    Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath,
                    DecodeString("\u00AD\u0080\u008Evn|mmFDZN\u0015/#+6\t\u0003:\u000Eïëõå", "¯a¯.\u001BÚy\u008C"), out int major))
            {
                if (_xx________x__xx___x_xxx._x_x_x_xxxxxxxxxxx___x_x<int>(
                        Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath,
                        DecodeString("UhVYWW4\n';3\u0011<\u0014\n\u000CïâúÕ×ÄÒÒÌ", ""), out int minor))
                {
                    return new System.Version(major, minor, build);
                }

                return new System.Version(0, 0, 0, 0);
            }

            string[] versionParts = _xx________x__xx___x_xxx._x_x____xxx_xx__x_____x_<string>(
                Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath,
                DecodeString("", "")).Split('.');
            if (versionParts.Length == 2 &&
                int.TryParse(versionParts[0], out int partMajor) &&
                int.TryParse(versionParts[1], out int partMinor))
            {
                return new System.Version(partMajor, partMinor, build);
            }

            return new System.Version(0, 0, 0, 0);
        }

        private static string GetOsName()
        {
            string name = _xx________x__xx___x_xxx.__x___x____xxx__x_xx_x__<string>(
                Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath,
                DecodeString("", ""));
            if (_xx________x__xx___x_xxx._x_x_x_xxxxxxxxxxx___x_x<string>(Microsoft.Win32.RegistryHive.LocalMachine,
                    RegistryKeyPath, DecodeString("\u00AD¦¸Rn`jIH@", "¯a¯.Úy"), out string edition))
            {
                name += DecodeString("Ô", "Úy") + edition;
            }

            return name;
        }
    }
}
