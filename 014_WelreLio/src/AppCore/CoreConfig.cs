/*
 * CoreConfig carries the directory, cache and feature settings for a core, built by one of two
 * factory methods from an IConfiguration. CreateFromAppSettings reads every setting through
 * UtilMethods parsers with fallback values. CreateFromWebConfig reads a smaller set and resolves
 * its directories through GetFullPath, which throws when a key is missing. Keys are produced at
 * runtime by the private Decode helper, and any property a factory does not assign keeps its type
 * default.
 */
using Microsoft.Extensions.Configuration;
using WelreLio.Common;
using WelreLio.AppCore.Configuration;
using System;
using System.IO;

namespace WelreLio.AppCore
{
    public class CoreConfig
    {
        public string BaseDirectory { get; set; }

        public string AppCacheDirectory { get; set; }
        public string WebCacheDirectory { get; set; }

        public string DebugFolder { get; set; }
        public string TempFolder { get; set; }
        
        public string ContentRoot { get; set; }

		public int CacheExpirationSeconds {get; set;}

		public string ApplicationInsightsKey { get; set; }

        public bool AppCacheAllowed { get; set; }

        /// <summary>
        /// Holds a HostType value, not a CoreType.
        /// </summary>
        public HostType CoreType { get; set; }

        public bool TrackAppServerStatus { get; set; }

        public bool PerformCleanup { get; set; }
        public bool PerformFlag { get; set; }
        public bool PerformIndex { get; set; }
        public bool PerformStats { get; set; }

        public int MaxCountCacheUse { get; set; }
        public long MinimumCacheSizeMb { get; set; }
        public long SafetyCacheEmergencyHours { get; set; }
        
        /// <summary>
        /// Numeric and boolean settings go through UtilMethods with explicit fallbacks: 120 for
        /// CacheExpirationSeconds, 24 for MaxCountCacheUse, false for the flags and 0 for the two
        /// sizes. String settings are taken as read. ParseEnum gets no fallback argument, and
        /// PerformCleanup is not assigned here, so it stays false.
        /// </summary>
        public static CoreConfig CreateFromAppSettings(IConfiguration config)
        {
            return new CoreConfig
			{
				BaseDirectory = config[Decode(":\u0006\u0016âéá¬ÜÔÛÞÐ£¦º¼³\u008D®\u0090\u008CaCggy@^^JF", "%\u008E?yÑVa\u0001ã¾")], 
                TempFolder = config[Decode("Epzd_UR,s\u0003&26\t\u0001\u000CäúÌùóÊÎÑÍ©¨\u00A0\u0086¨\u0091\u0083\u009F\u009F", "")],
                ContentRoot = config[Decode("ÜçóßÖÊÛ×ú\u0094¿¹\u008F\u0086\u0098\u0087\u009DrDb|yM^uYK'\u000E;5\u000C\u000C\u0013\u0003\u0017êâÀîÓÁÁÑ", "ü/ý^ì\u0019AZ")],

                CacheExpirationSeconds = UtilMethods.ParseInt(config[Decode("", "±Àú=ØrmÈ\u0080,")], 120),
                WebCacheDirectory = Paths.GetFullPath(config[Decode("\u009Fº¼¢\u0095\u008F\u009C\u0092>\\}kKN@Rx*84;+\t\u001F\r", "^âz\u0010E")]),
                AppCacheDirectory = Paths.GetFullPath(config[Decode("Q{y\u007FBD\u000BzM'$:\u001F\u0003\u001D\u00113\u0017÷éðîÎÚÖ", "\u00A0\u0016Ä\u008B=gTnj9")]),
                AppCacheAllowed = UtilMethods.ParseBool(config[Decode("", "")], false),

                CoreType = UtilMethods.ParseEnum<HostType>(config[Decode("pCW{2&';f\"\u001E\u0005\u0019\u001CîàñõÖàÞÓÛ½¥½½", "t48CO#8³Ù")]),
                
                TrackAppServerStatus = UtilMethods.ParseBool(config[Decode("\u000F\n\u000C2\u0005\u001Fìâ©ÓÏÌÊÎø¼¿·«\u008E\u0086\u0082´\u0088pjqqMB@A\u007F,$%=1\u0012", "ØøÉ¿\u0016µ ð#ìÝÙò")], false),
                
                PerformFlag = UtilMethods.ParseBool(config[Decode("\u0088\u008B\u008F³\u008Aan`/XJYPZS#\u000C87!\u001B\u001F\u0004\rÇþòóÏûÊ×Ï§£", "")], false),
                PerformIndex = UtilMethods.ParseBool(config[Decode(" \u0013çËâö÷Ë\u0096÷Ó²©\u00ADº¸±\u0098\u0097\u008BBz`enfYSP.\u0014+4.\0\u0002", "\u0089\u007F0;mN")], false),
                PerformStats = UtilMethods.ParseBool(config[Decode("\u00050:$\u001F\u0015\u0012ì³ÔþíÄÎßß\u0091½\u00ADº´\u0087¨\u0080\u0096r{Md|MEa\\!5-=", "Â\u000EÂ½\u000BÀ\t\u000C®d;\u0090&x")], false),

                MaxCountCacheUse = UtilMethods.ParseInt(config[Decode("ÞùýÝÔÌÝÕø\u0081¿¢¬\u0096®\u0096\u009Cm{uVjQI^J5!!1\u0014\n\u000F\u0017\u0001ÂæíþéÓ", "")], 24),
                DebugFolder = Paths.GetFullPath(config[Decode("|GS\u007F6*;7Z4\u000B\u0014\u000EàâØöûÃÕðÒ°¬³£±\u0097\u0095", "")]),
                MinimumCacheSizeMb = UtilMethods.ParseLong(config[Decode("Sfp^QKXV\u0005\u000B,,\u001D\u000B\u0005\u0015$\u0017ÿéÇõäÐÛÄÜ§¿\u0094«\u008F\u008A", "")], 0L),
                SafetyCacheEmergencyHours = UtilMethods.ParseLong(config[Decode("", "\u0099=\u007Fl@tÃ\u000C")], 0L),
            };
        }

