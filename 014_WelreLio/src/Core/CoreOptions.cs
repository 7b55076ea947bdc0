/*
 * Builds option objects from an IConfiguration in two ways. FromConfiguration reads the full key
 * set, parsing numbers, flags and the run mode with fallback defaults. FromLocalConfiguration
 * reads only the endpoint, the instance name, the timeout and three directories. Each directory
 * goes through GetDirectory, which refuses missing values and returns absolute paths. All key
 * names are produced by a private Decode helper identical to the one in CoreInstance.
 */
using System;
using System.IO;
using Microsoft.Extensions.Configuration;
using WelreLio.Core.Hosting;
using WelreLio.Sys;

namespace WelreLio.Core
{
    /// <summary>
    /// Plain settings bag with no validation; fields that a factory does not set keep their type
    /// defaults.
    /// </summary>
    public class CoreOptions
    {
        public string DataPath { get; set; }
        public string LogPath { get; set; }
        public string TempPath { get; set; }
        public string PluginPath { get; set; }
        public string Endpoint { get; set; }
        public string ApplicationName { get; set; }
        public int TimeoutSeconds { get; set; }
        public string InstanceName { get; set; }
        public bool EnableDiagnostics { get; set; }

        public RunMode RunMode { get; set; }

        public bool EnableCache { get; set; }
        public bool IsEmbedded { get; set; }
        public bool EnableSync { get; set; }
        public bool EnableIndexing { get; set; }
        public bool EnableBackups { get; set; }
        public int RetentionHours { get; set; }
        public long MaxCacheSize { get; set; }
        public long MaxLogSize { get; set; }

        /// <summary>
        /// Missing or unparsable values fall back to defaults: timeout 120 seconds, retention 24
        /// hours, flags false, sizes 0. RunMode is parsed with no fallback given. TempPath, LogPath
        /// and PluginPath pass through PathUtil.Normalize, while DataPath, Endpoint and
        /// ApplicationName are taken as read.
        /// </summary>
        public static CoreOptions FromConfiguration(IConfiguration configuration)
        {
            return new CoreOptions
            {
                DataPath = configuration[Decode("", "2\r%øõ\u008AGm")],
                Endpoint =
                    configuration[Decode("", "(Ùs&?+")],
                ApplicationName = configuration[Decode(
                    "\u0014/+\u0017.\u0002\u0003\u001FB,÷áÇþÐßÕÅý©¥¶´\u0095¬\u008E\u0082\u009CFc}tDK[_R*\u0018&+\t\t\t",
                    "^\u008EyÙw\u0099\"òG")],
                TimeoutSeconds = ConfigValue.ParseInt(
                    configuration[Decode(
                        "ÃöÀîÁÛ¨¦õ\u0085¬\u0088¸\u0097\u008Bwm}UrIFSW$\u0013'89\u000C\u001F\u0005",
                        "")], 120),
                TempPath = WelreLio.Sys.PathUtil.Normalize(
                    configuration[Decode("", "")]),
                LogPath = WelreLio.Sys.PathUtil.Normalize(
                    configuration[Decode(
                        "'\r\u0013åìú¡àÛÑÞÐ\u0081\u00AD§»¥\u0081\u009D\u0093\u009Eqcac",
                        "¶\u000BDkddN¶°SÊ")]),
                EnableDiagnostics = ConfigValue.ParseBool(configuration[Decode(
                    "WbtZmGDZ\u0001\u0007'152\0-\u001A",
                    "")], false),
                RunMode = ConfigValue.ParseEnum<RunMode>(
                    configuration[Decode("", "\u0015{¤\"\u0099Ô$")]),
                EnableCache = ConfigValue.ParseBool(configuration[Decode(
                    "",
                    "¦Râ\u008A")], false),
                EnableSync = ConfigValue.ParseBool(configuration[Decode(
                    "0\u0003\u0017;òæçû¦çÃÂÙÝª¨\u0095·\u008Eª\u0082\u0098\u008DuOfzKGcR_7/;",
                    "O\u0003CÎ$¬¨ýn")], false),
                EnableIndexing = ConfigValue.ParseBool(configuration[Decode(
                    "ÿÚÜ\u0082µ¯¼²Ù®\u0098\u008BaebpIPOC{M)>'\u0019\u0010\u0008\u0019\u0019-àíáùÉ",
                    "")], false),
                EnableBackups = ConfigValue.ParseBool(configuration[Decode(
                    "áÔ¦\u0088£¹¶\u0088×°\u0092pkstzvXVW+*\u0013%1\u0016\u001F1\u0008àááÅøÅÙÑÑ",
                    "\t¨L·nÁ*z\u008D")], false),
                RetentionHours = ConfigValue.ParseInt(
                    configuration[Decode(
                        "øÛß\u0083º®¿³Þ£\u009D\u008Cs{Ms{KYWx43+8,\u0017\u0003\u001F\u001F6èéñãàÈÓÜËµ",
                        "bBCÄäløQ\u0084I\u009Eõn")], 24),
                PluginPath = WelreLio.Sys.PathUtil.Normalize(
                    configuration[Decode("", " +-Çî¬¾:I")]),
                MaxCacheSize = ConfigValue.ParseLong(configuration[Decode(
                    "öÁÕõÌ¤¥½à¬\u0089\u0097°\u0094ii@s[M{Yx<? 8\u0003\u0013(\u0007\u0013î",
                    "\u0097¥\u001AKãìÙ?«")], 0),
                MaxLogSize = ConfigValue.ParseLong(configuration[Decode(
                    "AtFhCYV(w\u0019:\u001A(\0\u0007\u000CêôÖâÕÚÎÕÉ¡¯\u0086¼\u0098\u0093¢\u0090\u0092c\u007Fz",
                    "\u009A¡\u0089O©Ú")], 0),
            };
        }

