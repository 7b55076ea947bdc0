/*
 * Carries the core's paths, addresses, switches and limits, built from an IConfiguration by one of
 * two factories. The server-side factory supplies defaults for its numeric and switch values. The
 * client factory requires three directory keys and throws when one is missing. Key names are
 * stored encoded and turned back into text by Decode before each lookup.
 */
using Microsoft.Extensions.Configuration;
using WelreLio.Sys;
using WelreLio.WelreLioCore.Systems.Connection;

namespace WelreLio.WelreLioCore;

public class WMCoreSettings
{
    public string DataPath { get; set; }
    public string CachePath { get; set; }
    public string DatabasePath { get; set; }
    public string LogPath { get; set; }
    public string ServerAddress { get; set; }
    public string ConnectionString { get; set; }
    public int TimeoutSeconds { get; set; }
    public string QueueAddress { get; set; }
    public bool DebugMode { get; set; }
    public ClientRole Role { get; set; }
    public bool EnableCrashReports { get; set; }
    public bool EnableCommands { get; set; }
    public bool EnableCache { get; set; }
    public bool EnableQueue { get; set; }
    public bool EnableTracing { get; set; }
    public int RetentionHours { get; set; }
    public long StartOffset { get; set; }
    public long EndOffset { get; set; }

    /// <summary>
    /// The ConfigValue calls get explicit defaults: 120 seconds for the timeout, 24 hours for
    /// retention, zero for both offsets and false for each switch. Path values go through
    /// PathHelper.GetFullPath. QueueAddress and EnableCommands are not set by this factory.
    /// </summary>
    public static WMCoreSettings FromConfiguration(IConfiguration configuration) =>
        new()
        {
            DataPath = configuration[Decode("", "")],
            ServerAddress = configuration[Decode("Epzd_UR,s\u0003&26\t\u0001\u000CäúÌùóÊÎÑÍ©¨\u00A0\u0086¨\u0091\u0083\u009F\u009F","")],
            ConnectionString = configuration[Decode("\u000B\u000E\u00086\tãàþ\u00ADÍÔÀàß³¾ª¤\u009E\u0088\u0082\u0097\u0097uLnb|gD\\W%$:<3\r9\u0005\n\u0016èê", "(¹Ü\u00A0\u0003æq")],
            TimeoutSeconds = ConfigValue.ToInt(configuration[Decode("", "}køÏUs\u008FmÓ")], 120),
            DatabasePath = PathHelper.GetFullPath(configuration[Decode("ÛþøæÙÓÐ®ý\u0099º®\u0088\u0083\u009F\u009FDn|p\u007FWECA", "WÂ\u0096Þu\u008A\n×")]),
            CachePath = PathHelper.GetFullPath(configuration[Decode("CiOIPV\u0005\u0004?52\u000C-\u0011\u0003\u001FÁåáÿÂÜÀÄÄ", "Ë\u0099äÊG\u0092\r\u00A0\u0012£>Ëa")]),
            DebugMode = ConfigValue.ToBool(configuration[Decode("", "º\u0018¨O")], false),
            Role = ConfigValue.ToEnum<ClientRole>(configuration[Decode("qDVx3)&8g%\u001F\u0006\u0018ãïãðò×ãßÜÚ¾¤º¼", "m»\u0008ó(çª")]),
            EnableCrashReports = ConfigValue.ToBool(configuration[Decode("\u000E\t\r-\u0004\u001Cíå¨ÐÎÃËÍù»¾´ª±\u0087\u0081µ\u008FwkrprCC@x-'$20\u0011", "ò\u0086\u0098H")], false),
            EnableCache = ConfigValue.ToBool(configuration[Decode("ÅðúäßÕÒ¬ó\u0094¾\u00AD\u0084\u008E\u009F\u009FCe|TlJ_@x3)&8\u000E\u0001\n\0\u001Aè", "Ø´Ü'\u0092Ó")], false),
            EnableQueue = ConfigValue.ToBool(configuration[Decode("\u0088\u008B\u008F³\u008Aan`/XJYPZS#\u0018'>\u0010*\u0002\u0018\röÎáûÈÆüÓÜ¶¨º", "\u001A%û¡u\u001Bö")], false),
            EnableTracing = ConfigValue.ToBool(configuration[Decode("òÅÑù°¨¹¹ä¡\u0085\u0080\u009B`euGkG@ZY\u0002: %.&\u0019\u0013\u0010îÔëôîÀÂ", "DÝi\u001Bx0`#\u0010ÌÁ")], false),
            RetentionHours = ConfigValue.ToInt(configuration[Decode("", "|}ð^/ç\u0007¨K}Î~")], 24),
            LogPath = PathHelper.GetFullPath(configuration[Decode("°\u0083\u0097»sifx'wNSK#/\u0007;8\u0006\u00125\u0011\rãîàôÐÐ", "e*;\u001A0\u000BÈ«")]),
            StartOffset = ConfigValue.ToLong(configuration[Decode("\u00A0\u0093fHcyvH\u0017yZ:\u000F9;;6\u0005\t\u001FÕçÊîéÖÊÑÍ\u0086µ¡¸", "\u0096\r\u0086ÊM")], 0),
            EndOffset = ConfigValue.ToLong(configuration[Decode("lW#\u000F&:\u000B\u0007J:\u001FýÍãêÓÇ×óÅ°¹³º\u0094\u0082\u008A¡\u0099|\u007F^|N@Z]", "")], 0)
        };
    
