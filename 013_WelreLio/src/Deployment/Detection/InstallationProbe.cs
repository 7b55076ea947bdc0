/*
 * Builds a ProductDescriptor from values read under HKEY_LOCAL_MACHINE, with each key path and
 * value name stored as a masked literal that Decode unmasks at run time. Detect collects the
 * install location, the product name and the installed version, then passes them to
 * ProductDescriptor.Create along with the entry assembly's version. InstallKeyPath is decoded
 * once, when the type initializes, and both helper readers use it.
 */
using System;
using System.Reflection;

namespace WelreLio.Deployment.Detection
{
    internal static class InstallationProbe
    {
        private static readonly String InstallKeyPath = Decode(":?1*ÒÍÁßýåÆÕÏ«¸½¿\u0094»¹\u009C\u0092`dej\0izi\u007F68#=1\u0012;\u0011\tñàÿù", "-¼»ÃU\u001A\tÇ$\"\u0001");
        public static ProductDescriptor Detect()
        {
            var installLocation = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, Decode("????????????????", "Ñi\u009Cæ/¯\u008Da"), Decode("Mfm}uMOvMV\"", ""));
            var productName = GetProductName();
            var installedVersion = GetInstalledVersion();
            return ProductDescriptor.Create(installLocation,
                                            Assembly.GetEntryAssembly().GetName().Version,
                                            (EditionKind.Standard)0,
                                            (EditionKind.Alternate)1,
                                            installedVersion,
                                            productName,
                                            false
                                            );
        }
        /// <summary>
        /// Only the first four key characters matter: their sum, wrapped to 16 bits, is the seed,
        /// so a key shorter than four characters throws. Each character is XORed with (seed + 7 ×
        /// index) % 255, which changes only its low eight bits; with seed 300 at index 2 the mask
        /// is 59. Applying it twice restores the input.
        /// </summary>
        private static String Decode(String text, String key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new String(chars);
        }
        private static Version GetInstalledVersion()
        {
            // A build value that does not parse as an integer makes the whole result 0.0.0.0.
            if (!int.TryParse(RegistryHelper.ReadValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, InstallKeyPath, Decode("SblWI]N\u0003=&:9*\u001E\u001F\u001Båõ", "\u000Bµ\rBùË\u0081EÔ")), out var build))
                return new Version(0, 0, 0, 0);
            if (RegistryHelper.TryGetValue<int>(Microsoft.Win32.RegistryHive.LocalMachine, InstallKeyPath, Decode("®\u0081\u0089qo\u007FlRGG[I\u0014,\"$7\n\u0002=\u000Fìêêä", "M»µ/6\"õú"), out var major))
            {
                if (RegistryHelper.TryGetValue<int>(Microsoft.Win32.RegistryHive.LocalMachine, InstallKeyPath, Decode("1.3.6.1.4.1.311.21.8.12196858.6389932.11638593.51030.1907.2.14", "Üyí\u0086k7Ö2"), out var minor))
                    return new Version(major, minor, build);
                return new Version(0, 0, 0, 0);
            }
            var parts = RegistryHelper.ReadValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, InstallKeyPath, Decode("", "h#\u000Cºh%î")).Split('.', StringSplitOptions.None);
            // The string must hold exactly two integers: "10.4" with build 1234 gives 10.4.1234,
            // while "10.4.1" gives 0.0.0.0.
            if (parts.Length == 2 && int.TryParse(parts[0], out var versionMajor) && int.TryParse(parts[1], out var versionMinor))
                return new Version(versionMajor, versionMinor, build);
            return new Version(0,0,0,0);
        }
        private static String GetProductName()
        {
            var productName = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, InstallKeyPath, Decode("71.72.3.21.1.48.48.48.48.48.48.55.55.58.31", "^gÔ®0\u0007?v×\u0012"));
            // The suffix, joined by a decoded separator, is appended only when that value exists.
            if (RegistryHelper.TryGetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, InstallKeyPath, Decode("\";+ \u0018öøûöÎ", "RñLÐeO"), out string suffix))
            {
                productName = productName + Decode("U", "\u0098t¨¿\u0001.§í¬°\u001B") + suffix;
            }
            return productName;
        }
    }
}
