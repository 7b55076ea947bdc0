/*
 * Builds a PlugInInfo record from values in the 64-bit LocalMachine registry view. CreateAppInfo
 * combines four things: a name read from one key, the entry assembly's own version, a version
 * assembled by DetectAppVersion, and a target string from GetBrowserName. Registry paths and value
 * names are kept as encoded strings and turned into text at runtime by Decode. The key path shared
 * by the two helpers is decoded once, when the type is initialized.
 */
using System;
using System.Windows;
using System.Reflection;
using WelreLio.AppSettings.Core.Extensions;
using WelreLio.Utilities.Extensions;
using WelreLio.Utilities.SafeNavigation;
using WelreLio.StorageSource.Core.Integration.WebClient;
using WelreLio.Utilities.Mvvm;
using Microsoft.Win32;
using WelreLio.Logic.PlugIns;
using WelreLio.Logic.Values;
using WelreLio.Logic.Site;
using WelreLio.Utilities;
using WelreLio.WPF;
using WelreLio.Logic.Native;
using WelreLio.Logic.Native.Source;
using WelreLio.Source.AppSpecific;
using WelreLio.Logic.Platform.Source;
using WelreLio.Logic.Platform;
using WelreLio.Source.Os.AppSpecific;
using WelreLio.Logic.StartOption;
using WelreLio.Logic.Integration.AppShell;

namespace WelreLio.Core
{
    internal static class PlugInChecker
    {
        /// <summary>
        /// The status is always Installed and the last flag is always false, whatever the registry
        /// lookups return.
        /// </summary>
        public static PlugInInfo CreateAppInfo()
        {
            string nameStem =  AppRegistry.GetRegValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, Decode("n\u000B\r\u0006\u000E!5+)1êéã÷ìÉËÀç\u0081»©§ª\u008A\u008B\u0081\u009Brai", "b@N|w"), Decode("³gn|rLLwBW!", "\u0084ªuZàp¹U;B\u0004"));
            string target = PlugInChecker.GetBrowserName();
            Version version = PlugInChecker.DetectAppVersion();
            return PlugInInfo.Inst(nameStem, Assembly.GetEntryAssembly().GetName().Version, PlugInType.WelreLio, PlugInStatus.Installed, version, target, false);
        }
        private static Version DetectAppVersion()
        {
            // A build number that is missing or not an integer ends the search at once with
            // 0.0.0.0.
            int build;
            if (!int.TryParse( AppRegistry.ReadRegValue<string>(RegistryHive.LocalMachine, _deleteDbUrl, Decode(";\nôÿñõÖëÅÞÒ¡\u0082¦·\u0083\u008D\u009D", "\f^\0KEZlo")), out build))
            {
                return new Version(0, 0, 0, 0);
            }
            int major;
            int minor;
            if ( AppRegistry.IsInRegistry<int>(RegistryHive.LocalMachine, _deleteDbUrl, Decode("ÛêÔßÑÕ¶\u0084±½±\u0097º\u0096\u0088q`\u007FyPPAQ_3", "{ª-E³ëÀ"), out major))
            {
                if (AppRegistry.IsInRegistry<int>(RegistryHive.LocalMachine, _deleteDbUrl, Decode("H,P^^Y\u0001P\u000fFA\tK\u0016YDB\fF\r\u0018]\u0007@\u0006MBM", "\u0018\u001FTÔZD"), out minor))
                {
                    return new Version(major, minor, build);
                }
                return new Version(0, 0, 0, 0);
            }
            // The empty value name reads the key's default value, which must be exactly
            // "major.minor". For example, "5.2" with build 1234 gives 5.2.1234, while "5.2.1"
            // splits into three parts and gives 0.0.0.0.
            string[] parts =  AppRegistry.ReadRegValue<string>(RegistryHive.LocalMachine, _deleteDbUrl, "").Split('.', StringSplitOptions.None);
            if (parts.Length == 2 && int.TryParse(parts[0], out major) && int.TryParse(parts[1], out minor))
            {
                return new Version(major, minor, build);
            }
            return new Version(0, 0, 0, 0);
        }
        private static string GetBrowserName()
        {
            string target =  AppRegistry.GetRegValue<string>(RegistryHive.LocalMachine, _deleteDbUrl, Decode("pUAQI >\u001F92\u0003", "Д갵뤡뭷됨"));
            string name;
            // The second value is optional; when present, it is joined to the base string with a
            // decoded separator.
            if ( AppRegistry.IsInRegistry<string>(RegistryHive.LocalMachine, _deleteDbUrl, Decode(" 95.\u001AôþýôÌ", "\u0084~=#\""), out name))
            {
                target = target + Decode("ê", "\u0083§0o¶0") + name;
            }
            return target;
        }
        private static string Decode(string text, string keyString)
        {
            // Only the first four key characters count, so a key shorter than four characters
            // throws an index exception.
            char keySum = (char)((int)keyString[0] + (int)keyString[1] + (int)keyString[2] + (int)keyString[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                int utf16 = (int)chars[i];
                // Each character is XORed with (keySum + 7i) % 255. For example, with keySum 400
                // and i = 2, the shift is 414 and the mask is 159. Running Decode twice with the
                // same key gives back the input.
                int shift = (int)keySum + i * 7;
                utf16 ^= shift % 255;
                chars[i] = (char)utf16;
            }
            return new string(chars);
        }
        /// <summary>
        /// This key path is used by DetectAppVersion and GetBrowserName.
        /// </summary>
        private static readonly string _deleteDbUrl = Decode("wdtm\u0017\u0006\u001C\u0010\0.\u0003\u0012\n\u0010õâòïþþÙÙÚª»\u00A0ú¯¼³µ\u0088w~vtU~JDN-$<", "oço]YC\u008Al²¥(ª\u0081");
    }
}