        /// <summary>
        /// Same XOR transform as in Core: each character is XORed with (seed + i*7) % 255, seed
        /// being the sum of the key's first four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Sets only six properties; all others keep their defaults, so MaxCountCacheUse is 0 and
        /// every flag is false here, unlike the fallbacks in CreateFromAppSettings. The three
        /// directory settings must be present, or GetFullPath throws. WebCacheDirectory is a fixed
        /// subfolder joined onto a resolved path.
        /// </summary>
        public static CoreConfig CreateFromWebConfig(IConfiguration config)
        {
            return new CoreConfig
            {
                TempFolder = config[Decode(">\u0019\u001D=ôìýõ\u0098íÑÃß§\u00AD\u00A0¿¢\u0087\u0081\u0098\u0098fxzuO{[DT*,", "ÌæÑä9\u0006Îs\u0093Â9¡\u008Ds")],
                ApplicationInsightsKey = config[Decode("\u00036\0.\u0001\u001BèæµÅä×ß×Ô\u0084¦º´¾\u0082\u0099\u0094»oi`p\u007FWC^Vl2?=5\u0005", "")],
                CacheExpirationSeconds = UtilMethods.ParseInt(config[Decode("8\u001B\u001FÃúîÿó\u009EøÃÕ\u0093¢¼£¹\u0091©\u009E\u0095mf`qHJGTWJ2", "")], 120),
                BaseDirectory = GetFullPath(config, Decode("\u001F\u0005\u0018\u0017=áóïÑõÑÏÒÌÐ´´", "")),
                AppCacheDirectory = GetFullPath(config, Decode("", "")),
                WebCacheDirectory = Path.Combine(GetFullPath(config, Decode("", "·ûç\nØ")), Decode("\"\u0013ñáøöø", "")),
            };
        }

        /// <summary>
        /// Builds the full key by prefixing name with a fixed string, so callers pass only the
        /// suffix.
        /// </summary>
        public static string GetFullPath(IConfiguration config, string name)
        {
            string key = Decode("x[_\u0003:.?3^", "") + name;
            string value = config[key];
            // Null and empty values both fail; the message embeds the full key, and its value part
            // is therefore always empty.
            if (string.IsNullOrEmpty(value))
            {
                throw new Exception(Decode(",\u0002\u0005\u001Bíáë¶ëÅÇÇÜà¡¡§ü", "") + key + Decode("F£¨", "mm©÷¢\u0091Ê¨U\u0015BÎ\u0083") + value + Decode(">", ""));
            }

            // Environment variables such as %TEMP% are expanded first; DirectoryInfo then turns a
            // relative path into an absolute one against the process's current directory.
            return new DirectoryInfo(Environment.ExpandEnvironmentVariables(value)).FullName;
        }

        /// <summary>
        /// Captured once, in UTC, when the instance is constructed.
        /// </summary>
        public DateTime CreatedUtc = DateTime.UtcNow;
    }
}
