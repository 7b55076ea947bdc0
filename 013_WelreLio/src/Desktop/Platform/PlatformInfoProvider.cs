/*
 * Builds a PlatformInfo for a Windows desktop from values in the local machine registry hive, plus
 * the entry assembly's version. Each registry path and value name passes through Unscramble before
 * use. The OS version combines a parsed build number with major and minor parts, read first as
 * integers and otherwise from a dotted string. An unparseable build, or a major value without a
 * minor one, yields 0.0.0.0.
 */
using Microsoft.Win32;

using WelreLio.Core;

using static WelreLio.Desktop.Platform.PlatformInfoProvider;

namespace WelreLio.Desktop.Platform;

internal static class PlatformInfoProvider {
    /// <summary>
    /// One key path shared by the version and description lookups.
    /// </summary>
    private static readonly string OsVersionKeyPath = Unscramble("§´E^FYMcqyR!;?$1\u0003\u0018/-èæëùê×\u008Büí\u009C\u0084»§®\u0086\u0084\u0085®eu}|sM", "");
	
    public static Core.PlatformInfo GetPlatformInfo() {
        string osName = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, Unscramble("", ""), Unscramble("", "'mUànt¾"));
        string osDescription = GetOsDescription();
        System.Version osVersion = GetOsVersion();

        return Core.PlatformInfo.Create(
            osName,
            System.Reflection.Assembly.GetEntryAssembly().GetName().Version,
            Core.Platform.OsFamily.Windows,
            Core.Platform.FormFactor.Desktop,
            osVersion,
            osDescription,
            false
        );
    }

    private static System.Version GetOsVersion() {
        // The build must parse as an int before any other part is read.
        if (!int.TryParse(RegistryHelper.ReadValue<string>(
                RegistryHive.LocalMachine,
                OsVersionKeyPath,
                Unscramble("", ""))
            , out int build)) {

            return new System.Version(0, 0, 0, 0);
        }

        // Integer major and minor values take priority, and a major found without a minor returns
        // zeros instead of trying the dotted-string fallback.
        if (RegistryHelper.TryGetValue(
                RegistryHive.LocalMachine,
                OsVersionKeyPath,
                Unscramble("", "Wë\u008A~V"), out int major)) {
            if (RegistryHelper.TryGetValue(
                    RegistryHive.LocalMachine,
                    OsVersionKeyPath,
                    Unscramble("", "æ`·A\u0003Ý^X"), out int minor)) {

                // This gives a three-part version with Revision -1, unlike the four-part zero
                // fallback.
                return new System.Version(major, minor, build);

            }

            return new System.Version(0, 0, 0, 0);
        }

        // As a fallback, "10.2" with build 123 gives 10.2.123, while "10.2.1" has three parts and
        // is rejected.
        var versionParts = RegistryHelper.ReadValue<string>(
                RegistryHive.LocalMachine,
                OsVersionKeyPath,
                Unscramble("", "\nmNWW\u0004wH©ÈK]½")
            )
            .Split('.', System.StringSplitOptions.None);

        if (versionParts.Length == 2 &&
            int.TryParse(versionParts[0], out int parsedMajor) &&
            int.TryParse(versionParts[1], out int parsedMinor) 
            ) {

            return new System.Version(parsedMajor, parsedMinor, build);

        }

        return new System.Version(0, 0, 0, 0);
    }

    private static string GetOsDescription() {

        string osDescription = RegistryHelper.GetValue<string>(
            RegistryHive.LocalMachine,
            OsVersionKeyPath,
            Unscramble("", "uó.ªÁ\u00AD\u000BÈ"));

        // The suffix and its separator are appended only when the suffix value is found.
        if (RegistryHelper.TryGetValue(
                RegistryHive.LocalMachine,
                OsVersionKeyPath,
                Unscramble("?ÐÎÇýíÕÄÛÕ", "lÃnÝ»±|`°"), out string suffix)) {
            osDescription += Unscramble("\0", ",ñe\u009CTþ_") + suffix;

        }

        return osDescription;

    }

    private static string Unscramble(string text, string key) {
        // Keys shorter than four characters return the text unchanged.
        if (key.Length < 4) return text;

        // The cast to char wraps the sum of the first four key characters modulo 65536.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }
}
