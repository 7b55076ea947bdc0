/*
 * Builds a product-info value from LocalMachine registry data. It combines an expiry string read
 * through the 64-bit view, the entry assembly's version, two fixed enum values, a version
 * assembled from registry values and a brand name. Reads go through a helper offering plain reads
 * and bool-returning try-reads with out parameters. The version and brand name reads share one key
 * path.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform {
  static class _xx______x_xx__xxxx____x {
        public static ____x__xxxxxxx__xxxx_ _x_xx__xxx____x_xxxxx_x_() {
            string expiresDate = __xxxx___xxx___x___x_x_.__xxx__xxxxx_x_x__xxx__x<string>(RegistryHive.LocalMachine, RegistryView.Registry64, "", "");
            string brandName = GetBrandName();
            Version sigVersion = GetSignatureVersion();
            return ____x__xxxxxxx__xxxx_._xxx_xxx___xx_x_x__xxxx_(expiresDate, Assembly.GetEntryAssembly().GetName().Version, __xxxx___x_xx___x_xx_xx_.___x_x_xx_x_xxx__xx_xx__.Unknown, __xxxx___x_xx___x_xx_xx_.___xx_xxx_______x_xx____.Evaluation, sigVersion, brandName);
        } // method: _x_xx__xxx____x_xxxxx_x_

    /// <summary>
    /// Example: a build of "120" with integer parts 3 and 7 gives 3.7.120. If the integer parts are
    /// absent, a string "3.7" gives the same result, while "3.7.1" has three parts and gives
    /// 0.0.0.0. Results that succeed have three components; failures have four.
    /// </summary>
    private static Version GetSignatureVersion() {
            int build;
            int major;
            if (!int.TryParse(__xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryKeyPath, ""), out build)) {
                return new Version(0, 0, 0, 0);
            }
            int keyMajor;
            int keyMinor;
            if (__xxxx___xxx___x___x_x_.___x_x__xx__xxx_x___x_x_<int>(RegistryHive.LocalMachine, RegistryKeyPath, "", out keyMajor)) {
                if (__xxxx___xxx___x___x_x_.___x_x__xx__xxx_x___x_x_<int>(RegistryHive.LocalMachine, RegistryKeyPath, "", out keyMinor)) {
                    return new Version(keyMajor, keyMinor, build);
                }
                // Once major is found, a missing minor returns the fallback without trying the
                // string form.
                return new Version(0, 0, 0, 0);
            }
            string[] versionparts = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryKeyPath, "").Split('.');
            if (versionparts.Length == 2 && int.TryParse(versionparts[0], out major) && int.TryParse(versionparts[1], out int minor)) {
                return new Version(major, minor, build);
            }
            return new Version(0, 0, 0, 0);
        } // method: GetSignatureVersion
        private static string GetBrandName() {
            string brandName = __xxxx___xxx___x___x_x_.__xxx__xxxxx_x_x__xxx__x<string>(RegistryHive.LocalMachine, RegistryKeyPath, "");
            // The suffix is joined to the base name with a separator only when the try-read
            // succeeds; otherwise the base name is returned alone.
            if (__xxxx___xxx___x___x_x_.___x_x__xx__xxx_x___x_x_<string>(RegistryHive.LocalMachine, RegistryKeyPath, "", out string suffix)) {
                brandName += "" + suffix;
            }
            return brandName;
        } // method: GetBrandName
        static readonly string RegistryKeyPath = "";
    } // class: _xx______x_xx__xxxx____x
} // namespace: WelreLio.WindowsFrontEnd.FrontEndPlatform
