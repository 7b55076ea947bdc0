/*
 * Builds a product-information record for the installed desktop application from local-machine
 * registry values and the running entry assembly's version. GetProductInfo reads one string value
 * from the 64-bit registry view, then an installation identifier and an installed version from
 * RegistryRootKey, and passes them to a factory method with fixed enum choices and false. Every
 * key and value name is passed through Unscramble when it is used.
 */
namespace WelreLio._xx__xx__x___x__xx______.WpfDesktop
{
    using System;
    using System.Reflection;
    using Microsoft.Win32;

    internal static class InstalledProductInfo
    {
        public static WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x GetProductInfo()
        {
            string www = _x_xx__xxx_xxx_xx_x_xxxx._xxxxxxx_xx__xxx_xx____<string>(RegistryHive.LocalMachine, RegistryView.Registry64, Unscramble("8=?ÔÐÏÇÙÿçØÛÍ©¾»½\u0096µ³\u0085\u0087vy{|PH@_G", "Ì®3¼¨¢"),
                            Unscramble("", "Ý\u007Fó\u0001÷t"));

            string guid = ReadInstallationId();

            Version tmp = ReadInstalledVersion();

            // The second argument is the version of the running executable, which is separate from
            // the installed version read from the registry.
            return WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xx__x__x___x___xx_x__x(www, Assembly.GetEntryAssembly().GetName().Version, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx______xxx_x_xx___.Electron,
                    WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__x____x_xx____x____x_.Full, tmp, guid, false);
        }

        /// <summary>
        /// Builds major.minor.build. The build value must parse as an integer, or the result is
        /// 0.0.0.0.
        /// </summary>
        private static Version ReadInstalledVersion()
        {
            if (!int.TryParse(_x_xx__xxx_xxx_xx_x_xxxx._x__xxx_x___xxx_xxxx____<string>(RegistryHive.LocalMachine, RegistryRootKey,
                    Unscramble("M`nQO_L}3$8?,\u001C\u001D\u0015\u001B÷", "")),
                    out int build))
            {
                return new Version(0, 0, 0, 0);
            }

            if (_x_xx__xxx_xxx_xx_x_xxxx._xx_xx_xxx_x_xxx_xx_xx__<int>(RegistryHive.LocalMachine, RegistryRootKey,
                    Unscramble("", "68ýâm\u0007<÷)W\u008A\u008FßØ"), out int major))
            {
                if (_x_xx__xxx_xxx_xx_x_xxxx._xx_xx_xxx_x_xxx_xx_xx__<int>(RegistryHive.LocalMachine, RegistryRootKey,
                        Unscramble("a\\BE[+8\u001E3\u000F\u0007\u001D \u0018öøûöÎéÛØÞ¦¸", "ítÐîI"), out int minor))
                {
                    return new Version(major, minor, build);
                }

                // Once major has been read, a missing minor gives the zero version instead of
                // falling back to the combined string.
                return new Version(0, 0, 0, 0);
            }

            string[] tmp = _x_xx__xxx_xxx_xx_x_xxxx._x__xxx_x___xxx_xxxx____<string>(RegistryHive.LocalMachine, RegistryRootKey,
                    Unscramble("{J4?15\u0016?\u0015\u0005\rìãý", "a¬4õ0")).Split('.');

            // For example, "3.7" with build 120 gives 3.7.120. Any other number of parts gives the
            // zero version.
            if (tmp.Length == 2)
            {
                if (int.TryParse(tmp[0], out major) && int.TryParse(tmp[1], out int legacyMinor))
                {
                    return new Version(major, legacyMinor, build);
                }
            }

            return new Version(0, 0, 0, 0);
        }

        private static string Unscramble(string value, string key)
        {
            // Sums the key's first four characters into one char. Each position i is then XORed
            // with (k + 7i) % 255, so with k = 300, position 0 uses 45 and position 1 uses 52.
            // Running the method twice with the same key restores the input.
            char k = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buf = value.ToCharArray();

            for (int i = 0; i < buf.Length; i++)
                buf[i] = (char)(buf[i] ^ ((k + (i * 7)) % 255));
            return new string(buf);
        }
        private static string ReadInstallationId()
        {
            string value = _x_xx__xxx_xxx_xx_x_xxxx._xxxxxxx_xx__xxx_xx____<string>(RegistryHive.LocalMachine, RegistryRootKey,
                    Unscramble("", "hbÕ\u00ADý®ý"));

            if (_x_xx__xxx_xxx_xx_x_xxxx._xx_xx_xxx_x_xxx_xx_xx__<string>(RegistryHive.LocalMachine, RegistryRootKey,
                    Unscramble("", ""), out string ext))
            {
                // The separator and the extra value are appended only when that second read
                // succeeds.
                value += Unscramble("Ø", "") + ext;
            }

            return value;
        }

        /// <summary>
        /// This root path is shared by the version and identifier readers. Because it is static
        /// readonly, it is unscrambled only once.
        /// </summary>
        private static readonly string RegistryRootKey = Unscramble("\u008B\u0090\u00A0¹£ºQOMUvE_[H-/$\u000B\t\u000C\u0002\u0017\u0015öû¯ØÉøèÇË²¢\u00A0¡\u008A\u0086\u0098\u0082\u0091oi", "\u0010Ðâ\u0015'¦`\rÎ");
    }
}
