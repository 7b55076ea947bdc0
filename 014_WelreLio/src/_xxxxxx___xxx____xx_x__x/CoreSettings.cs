/*
 * Holds the core's configuration as mutable properties and builds it from an IConfiguration in one
 * of two ways. The server factory reads each setting directly, normalizes paths and parses numbers
 * and flags with fallback values. The client factory reads fewer settings and resolves its
 * directories through GetDirectory, which rejects missing values. Configuration keys are built at
 * run time by the private Decode helper, and each instance records when it was created.
 */
using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x;

public class CoreSettings
{
    public string BrainsDirectory { get; set; }

    public string TempDirectory { get; set; }

    public string DatabasePath { get; set; }

    public string AttachmentsDirectory { get; set; }

    public string ConnectionString { get; set; }

    public string ServerUrl { get; set; }

    /// <summary>
    /// Both factories fall back to 120 when parsing fails or the value is absent; a directly
    /// constructed instance leaves this at 0.
    /// </summary>
    public int CommandTimeoutSeconds { get; set; }

    public string ProviderName { get; set; }

    public bool EnableSync { get; set; }

    public
        WelreLio.Core.Hosting.RunMode DeploymentKind { get; set; }

    public bool EnableSearchIndex { get; set; }

    public bool ReadOnly { get; set; }

    public bool EnableDiagnostics { get; set; }

    public bool EnableTelemetry { get; set; }

    public bool EnableBackups { get; set; }

    public int BackupIntervalHours { get; set; }

    /// <summary>
    /// The server factory falls back to 0 here and in MaxStorageBytes.
    /// </summary>
    public long MaxUploadBytes { get; set; }

    public long MaxStorageBytes { get; set; }

    /// <summary>
    /// Properties this factory does not assign, such as ProviderName and ReadOnly, keep their
    /// defaults. Flags fall back to false, BackupIntervalHours to 24 and the byte limits to 0. A
    /// missing path is passed straight to PathUtil.Normalize instead of raising an error.
    /// </summary>
    public static CoreSettings FromServerConfiguration(
        Microsoft.Extensions.Configuration.IConfiguration configuration)
    {
        return new CoreSettings
        {
            BrainsDirectory = configuration[Decode("", "")],
            ConnectionString = configuration[Decode("Z}yaXPQQ|\u001E%71\u000C\u0002\u0001\u001B÷ÏüôÏÍÌÂÔ«¥\u0081\u00AD\u0092\u008E\u0080\u0092",
                "-¢\u0010.íÂÎí")],
            ServerUrl = configuration[Decode(
                "ËÎÈöÉ£\u00A0¾í\u008D\u0094\u0080\u00A0\u009Fp\u007Fue]IEVT5\u000C.\"<'\u0004\u001C\u0017åäúüóÍùÅÊÖ¨ª", "")],
            CommandTimeoutSeconds = WelreLio.Sys.ConfigValue.ParseInt(
                configuration[Decode("LwCoFZ+'j\u0004/\t?\u0016\u0008÷íýÕòÉÆÓ×¤\u0093§¸¹\u008C\u009F\u0085",
                    "\u000B9raÐ\u001B¹çgã!ÛkØy")], 120),
            DatabasePath =
                WelreLio.Sys.PathUtil.Normalize(
                    configuration[
                        Decode("", "ÙÅ`ßl;~\u00A0«")]),
            TempDirectory =
                WelreLio.Sys.PathUtil.Normalize(
                    configuration[
                        Decode("", "-`¢@\u000Bt®Ø\u001D.vú&T")]),
            EnableSync =
                WelreLio.Sys.ConfigValue.ParseBool(configuration[
                    Decode(
                        "_z|bUO\\Ry\u000F?9=\n\u00085\u0012",
                        "<·±ej\u0098\u009AE(")], false),
            DeploymentKind = WelreLio.Sys.ConfigValue.ParseEnum<WelreLio.Core.Hosting.RunMode>(
                configuration[
                    Decode("", "Ù\u008Duhh0\u0092$Åa!")]),
            EnableSearchIndex = WelreLio.Sys.ConfigValue.ParseBool(configuration[
                Decode("ì×£\u008F¦º\u008B\u0087Ê¾\u0090bhl^Z]UEP$ \u0012.\u0015\t\u000C\u001E\u0010áåæÚÏÉÚÐÒ·",
                    "")], false),
            EnableDiagnostics = WelreLio.Sys.ConfigValue.ParseBool(configuration[
                    Decode("", "¡æl'")],
                false),
            EnableTelemetry = WelreLio.Sys.ConfigValue.ParseBool(configuration[
                    Decode("", "Íûì\r")],
                false),
            EnableBackups = WelreLio.Sys.ConfigValue.ParseBool(configuration[
                    Decode("", "ã¤\u0094Ó¾Ç§")],
                false),
            BackupIntervalHours = WelreLio.Sys.ConfigValue.ParseInt(configuration[
                Decode("\u0094¯«\u0097®\u0082\u0083\u009FÂHh{goaOWWM#\u000C /\u0007\u0004\0\u0003\u0017ëëÚôÅÍ×ôÜ§\u00A0§©",
                    "uZæ\n¹ËÌ2tÐ")], 24),
            AttachmentsDirectory =
                WelreLio.Sys.PathUtil.Normalize(
                    configuration[
                        Decode("", "n,:ëö\u0089®")]),
            MaxUploadBytes = WelreLio.Sys.ConfigValue.ParseLong(configuration[
                    Decode("Ðã÷ÛÒÆÇÛ\u0086\u008E«©\u009E¶\u008A\u0088§\u0092yoEwZ^YFZ!=\u0016%1\u0008",
                        "ßø\u0088#¯r§X")],
                0),
            MaxStorageBytes = WelreLio.Sys.ConfigValue.ParseLong(configuration[
                    Decode(
                        "ðÃ×û²¦§»æ®\u008B\u0089¹pw|zdfREJ^%91?6\u000C\u0008\u00032àâôîÉ",
                        "+<Gõ\u0008")],
                0)
        };
    }