        /// <summary>
        /// Reverses a character-wise XOR. The same key and data always give the same result, and
        /// applying it twice returns the input.
        /// </summary>
        private static string Decode(string data,
            string key)
        {
            // Example: if the four key characters sum to 300, the seed is 300. Character 2 is then
            // XORed with (300 + 14) % 255 = 59.
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = data.ToCharArray();
            // The remainder binds tighter than ^, so the mask is (seed + 7i) % 255. It stays
            // within 0 to 254, so only the low eight bits of each character change.
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Sets only five fields, so the others keep their defaults. The timeout again defaults to
        /// 120. TempPath is a fixed subfolder joined onto the directory returned by GetDirectory.
        /// </summary>
        public static CoreOptions FromLocalConfiguration(IConfiguration configuration)
            => new()
            {
                Endpoint = configuration[Decode(
                    "pCW{2&';f'\u000B\u0005\u0019\u001DçþñØÍÇÞÒÝ±¥¼´²\u009C\u009D\u009F\u0093b",
                    "LU\u0005}ªT \u008B")],
                InstanceName = configuration[Decode(
                    "äßÛ\u0087¾²³\u008FÒ¼\u008F\u008Eqi~^@\\NT\\7.\u00116\u000E\t\u000B\u0016\u0008êåÿËëÔÄÚÜ",
                    "jûûN\u0007Ü\u0010%=")],
                TimeoutSeconds = ConfigValue.ParseInt(
                    configuration[Decode(
                        "®jlRe\u007FLB\ti0$\u001C3/\u0012\u000E\0:ïêãôòÇþØÕÚ©¸\u00A0",
                        "ÃMÁ(ñB\u0089dX_2\u0099¨ÕÚ")], 120),
                DataPath = GetDirectory(
                    configuration,
                    Decode("", "°Bô§#\u001C>ä")),
                LogPath = GetDirectory(
                    configuration,
                    Decode("", "+ùa\u0092³F\u00ADdÍg")),
                TempPath = Path.Combine(GetDirectory(
                        configuration,
                        Decode("vZ1,\u00146*\u0004(\u001A\u0008äëûùïÝ", "\rÆõj\u008C<ñ")),
                    Decode(" \u0011÷çúôÆ", ""))
            };

        public static string GetDirectory(
            IConfiguration configuration,
            string name)
        {
            // The looked-up key is a fixed prefix plus the caller's name, so callers pass only the
            // suffix.
            string key = Decode("", "\u001Dé\u0005Ä#Fê`\t°") + name;
            string value = configuration[key];
            // A null or empty value throws an Exception whose message includes the full key, so a
            // missing directory stops option building rather than yielding a relative or empty
            // path.
            if (string.IsNullOrEmpty(value))
                throw new Exception(Decode("_sRJ^P$g840\u0016\u000FQ\u001E\u0010ô\u00AD", "") +
                                    key
                                    + Decode("çÄÉ", "")
                                    + value
                                    + Decode("\u001D", "s\u000E\t´xâ\u0001"));
            // Environment variables in the value are expanded first. DirectoryInfo.FullName then
            // makes the path absolute, resolving relative paths against the current directory. The
            // directory is not created or checked for existence.
            return new DirectoryInfo(Environment.ExpandEnvironmentVariables(value)).FullName;
        }

        /// <summary>
        /// Public field set once, when the object is constructed, whichever factory built it.
        /// </summary>
        public DateTime CreatedUtc = DateTime.UtcNow;
    }
}
