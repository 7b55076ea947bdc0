/*
 * Keeps a per-instance cache of named settings that are stored as JSON text through connections
 * from the injected connection manager. A subclass fills the cache in LoadSettings by calling
 * LoadStructValue or LoadClassValue for each key, and GetValue or SetValue run that load the first
 * time either is called. Stored text that cannot be parsed is logged and replaced by the default
 * given for that key. Static overrides, shared by every instance, can replace the default of
 * value-type settings, but only when nothing is stored for that key.
 */
using WelreLio.Client;

namespace WelreLio.Client
{
    /// <summary>
    /// Provides settings specific to the client application.
    /// </summary>
    public abstract class ClientSettings
    {
        /// <summary>
        /// Set before LoadSettings runs, so a call from LoadSettings back into GetValue or SetValue
        /// does not start a second load.
        /// </summary>
        private bool _loaded;
        private readonly WelreLio.Client.Data.IClientDataConnectionManager _connectionManager;

        protected abstract void LoadSettings();

        public ClientSettings(WelreLio.Client.Data.IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
        }

        /// <summary>
        /// Cache keyed by the lower-cased name, so lookups ignore case even though the store gets
        /// the name as passed in.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> _values = new System.Collections.Generic.Dictionary<string, object>();
        /// <summary>
        /// Read only by LoadStructValue, so an override must be set before the first load to have
        /// any effect.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _overrides = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Reads straight from the store and skips the cache and the overrides; null or empty text
        /// gives false and default, and text that fails to parse is logged and also gives false.
        /// </summary>
        protected bool TryGetStoredValue<T>(string key, out T value)
        {
            bool found = false;
            string raw = "";
            using (var connection = _connectionManager.OpenConnection())
            {
                raw = connection.GetSetting(key) ?? "";
                if (raw != "")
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
                value = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(raw);

            }
            catch (System.Exception ex)
            {
                Logger.Error(WelreLio.Core.Logging.StringFormatter.Format(string.Concat(new string[] { Decrypt(")v\u007f\"b|9<sz`wix-)1?*98RU0,\u001F&/y\t\0\u0013\u0006\u0019ÚãÐáØß·¯¬¿º\u00A0¤û", "ç[®£H"), key, Decrypt("ÌÉ¢\u0096\u0089&{uwWL\n=\u0013ha~wLEB[P©¦¿´\u008D\u008A¤", "\u000EÝ¹Ò¬\u008F\u0098\u009A\u0090Ü¼ßº"), raw, Decrypt("ô+ 96\u000F\u0004\u001D\u001A\u0013ha~wLEB|8üè÷éÔÎÁÛ\u0086ã", "\u000Cô\u008AsÌ\u009B\u001B.9©mÈ¤"), $"{ex}" }), System.Array.Empty<object>()), 41);
                value = default(T);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Throws KeyNotFoundException when no load step added the name; for value types the cast
        /// needs the exact boxed type, so a value cached as int cannot be read as long.
        /// </summary>
        protected T GetValue<T>(string name)
        {
            if (!_loaded)
            {
                _loaded = true;
                LoadSettings();
            }

            return (T)_values[name.ToLowerInvariant()];
        }

        /// <summary>
        /// Runs the load first so that a later first load cannot overwrite the value written here;
        /// the store is saved before the cache changes, so a store failure leaves the cache as it
        /// was.
        /// </summary>
        protected void SetValue(string name, object value)
        {
            if (!_loaded)
            {
                _loaded = true;
                LoadSettings();
            }

            using (var connection = _connectionManager.OpenConnection())
            {
                connection.SetSetting(name, Newtonsoft.Json.JsonConvert.SerializeObject(value));
                connection.SaveChanges();
            }

            _values[name.ToLowerInvariant()] = value;
        }

        /// <summary>
        /// Does not start the load: it writes null to the store and null to the cache entry.
        /// </summary>
        protected void ClearValue(string name)
        {
            using (var connection = _connectionManager.OpenConnection())
            {
                connection.SetSetting(name, null);
                connection.SaveChanges();
            }

            _values[name.ToLowerInvariant()] = null!;
        }

        private static readonly WelreLio.Core.Logging.ILogger Logger = WelreLio.Core.Logging.LogManager.GetLogger(Decrypt("", ""));

        /// <summary>
        /// The seed is the sum of the first four key characters, and each character is XORed with
        /// (seed + 7·i) % 255; with seed 100, position 0 uses 100 and position 23 uses (100 + 161)
        /// % 255 = 6. Running it again with the same key gives back the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArray = text.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(charArray);
        }

        /// <summary>
        /// Keys are lower-cased, so "Port" and "port" set the same override.
        /// </summary>
        public static void SetOverride(string key, string value)
        {
            _overrides[key.ToLowerInvariant()] = value;
        }

        /// <summary>
        /// A stored value wins over an override, and an override wins over defaultValue; for
        /// example, override "5" with stored "3" caches 3, and override "5" with stored text that
        /// parses to null caches 5.
        /// </summary>
        protected void LoadStructValue<T>(string key, T defaultValue) where T : struct
        {
            string raw = "";
            using (var connection = _connectionManager.OpenConnection())
            {
                raw = connection.GetSetting(key) ?? "";
            }

            if (_overrides.ContainsKey(key.ToLowerInvariant()))
            {
                string overrideText = _overrides[key.ToLowerInvariant()];
                try
                {
                    // Parsed as T? so that JSON null leaves the default unchanged instead of
                    // failing.
                    var overrideValue = Newtonsoft.Json.JsonConvert.DeserializeObject<T?>(overrideText);
                    if (overrideValue.HasValue)
                    {
                        defaultValue = overrideValue.Value;
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error(WelreLio.Core.Logging.StringFormatter.Format(string.Concat(new string[] { Decrypt("ËõòÎÌÔ\u0097Êªì·¿\u0092\u008D\u009D\u009F\u009Ciei\u007F\u0001LJP\\1'&y\u000F\u0011\u000B\u0007\u000Eêîô¸éÇÁÁÞâ¯¿¥þ", "Ëß¾Ð¿Ø"), key, Decrypt("", ""), overrideText, Decrypt("\u0080¼µ²\u008B\u0080\u0099\u0096ïäýúóÈÁÞ×\u0008Lht{UXZU/ro", "¯¾ à¨±«"), $"{ex}" }), System.Array.Empty<object>()), 119);
                }
            }

            try
            {
                var storedValue = Newtonsoft.Json.JsonConvert.DeserializeObject<T?>(raw);
                _values[key.ToLowerInvariant()] = storedValue ?? defaultValue;
            }
            catch (System.Exception ex)
            {
                Logger.Error(WelreLio.Core.Logging.StringFormatter.Format(string.Concat(new string[] { Decrypt("hTU//5x+\tM\u0010\u001EñìâþÿÉÅÉßá¾®º¨\u0081Ë\u0094\u0096s(", "°\u00AD&©ë\u0091ó"), key, Decrypt("¼¹òÆÙ\u0095Ê¢¦¤½åìÀÙÖ.'<52\u000B\0\u0019\u0016od}zT", ""), raw, Decrypt("", "YM°k\u009CHd"), $"{ex}" }), System.Array.Empty<object>()), 128);
                _values[key.ToLowerInvariant()] = defaultValue;
            }
        }

        /// <summary>
        /// Works like LoadStructValue but without overrides: stored text that parses to null, or
        /// fails to parse, leaves defaultValue in the cache.
        /// </summary>
        protected void LoadClassValue<T>(string key, T defaultValue) where T : class
        {
            string raw = "";
            using (var connection = _connectionManager.OpenConnection())
            {
                raw = connection.GetSetting(key) ?? "";
            }

            try
            {
                var storedValue = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(raw);
                _values[key.ToLowerInvariant()] = storedValue ?? defaultValue;
            }
            catch (System.Exception ex)
            {
                Logger.Error(WelreLio.Core.Logging.StringFormatter.Format(string.Concat(new string[] { Decrypt("s]*&4<\u007F\u0012\u0002T\u001Fçúõå÷ÄÀÚÀ¤è¹·±\u0091\u008EÒ\u009Fnz/", "j×e\u008D¹\rÍ\u00AD\"ÞF"), key, Decrypt("øý¶\u008A\u0085Ùwiccx\u001E!\u001F\u0014mjcxqNG\\UR«\u00A0¹¶¨", ""), raw, Decrypt("¥\u009B\u0090éæÿôÍÊÃØÑ)&?4\r-kM_&:%10\u0008WT", "ìbg"), $"{ex}" }), System.Array.Empty<object>()), 145);
                _values[key.ToLowerInvariant()] = defaultValue;
            }
        }
    }
}