    /// <summary>
    /// Unlike the server factory, each directory here goes through GetDirectory, so a missing entry
    /// throws during construction. DatabasePath is that directory combined by Path.Combine with a
    /// fixed file name.
    /// </summary>
    public static CoreSettings FromClientConfiguration(
        Microsoft.Extensions.Configuration.IConfiguration configuration)
    {
        return new CoreSettings
        {
            ConnectionString = configuration[Decode("", "")],
            ProviderName =
                configuration[
                    Decode("\u009D¸²\u009C\u0097\u008D\u009A\u00948Zidj@Aw[5)-7.\u0001(\u001D\u0017îâíáõÌÄâÌÍ¯£³",
                        "ÇQlD\u007F")],
            CommandTimeoutSeconds = WelreLio.Sys.ConfigValue.ParseInt(configuration[
                    Decode("®jlRe\u007FLB\ti0$\u001C3/\u0012\u000E\0:ïêãôòÇþØÕÚ©¸\u00A0", "")],
                120),
            BrainsDirectory = GetDirectory(configuration,
                Decode("", "Ì¯RÕ\u009DÄß")),
            TempDirectory = GetDirectory(configuration,
                Decode("\u000C'=\n\u00045\u0019\u000BçÉýéÇÊÄØÌ¼", "âü=1Z¦\u000CÆ")),
            DatabasePath = System.IO.Path.Combine(GetDirectory(configuration,
                    Decode("", "o\u0019áCù¼È\u00148sÃ")),
                Decode("Sd`rIII", "\u009B7&\u000Bò@\u0098"))
        };
    }

    /// <summary>
    /// Builds the key from a fixed prefix plus name, expands environment variables in the value,
    /// then takes DirectoryInfo.FullName. A relative value such as "data" becomes absolute against
    /// the current directory: with C:\app as current, it gives C:\app\data. The directory does not
    /// have to exist.
    /// </summary>
    public static string GetDirectory(Microsoft.Extensions.Configuration.IConfiguration configuration, string name)
    {
        var key = Decode("Ì÷ÃïÆÚ«§ê", "½\n.¢ã\u0083`\u001B¹»À8Í") + name;
        var   value  = configuration[key];

        // Rejects both null and empty values, and the message includes the full key.
        if (string.IsNullOrEmpty(value))
            throw new Exception(Decode("¦\u0098\u008Bd`z~\u0001^NZH!k46\u0012G", "úEÆè%zçõ") + key +
                                Decode("n{@", "") + value + Decode("¥", "ú×&\u008Eþ"));

        // ExpandEnvironmentVariables leaves %NAME% references to unknown variables unchanged.
        return new System.IO.DirectoryInfo(Environment.ExpandEnvironmentVariables(value)).FullName;
    }

    /// <summary>
    /// Uses the same XOR scheme as the helper in BrainSession, but this class keeps its own private
    /// copy.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] +
                       key[3]);

        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    /// <summary>
    /// A public field whose initializer runs for each instance before any object-initializer
    /// assignments, so it holds the UTC time the settings object was built.
    /// </summary>
    public DateTime CreatedUtc = DateTime.UtcNow;
}
