namespace WelreLio._xx_x__xx__xx_x_x___x._x_x__xxx_xx___x_______x
{
    using Microsoft.Win32;
    using System;
    using WelreLio._x_xx__xx_____xxx___x__x;

    internal static class PlatformInfoProvider
    {
        private static readonly string RegistryKeyPath = Decode(string.Empty, "Ê\x0088ò\x0085í3ip<¾%·Ë÷[,");

        public static __xxxxxxx_x__xx____xx_x_ ____x___xxx__xxx____x_x()
        {
            string name = __xx___x_x_x_x___x___x_x._x_x_xxx___xxx____xx_xx<string>(RegistryHive.LocalMachine, RegistryView.Registry64, Decode("\x008dªª§\x00adC[UKSLOAU2')\"\x0001'\x0019\x000b\tôèéçýÓÂÈ", "\x0087. \t\x001b©ýðÌåZZ\x0017"), Decode((string) string.Empty, (string) string.Empty));
            string label = ReadVersionLabel();
            Version osVersion = ReadOsVersion();
            return __xxxxxxx_x__xx____xx_x_.__xx_____x_x__x_xxx_xxx(name, System.Reflection.Assembly.GetEntryAssembly().GetName().Version, ____xx__xxxx__x__x_xx_x._xx__x__x_x_xx_xxxxxxx_.Windows, ____xx__xxxx__x__x_xx_x._____xx_______xxxx_x__xx.Desktop, osVersion, label, false);
        }

        private static Version ReadOsVersion()
        {
            int build;
            if (!int.TryParse(__xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("\x0001<\"%;\x000b\x00181\x000fèäëØèÉÉ×Ë", "<p\x0010\x0085CZ\x001b_O")), out build))
            {
                return new Version(0, 0, 0, 0);
            }
            int major;
            int minor;
            if (__xx___x_x_x_x___x___x_x._x__x_xx_x_xx_x___xx_xxx<int>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("ÂýýäøÊßÿØª¨¼\x0083¹\x0091\x0099\x0098\x0097nI{x~FX", (string) string.Empty), out major))
            {
                if (__xx___x_x_x_x___x___x_x._x__x_xx_x_xx_x___xx_xxx<int>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("iDJM## \x0016\x000b\x0007\x001f\x0005(àþàóÎÆáÃÐ¦®\x00a0", (string) string.Empty), out minor))
                {
                    return new Version(major, minor, build);
                }
                return new Version(0, 0, 0, 0);
            }
            string[] parts = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("ÊååìÀÂÇì¤º¼¿²\x008a", "DÐÔ\x009fð%*Û")).Split('.', StringSplitOptions.None);
            int parsedMajor = 0;
            int parsedMinor = 0;
            if (((parts.Length == 2) && int.TryParse(parts[0], out parsedMajor)) && int.TryParse(parts[1], out parsedMinor))
            {
                return new Version(parsedMajor, parsedMinor, build);
            }
            return new Version(0, 0, 0, 0);
        }

        private static string ReadVersionLabel()
        {
            string label = __xx___x_x_x_x___x___x_x._x_x_xxx___xxx____xx_xx<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("&\x000fëïçúÔéÏØÙ", (string) string.Empty));
            string suffix = null;
            if (__xx___x_x_x_x___x___x_x._x__x_xx_x_xx_x___xx_xxx<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("b{k`X68;6\x000e", "ß\x0016\x0001*·"), out suffix))
            {
                label = label + Decode("Ò", "Êµ²¿ð\x0089°i\x0080ï") + suffix;
            }
            return label;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char) (((key[0] + key[1]) + key[2]) + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ ((seed + (i * 7)) % 0xff));
            }
            return new string(chars);
        }
    }
}
