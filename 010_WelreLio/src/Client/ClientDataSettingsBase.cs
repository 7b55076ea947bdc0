/*
 * Keeps named client settings as JSON text in the store reached through the connection manager,
 * with an in-memory cache keyed by the lower-cased name. A subclass's InitializeDefaults registers
 * each setting through DefineValue or DefineReference; each reads the stored text, falls back to
 * the given default when nothing usable is stored, and fills the cache. GetSetting and SetSetting
 * run InitializeDefaults once before their first use, and ClearSetting makes the next access run
 * it again. Reads and writes open a fresh connection per call and dispose it before touching the
 * cache.
 */
using Newtonsoft.Json;
using WelreLio.Logging;

namespace WelreLio.Client;

public abstract class ClientDataSettingsBase
{
    /// <summary>
    /// Set to true before InitializeDefaults runs, so Define calls made from it do not trigger it
    /// again.
    /// </summary>
    private bool _initialized;

    private readonly WelreLio.Client.Data.IClientDataConnectionManager
        _connectionManager;

    public ClientDataSettingsBase(WelreLio.Client.Data
        .IClientDataConnectionManager connectionManager)
    {
        _connectionManager = connectionManager;
    }

    protected abstract void InitializeDefaults();

    /// <summary>
    /// Lower-casing the key makes "Speed" and "speed" share one cache entry, while the store
    /// receives the key exactly as passed.
    /// </summary>
    private Dictionary<string, object> _values = new Dictionary<string, object>();

    private static readonly ILogger Logger =
        LogManager.GetLogger(Decode(
            "\t\u000C\u000E0\u000Báîà»ßÏÃÔÖËè\u009E±¯\u0096\u0080\u009E\u0090¹tbak", "(\u001Be´A\u001B¼Ùê\u0097\u0003"));

