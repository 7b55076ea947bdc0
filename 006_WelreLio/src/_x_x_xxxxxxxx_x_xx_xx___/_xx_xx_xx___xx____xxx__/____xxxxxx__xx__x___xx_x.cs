/*
 * Builds a device description from values under the LocalMachine registry hive. Every registry
 * path and value name is stored encoded and recovered by Decode at run time. The public method
 * reads one identifier from the 64-bit view and calls GetOsName and GetOsVersion, which both read
 * from the shared RegistryKeyPath. It then passes these values, the entry assembly's version and a
 * Windows platform value to a factory method on the result type.
 */
using System;
using System.Reflection;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__
{
    static class ____xxxxxx__xx__x___xx_x
    {
        /// <summary>
        /// Decoded once during type initialization and shared by GetOsName and GetOsVersion as the
        /// key they read from.
        /// </summary>
        static readonly string RegistryKeyPath = Decode("\u008B\u0090\u00A0¹£ºQOMUvE_[H-/$\u000B\t\u000C\u0002\u0017\u0015öû¯ØÉøèÇË²¢\u00A0¡\u008A\u0086\u0098\u0082\u0091oi", "");


        public static _xxx_x__xx_x_x_xx_xxxxx_._xxxxxxxxxx_x___x__xx__x _xx_x___xx_xx_xxx_x_xx_x()
        {
            string machineId = _x_xxx___xx____x_x_x__x_.__x_xxx____xxx_xxx_x____<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, Decode("\u008B\u0090\u00A0¹£ºQOMUvE_[H-/$\u000B\u001D\u0017\u0015\u0003\u000Eîïý÷íÌÒ", "îp\u0082öw\u00AD=³p"), Decode("¶biyqqCjAR&", ""));
            string osName = GetOsName();
            Version osVersion = GetOsVersion();
            return _xxx_x__xx_x_x_xx_xxxxx_._xxxxxxxxxx_x___x__xx__x._xxx_x_xx_xxx_x__xxx_xx_(machineId, Assembly.GetEntryAssembly().GetName().Version, default(______xx_____xx______xxx._xx__x_xx__xx____x_xx_x_), ______xx_____xx______xxx.___x_xx_xxx__x_xx__xx_x_.Windows, osVersion, osName);
        }

        static Version GetOsVersion()
        {
            int build;
            if (!Int32.TryParse(_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("\"\u001D\u001D\u0004\u0018êÿÐìÉËÊûÉ®¨´ª", "???")), out build))
            {
                return new Version(0, 0, 0, 0);
            }
            int major, minor;
            if (_x_xxx___xx____x_x_x__x_._____xx__________xx_x_<int>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("≇≋Li", "éQLT"), out major))
            {
                if (_x_xxx___xx____x_x_x__x_._____xx__________xx_x_<int>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("g^@K%):\u00185\r\u0005\u0003.\u001AôþýôÌçÅÚÜ\u00A0¾", "<<<<< >"), out minor))
                {
                    return new Version(major, minor, build);
                }
                return new Version(0, 0, 0, 0);
            }
            // Used only when no major integer exists. A value of exactly two dot-separated
            // integers, such as "2.5" with build 100, gives Version 2.5.100; any other shape gives
            // 0.0.0.0.
            string[] parts = _x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("¸vxc}qR{QI1 ?9", "\t")).Split('.');
            if (parts.Length == 2 && int.TryParse(parts[0], out int versionMajor) && int.TryParse(parts[1], out int versionMinor))
            {
                return new Version(versionMajor, versionMinor, build);
            }
            return new Version(0, 0, 0, 0);
        }

        static string GetOsName()
        {
            string name = _x_xxx___xx____x_x_x__x_.__x_xxx____xxx_xxx_x____<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("ÁêðÂØ×Ï\u008C¨½²", "KÒ¹¹Å\u009A"));
            string release;
            // The release text is appended only when its read succeeds, joined by a separator that
            // is itself decoded.
            if (_x_xxx___xx____x_x_x__x_._____xx__________xx_x_<string>(Microsoft.Win32.RegistryHive.LocalMachine, RegistryKeyPath, Decode("®§¿UockvIC", "É±\ti=ãW\u009C;è"), out release))
            {
                name = name + Decode("/", "0") + release;
            }
            return name;
        }

        
        /// <summary>
        /// Applies a per-character XOR, so running it again on its own output restores the input.
        /// Only the first four key characters are used, and they are summed into a seed.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Character i is XORed with (seed + 7i) mod 255; for example, with seed 10 and i =
                // 2 the mask is 24.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
