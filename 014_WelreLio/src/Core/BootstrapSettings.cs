/*
 * Builds a settings object from an IConfiguration in one of two ways: CreateFromEnvironment reads
 * every property from its own key and converts the text with fixed fallbacks, while
 * CreateFromAppPaths fills only the master path, connection arguments, timeout and three
 * directories resolved to absolute paths. Every configuration key and message text is held
 * scrambled and recovered at run time by Key just before the lookup. Properties that the chosen
 * factory does not set keep their type defaults (null, 0 or false).
 */
using System;
using System.IO;
using Microsoft.Extensions.Configuration;
using WelreLio.Core.Connection;
using WelreLio.Sys;
namespace WelreLio.Core;
public class BootstrapSettings
{
    public string DataBasePath { get; set; }
    public string OutputPath { get; set; }
    public string BackUpPath { get; set; }
    public string TestAttachmentPath { get; set; }
    public string MasterPath { get; set; }
    public string InstanceName { get; set; }
    public int ConnectionTimeout { get; set; }
    public string ConnectionArgs { get; set; }
    public bool EnableLiveAutoSafeForce { get; set; }
    public ConnectionMode ConnectionMode { get; set; }
    public bool EnableLiveProcessDataBaseEmptyWarning { get; set; }
    public bool EnableLiveDataBaseStatus { get; set; }
    public bool EnableLiveQueueMethod { get; set; }
    public bool EnableLiveSelfMonitoring { get; set; }
    public bool EnableLiveConnectionMonitoring { get; set; }
    public int AutoSaveIntervalMinutes { get; set; }
    public long PerformanceThreshold { get; set; }
    public long MaxMemoryCacheSize { get; set; }
    /// <summary>
    /// Each value is looked up under a key recovered by Key, and the text is converted by
    /// ConfigValue with the fallback given as the second argument: 120 for the timeout, 24 for the
    /// auto-save interval, false for every flag and 0 for both long limits. The backup, output and
    /// test attachment paths pass through PathUtility.NormalizePath, while the database path,
    /// master path and instance name are stored exactly as read. ConnectionMode is parsed with no
    /// fallback argument.
    /// </summary>
    public static BootstrapSettings CreateFromEnvironment(IConfiguration configuration)
    {
        return new BootstrapSettings
        {
            DataBasePath = configuration[Key("", "ýSU\u00ADàÇ")],
            MasterPath = configuration[Key("»\u009E\u0098G~rsO\u0012|GQ\u0017. /\u0005\u0015-\u001A\u0012íïòìöÉÃçÏ°\u00A0¾°", "")],
            InstanceName = configuration[Key("Pcw[RFG[\u0006\u0010;=\u000B:\u0014\u001B\u0011\tÁåùòðÑèÒÎ\u00A0\u008B\u00A0¸³\u0081\u0088\u0086\u0090nf\\boMEU", "Û\u0005$þC")],
            ConnectionTimeout = ConfigValue.ToInt(configuration[Key("QdvXSIFX\u0007\u0017:>\n\u0005\u0015\u0018\u0010\u000EÀåüõþÈÉàÒ¯¬¿¢ª", "ðÁÝt")], 120),
            BackUpPath = PathUtility.NormalizePath(configuration[Key("", "\u0086.KÙÒ")]),
            OutputPath = PathUtility.NormalizePath(configuration[Key("HP@P[/r\r$<\r\u00056\u0018ôæÊüîÆÉÅ×Í¿", "\u0012*(¹â=\u008B")]),
            EnableLiveAutoSafeForce = ConfigValue.ToBool(configuration[Key("vAUuL$%=`$\u0006\u000E\u0014\u0011áÊû", "°\u008F±0Ü\u0006ZR")], false),
            ConnectionMode = ConfigValue.ParseEnum<ConnectionMode>(configuration[Key("JMIqH !!l\u001C\u0010\u001F\u0013\u001AèêëûèêÄÕÝÇ¯£³", "¨\tZ\u00125")]),
            EnableLiveProcessDataBaseEmptyWarning = ConfigValue.ToBool(configuration[Key("}XR|7-:4[!\u0001\u0012\u0018üÎêíÅÕÀÔÐ\u0082¾¥¹¼\u008E\u0080\u0091\u0095wI~vkCC@", "a\u000BÚáÈ\u009Br")], false),
            EnableLiveQueueMethod = ConfigValue.ToBool(configuration[Key("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÁGcby}JHuW.\n\"8-\u0016.\u0001\u001BèæÜóüÖÈÚ", "êâS¢)")], false),
            EnableLiveSelfMonitoring = ConfigValue.ToBool(configuration[Key("LwCoFZ+'j\u00137\u0016\r\u0011\u0016äÝüóïçÙÝÊ³\u0085¼´µ\u008D¹\u0094\u0099rdf", "Þ£{\u001AUjqº\u001A")], false),
            EnableLiveConnectionMonitoring = ConfigValue.ToBool(configuration[Key("", "7©\u0092\u0084¢")], false),
            AutoSaveIntervalMinutes = ConfigValue.ToInt(configuration[Key("¸\u009B\u009F@{q~p\u001Fd\\O3;\r3;\u000B\u0019\u00178ôóëøì×Ãßßö¨©±£\u00A0\u0088\u0093\u009C\u008Bv", "Ñì\u000B#\r\u001F")], 24),
            TestAttachmentPath = PathUtility.NormalizePath(configuration[Key("^y}]TL]Ux\u001A56,\u0006\u0004:\u0014åí÷ÒôÖÎÑÍ¯µ·", "óV\u00A0\u001F!ê~},\u0091")]),
            PerformanceThreshold = ConfigValue.ToLong(configuration[Key("ÅðúäßÕÒ¬ó\u009D¶¦£\u0085\u009F\u009FQ`jrJJiKN3),\"\u001B\u0016\u0004\u001F", "jQÈ\r¨d÷8R\u007F¢\u009D\u0006")], 0L),
            MaxMemoryCacheSize = ConfigValue.ToLong(configuration[Key("", "")], 0L)
        };
    }
    /// <summary>
    /// Reverses the scrambling by XOR-ing each character with (k + 7·i) mod 255, where k is the sum
    /// of the first four seed characters, so the seed must hold at least four characters or the
    /// indexing throws. For example, the seed "ABCD" gives k = 65+66+67+68 = 266, so character 0 is
    /// XOR-ed with 11 and character 1 with 18. Because XOR undoes itself, running the output
    /// through again with the same seed gives back the input.
    /// </summary>
    private static string Key(string value, string seed)
    {
        char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
        var encryptedChars = value.ToCharArray();
        for (var i = 0; i < encryptedChars.Length; i++)
        {
            encryptedChars[i] = (char)(encryptedChars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(encryptedChars);
    }
    /// <summary>
    /// ConnectionTimeout falls back to 120. The database, output and backup base paths go through
    /// GetAppPath, which throws when a key is missing, and the backup path then gets a fixed
    /// subfolder appended. Properties such as the flags, the instance name and
    /// AutoSaveIntervalMinutes are not set here and stay at 0, false or null.
    /// </summary>
    public static BootstrapSettings CreateFromAppPaths(IConfiguration configuration)
    {
        return new BootstrapSettings
        {
            MasterPath = configuration[Key("\u0085°º¤\u009F\u0095\u0092m0UykGOUH'\n?90\0\u000F\u0007\u0013îæÜâïÍÅÕ", "")],
            ConnectionArgs = configuration[Key("", "a¥íï*\u009DüóØY1\u0004")],
            ConnectionTimeout = ConfigValue.ToInt(configuration[Key("", "ÌK=Ù\u0092%í")], 120),
            DataBasePath = GetAppPath(configuration, Key("\u000C4/\u0006.\u0010\u000C\u001EÂäæþÁÝßÅÇ", "\u009FKjø\nÏÜ\u000FG")),
            OutputPath = GetAppPath(configuration, Key("qH !!\u0012<\u0010\n6\u0010òâíáóÑÓ", "uú\u0015\u00AD\u0006¢Ä")),
            BackUpPath = System.IO.Path.Combine(GetAppPath(configuration, Key(">âùôÜþÒÌðÒ°¬³£±\u0097\u0095", "")), Key("", "\u001D#NNº\u0082LÚußGd"))
        };
    }
    /// <summary>
    /// The lookup key is a fixed prefix plus name. A null or empty value throws an exception whose
    /// message holds the key. Otherwise environment variables such as %VAR% are expanded, and
    /// DirectoryInfo.FullName makes the result absolute, so a relative value is resolved against
    /// the process's current directory.
    /// </summary>
    public static string GetAppPath(IConfiguration configuration, string name)
    {
        string key = Key("", "") + name;
        string value = configuration[key];
        if (string.IsNullOrEmpty(value))
        {
            throw new Exception(Key("", "E°ª;â\u0094¾¼Æ\u001Aø") + key + Key("ëøý", "k\u0010vßm¨\u0004") + value + Key("ñ", ""));
        }
        return new DirectoryInfo(Environment.ExpandEnvironmentVariables(value)).FullName;
    }
    /// <summary>
    /// Stamped in UTC when the object is constructed, not when the configuration is read.
    /// </summary>
    public DateTime UpdateTime = DateTime.UtcNow;
}