    /// <summary>
    /// Stored text that is null or empty both count as not found. Text that fails to deserialize is
    /// logged and also reported as not found, with value set to default(T).
    /// </summary>
    protected bool TryReadStored<T>(string key,
        out T value)
    {
        var found = false;
        string storedJson;
        using (var connection = _connectionManager.GetConnection())
        {
            storedJson =
                connection.GetMetaSetting(key) ?? "";
            if (storedJson != "")
            {
                found = true;
            }
        }

        if (!found)
        {
            value = default(T);
            return false;
        }

        try
        {
            value = JsonConvert.DeserializeObject<T>(storedJson);
        }
        catch (Exception exception)
        {
            Logger.Error(LogText.Format(string.Concat(
                Decode("É÷ôÈÎÖ\u0099´¨î±¹\u0090\u008F\u0083\u0091akgoy\u0003\\PTJ#m24\u0010I",
                    "ù¾hn1\u000CÆP"), key,
                Decode("BS(àÿ¯àüÈÞ×\u0083ÊêãøñÎÇÜÕ-*#81\u000E\u0007\u001C2", "EÖ?\u0011J!¡?Þ?'G\u008AJ`Þ"),
                storedJson, Decode("t¨¡¾·\u008C\u0085\u0082\u009B\u0090éæÿôÍÊÃÿ¹|hwiTNA[\u0006c",
                    "9È'U_\u0003\u0093ÂüUS"), $"{exception}"), Array.Empty<object>()), 41);
            value = default(T);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Throws KeyNotFoundException for a key no Define call registered, and the cast fails if T
    /// differs from the type that was cached.
    /// </summary>
    protected T GetSetting<T>(string
        key)
    {
        if (!_initialized)
        {
            _initialized = true;
            InitializeDefaults();
        }

        return (T)_values[key.ToLowerInvariant()];
    }

    /// <summary>
    /// The store is written and saved before the cache, so a failing write leaves the cache
    /// unchanged.
    /// </summary>
    protected void SetSetting(string key, object value)
    {
        if (!_initialized)
        {
            _initialized = true;
            InitializeDefaults();
        }

        using (var connection = _connectionManager.GetConnection())
        {
            connection.SetMetaSetting(key, JsonConvert.SerializeObject(value));
            connection.SaveChanges();
        }

        _values[key.ToLowerInvariant()] = value;
    }


    /// <summary>
    /// Resetting _initialized makes the next GetSetting or SetSetting rerun InitializeDefaults.
    /// That rerun reloads every setting from the store, so this key falls back to its default if
    /// the store then yields nothing for it.
    /// </summary>
    protected void ClearSetting(string key)
    {
        using (var connection = _connectionManager.GetConnection())
        {
            connection.SetMetaSetting(key, null);
            connection.SaveChanges();
        }

        _values[key.ToLowerInvariant()] = default;
        _initialized = false;
    }

    /// <summary>
    /// Static, so it is shared by every instance. Values are JSON text, and only DefineValue
    /// consults them.
    /// </summary>
    private static Dictionary<string, string> Overrides = new Dictionary<string, string>();

    public static void SetOverride(string key, string value)
    {
        Overrides[key.ToLowerInvariant()] = value;
    }

    /// <summary>
    /// The stored value wins over the default, and an override only replaces the default. Example:
    /// default 5, override "7", stored "3" gives 3; with nothing usable stored it gives 7.
    /// </summary>
    protected void DefineValue<T>(string key,
        T defaultValue) where T : struct
    {
        string storedJson;
        using (var connection = _connectionManager.GetConnection())
        {
            storedJson =
                connection.GetMetaSetting(key) ?? "";
        }

        if (Overrides.ContainsKey(key.ToLowerInvariant()))
        {
            var overrideJson = Overrides[key.ToLowerInvariant()];

            // An override that fails to parse is logged and the default stays as passed.
            try
            {
                var overrideValue = JsonConvert.DeserializeObject<T?>(overrideJson);
                if (overrideValue.HasValue)
                {
                    defaultValue = overrideValue.Value;
                }
            }
            catch (Exception exception)
            {
                Logger.Error(LogText.Format(string.Concat(
                    Decode("JrsMMK\u0016I+k6<\u0013\u0002\u001C\u001C\u001Dïãëý¿ÂÈÒÚ·¥¤÷±\u0093\u0089\u0081\u0088kmu7hD@F_a. $}",
                        ""), key,
                    Decode("", "÷í»\u0097jj&t½Å"), overrideJson,
                    Decode("", "±$)Gpng#/w\u0081\u0006\u0096"), $"{exception}"), Array.Empty<object>()), 109);
            }
        }

        try
        {
            var storedValue = JsonConvert.DeserializeObject<T?>(storedJson);
            // Deserializing to T? makes a stored JSON null give no value, so the default is used.
            _values[key.ToLowerInvariant()] =
                storedValue ?? defaultValue;
        }
        catch (Exception exception)
        {
            Logger.Error(LogText.Format(string.Concat(
                Decode("", "»t¹áqp\u0014\u0010Íª\u0013°W"), key,
                Decode("¦¯ÄüÓ\u008BÄØ¬²«ïÖÎÇÜÕ-*#81\u000E\u0007\u001C\u0015\u0012k`^",
                    "9¦\u0087!æº<µf6"), storedJson, Decode("", ""),
                $"{exception}"), Array.Empty<object>()), 118);
            // Falls back to the default, including any override applied above.
            _values[key.ToLowerInvariant()] = defaultValue;
        }
    }

    /// <summary>
    /// Same flow as DefineValue, but overrides are never applied to reference settings.
    /// </summary>
    protected void DefineReference<T>(string key,
        T defaultValue) where T : class
    {
        string storedJson;
        using (var connection = _connectionManager.GetConnection())
        {
            storedJson =
                connection.GetMetaSetting(key) ?? "";
        }

        try
        {
            var storedValue = JsonConvert.DeserializeObject<T>(storedJson);
            _values[key.ToLowerInvariant()] = storedValue ?? defaultValue;
        }
        catch (Exception exception)
        {
            Logger.Error(LogText.Format(string.Concat(
                Decode("ÇéæúøÀ\u008BÆÖà£«¦¹\u0091\u0083\u0090\u0094i}k5jBFD]\u001F \"&{", ""),
                key, Decode("ÜÙSix6kEGG\\zMcxqNG\\UR«\u00A0¹¶\u008F\u0084\u009D\u009A´",
                    "¤\n%\u001F\u0004'lÛÃ¾ô\u0005)£"), storedJson,
                Decode("\u001F1\u000E\u0007\u001C\u0015\u0012k`yvOD]ZS¨\u0086ÖâÂÍßÂÔ«¥èù",
                    "Êº=R"), $"{exception}"), Array.Empty<object>()), 135);
            _values[key.ToLowerInvariant()] = defaultValue;
        }
    }

    /// <summary>
    /// The seed is the sum of the key's first four characters. Each character is XORed with (seed +
    /// index * 7) % 255; with seed 100, index 2 is XORed with 114.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed =
            (char)(key[0] + key[1] + key[2] +
                   key[3]);
        var chars = text.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            chars[index] =
                (char)(chars[index] ^
                       ((seed + index * 7) % 255));
        }

        return new string(chars);
    }
}
