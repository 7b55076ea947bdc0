/*
 * Reads version data from the 64-bit view of the local-machine registry and hands it to
 * UpdateChecker.Create. CheckForUpdate gathers a registry entry, the entry assembly's version, a
 * runtime version from GetRuntimeVersion and a text tag from GetVersionTag. Registry key and value
 * names are stored as XOR-encoded text that Decode turns back into plain strings at run time.
 * VersionKeyPath is decoded once when the type initializes and is shared by both helper methods.
 */
using Microsoft.Win32;

using System;

using WelreLio.Updates;

namespace WelreLio.Desktop.Interop
{
    static class VersionResolver
    {
        static readonly string VersionKeyPath = 
            Decode("Ìéëàì\u0083\u009B\u0095\u008B\u0093\u008C\u008F\u0081\u0095qfvcBrE]^.?<v\u0013071\u000CòõëûèõÏÃËÖ©£", "\u0007ÏI\u007F7");

        public static UpdateChecker CheckForUpdate()
        {
            var registryEntry = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine,
                RegistryView.Registry64, Decode("", ""), Decode("", "¶ì7c2{\u0018GÄ"));

            var versionTag = GetVersionTag();

            var runtimeVersion = GetRuntimeVersion();

            // Check mode and release channel are fixed here, so the values read above are the only
            // inputs that vary between machines.
            return UpdateChecker.Create(registryEntry,
                System.Reflection.Assembly.GetEntryAssembly().GetName().Version,
                UpdateSettings.CheckMode.OS,
                UpdateSettings.ReleaseChannel.Desktop,
                runtimeVersion,
                versionTag,
                false);
        }

        /// <summary>
        /// Any missing or unparsable piece yields 0.0.0.0. For example, a build text of "45" with
        /// integer major 10 and minor 2 gives 10.2.45.
        /// </summary>
        static Version GetRuntimeVersion()
        {
            int buildOffset;
            if (!int.TryParse(RegistryHelper.ReadValue<string>(RegistryHive.LocalMachine, VersionKeyPath, Decode("a\\BE[+8\u0011/\u0008\u0004\u000B8\u0008éé÷ë", "")), out buildOffset))
            {
                return new Version(0, 0, 0, 0);
            }

            int majorVersion;
            int minorVersionValue;
            // Integer major and minor values take precedence. The dotted string below is read only
            // when the integer major is absent.
            if (RegistryHelper.TryGetValue<int>(RegistryHive.LocalMachine, VersionKeyPath, Decode("b]]DX*?\u001F8\n\u0008\u001C#\u0019ñùø÷ñèØÙÙ§»", "´è²çë"), out majorVersion))
            {
                if (RegistryHelper.TryGetValue<int>(RegistryHive.LocalMachine, VersionKeyPath, Decode("wN0;59*(\u0005\u001D\u0015óÞêäîÍÄÜ÷µª¬°®", "íÌòøù×ÕÅ¡ÞÖõ"), out minorVersionValue))
                {
                    return new Version(majorVersion, minorVersionValue, buildOffset);
                }
                else
                {
                    // A present major without a minor is not completed from the dotted string.
                    return new Version(0, 0, 0, 0);
                }
            }

            var pVersion = RegistryHelper.ReadValue<string>(RegistryHive.LocalMachine, VersionKeyPath, Decode("B}}dxJ_d\\24':2", "è®¦Â«;ý7\u0013V\u001C")).Split('.');
            // Exactly two dot-separated integers are required, so "10.2" passes while "10" or
            // "10.2.1" falls through to zero.
            if (pVersion.Length == 2 && int.TryParse(pVersion[0], out majorVersion) && int.TryParse(pVersion[1], out minorVersionValue))
            {
                return new Version(majorVersion, minorVersionValue, buildOffset);
            }
            else
            {
                return new Version(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// keyText must hold at least four characters or indexing throws.
        /// </summary>
        static string Decode(string encoded, string keyText)
        {
            char[] characters = encoded.ToCharArray();
            // The four code points are summed and truncated to 16 bits, forming one base key for
            // the whole string.
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);


            for (int i = 0; i < characters.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (key + 7i) mod 255.
                // With key 300 and i = 2, the mask is 314 mod 255 = 59. Applying the same call
                // again restores the input.
                characters[i] = (char)(characters[i] ^ (key + (i * 7)) % 255);
            }

            return new string(characters);
        }

        static string GetVersionTag()
        {
            var regValue = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine,
                VersionKeyPath, Decode("¦\u008FjhfyUfN[X", "È Þ/"));

            string spVersion;
            // The second value is appended only when present, joined by a decoded separator.
            // Otherwise the first value is returned alone.
            if (RegistryHelper.TryGetValue<string>(RegistryHive.LocalMachine, VersionKeyPath, Decode("e~pm';#>1\u000B", "´\u0099¯(\u000BL"), out spVersion))
            {
                regValue = regValue + Decode("\u008D", "5þë\u008D\u0002eó|È&6C") + spVersion;
            }
            return regValue;
        }
    }
}