    /// <summary>
    /// Sets only the server and queue addresses, the timeout and three paths. The database path is
    /// a fixed file name joined onto a configured directory, so it names a file rather than a
    /// folder.
    /// </summary>
    public static WMCoreSettings FromClientConfiguration(IConfiguration configuration) =>
        new()
        {
            ServerAddress = configuration[Decode("", "")],
            QueueAddress = configuration[Decode("", "")],
            TimeoutSeconds = ConfigValue.ToInt(configuration[Decode("", "°TÓwëî\u009CMF")], 120),
            DataPath = GetDirectory(configuration, Decode("\u001F\u0005\u0018\u0017=áóïÑõÑÏÒÌÐ´´", "52w~]\u00A0k\u0088¯8YË")),
            CachePath = GetDirectory(configuration, Decode("\u000F&:\u000B\u00074\u0016\näÈúèÄËÛÙÏ½", "ÚYÏIâ\u0081j\u0083á")),
            DatabasePath = Path.Combine(GetDirectory(configuration, Decode("x ;*\u0012<\u0010\n6\u0010òâíáóÑÓ", "ñ\u0088Ûã6_")), Decode("ûÜÈª¡¡±", "·çà,\u001C¡Ú\u009ETð"))
        };

    /// <summary>
    /// Builds the key from a fixed encoded prefix plus name, and throws with the key and value in
    /// the message when the value is null or empty. Otherwise it expands environment variables such
    /// as %TEMP%, and DirectoryInfo turns the result into an absolute path. Relative values resolve
    /// against the current directory, and the directory need not exist.
    /// </summary>
    public static string GetDirectory(IConfiguration configuration, string name)
    {
        var key = Decode("OJLrE_,\"i", "'s¶É\u0015$íD\u0098\r#Íñ") + name;
        var value = configuration[key];
        if (string.IsNullOrEmpty(value))
        {
            throw new Exception($"{Decode("", "L\u0019Àº")}{key}{Decode("\u0088\u0099â", "XÍ¾Ít`PM")}{value}{Decode("¾", "K\u008BC\u0082Í¡ý")}");
        }

        return new DirectoryInfo(Environment.ExpandEnvironmentVariables(value)).FullName;
    }

    /// <summary>
    /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// characters cast to char. For a seed of 10, characters 0, 1 and 2 are XORed with 10, 17 and
    /// 24. Only those four key characters matter, so the key must be at least four characters long.
    /// </summary>
    private static string Decode(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Stamped in UTC when the instance is built, whichever factory builds it.
    /// </summary>
    public DateTime CreatedAt = DateTime.UtcNow;
}
