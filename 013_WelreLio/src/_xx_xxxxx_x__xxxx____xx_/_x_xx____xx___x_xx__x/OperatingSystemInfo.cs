/*
 * Gathers operating system details from the local machine registry and passes them, with the entry
 * assembly's version, to _xx__xx_____xx___xxxx_._x_x_xxx__xx___x_xxx_x. Create reads one value
 * from the 64-bit registry view, then GetOsName and GetOsVersion read further values under
 * RegistryKeyPath. Every key and value name is produced at run time by Decode.
 */
namespace WelreLio._xx_xxxxx_x__xxxx____xx_._x_xx____xx___x_xx__x
{
    internal static class OperatingSystemInfo
    {
        public static WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_ Create()
        {
            string registryValue = _____x_x_xxx__x_x_x__x_.__xxx_x__xxxx_xx__xxxx<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, Decode("\r**'-ÀÚÊÊÐÍÈÀÖ³¨¨¡\u0080\u00A0\u0098\u0088\u0088thig}SBH", "\u008BÖ\u0004÷M$Ô"), Decode("ßøÃÏÇÛÙ\u0084¿¸¼", "ÝO\u0001d"));
            string osName = GetOsName();
            System.Version osVersion = GetOsVersion();
            return WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._x_x_xxx__xx___x_xxx_x(registryValue, System.Reflection.Assembly.GetEntryAssembly().GetName().Version, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x___xx_x__x__x__x_.__x__x__x_xxx_x__xxxx___x, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x___x_xx_xx_x__xxxxxxx.____x_x__x_xx_xxxx_, osVersion, osName, false);
        }
        private static System.Version GetOsVersion()
        {
            int build;
            if (!int.TryParse(_____x_x_xxx__x_x_x__x_.__xx_x_______x_xxx_xxx_<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("", "")), out build))
            {
                return new System.Version(0, 0, 0, 0);
            }
            int major, minor;
            // Integer major and minor values are tried first. When the major one is found, the
            // minor one must be found too, and the string form below is not tried.
            if (_____x_x_xxx__x_x_x__x_.___xxx__x____x_xxx__<int>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("IdjmCC@v##?%\u0008\0\u001E\0\u0013îæÁãðÆÎÀ", "Í»$\\ø\u0095ô6§\t);"), out major))
            {
                if (_____x_x_xxx__x_x_x__x_.___xxx__x____x_xxx__<int>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("", ""), out minor))
                {
                    return new System.Version(major, minor, build);
                }
                return new System.Version(0, 0, 0, 0);
            }
            // Otherwise a dotted string is split and must have exactly two integer parts; for
            // example "10.0" with build 19045 gives 10.0.19045.
            string[] parts = _____x_x_xxx__x_x_x__x_.__xx_x_______x_xxx_xxx_<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("5\u0008öù÷÷ÔñËÇÏª¥¿", "")).Split('.');
            int majorPart, minorPart;
            if (parts.Length == 2 && int.TryParse(parts[0], out majorPart) && int.TryParse(parts[1], out minorPart))
            {
                return new System.Version(majorPart, minorPart, build);
            }
            return new System.Version(0, 0, 0, 0);
        }
        private static string GetOsName()
        {
            string name = _____x_x_xxx__x_x_x__x_.__xxx_x__xxxx_xx__xxxx<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("", ""));
            string suffix;
            // The suffix is appended after a decoded separator only when this read reports
            // success; otherwise the plain name is returned.
            if (_____x_x_xxx__x_x_x__x_.___xxx__x____x_xxx__<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("UN`}WK3.!;", "¥Ù²ãO\u001BZÝt\u009A"), out suffix))
            {
                name = name + Decode("Á", "õøzx¼") + suffix;
            }
            return name;
        }
        private static string Decode(string text, string key)
        {
            // Only the first four key characters matter, and their sum wraps to 16 bits when cast
            // to char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            int index = 0;
            while (index < chars.Length)
            {
                // % binds tighter than ^, so each character is XORed with (seed + 7 * index) mod
                // 255. For example, seed 100 at index 2 gives 114. Running Decode again with the
                // same key restores the input.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
                index++;
            }
            return new string(chars);
        }
        private static readonly string RegistryKeyPath = Decode("", ",ÚÂD");
    }
}
