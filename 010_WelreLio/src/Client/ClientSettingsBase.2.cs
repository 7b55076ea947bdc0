/*
 * Keeps settings in an in-memory cache keyed by lowercased key, backed by meta settings stored as
 * JSON through connections from the connection manager. Derived classes implement LoadSettings,
 * and LoadStructValue and LoadClassValue fill the cache from storage with fallbacks. GetValue and
 * SetValue run LoadSettings once, on first use, through the _loaded flag. SetValue writes to
 * storage and then to the cache, while ClearValue nulls both and resets the flag so the next
 * access reloads. A static override table, shared by every instance, can replace the fallback used
 * for struct settings.
 */
using System.Collections.Generic;
using System;

using Newtonsoft.Json;


namespace WelreLio.Client
{
    public abstract class ClientSettingsBase
    {
        /// <summary>
        /// Set on the first GetValue or SetValue; ClearValue resets it so the cache is rebuilt on
        /// next use.
        /// </summary>
        bool _loaded = false;

        readonly WelreLio.Client.Data.IClientDataConnectionManager _connectionManager;
        protected abstract void LoadSettings();
        /// <summary>
        /// Keys are lowercased here, so "Theme" and "theme" share one entry, while storage calls
        /// receive the key as given.
        /// </summary>
        Dictionary<string, object> _values = new Dictionary<string, object>();

        public ClientSettingsBase(WelreLio.Client.Data.IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
        }

        /// <summary>
        /// Reads storage directly and does not touch the cache. Returns false with default(T) when
        /// the setting is null or empty, or when deserialization throws (logged); otherwise true.
        /// </summary>
        protected bool TryGetValue<T>(string key, out T value)
        {
            bool found = false;
            string json;

            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                // A null setting becomes "", so null and empty both count as not found.
                json = connection.GetMetaSetting(key) ?? "";
                if (json != "")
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
                // Stored JSON "null" deserializes to default(T) and still returns true.
                value = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                Logger.Error(WelreLio.Core.Logging.LogFormatter.Format(Decode("²\u009Ajft|?RB\u0014_':5%7\u0004\0\u001A\0ä¨ù÷ñÑÎ\u0092ß¯µî", "Ӽј|.5\u001f-ǩ׿") + key + Decode("y~7\r\u0004Z÷éããø\u009E¡\u009F\u0094íêãøñÎÇÜÕ-*#81)", "º,\u008Bä.ÙÛúá\u0016") + json + Decode("0leb{pIF_T\u00ADª£¸±\u008E\u0087»ýÇ¥¨¤¯\u008B\u0086\u009EÍÞ", "¥ìäÂÝFÐ") + string.Format("{0}", ex)), 41);
                value = default(T);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Throws KeyNotFoundException when LoadSettings stored nothing under the key, and the cast
        /// fails if the cached object is not a T.
        /// </summary>
        protected T GetValue<T>(string key) {

            if(!_loaded)
            {
                // The flag is set before loading so a LoadSettings that calls GetValue or SetValue
                // does not start another load.
                _loaded = true;
                LoadSettings();
            }

            return (T)_values[key.ToLowerInvariant()];
        }

        protected void SetValue(string key, object value)
        {
            if (!_loaded)
            {
                _loaded = true;
                LoadSettings();
            }

            // Storage is written and committed before the cache, so an exception here leaves the
            // cache unchanged.
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                connection.SetMetaSetting(key, JsonConvert.SerializeObject(value));
                connection.SaveChanges();
            }

            _values[key.ToLowerInvariant()] = value;
        }

        static readonly WelreLio.Core.Logging.ILogger Logger = WelreLio.Core.Logging.LogManager.GetLogger(Decode("", "7\u008E6îõ\u0011°çÆn"));

        /// <summary>
        /// XORs each char with (key + 7*i) % 255, where key is the char sum of keyText's first four
        /// chars; keyText needs at least four chars. If that sum is 300, position 0 uses 45 and
        /// position 1 uses 52.
        /// </summary>
        static string Decode(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            return new string(chars);
        }


        /// <summary>
        /// After this, GetValue on the key returns null until the next load runs, and that load
        /// refills it from its defaults.
        /// </summary>
        protected void ClearValue(string key)
        {
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                connection.SetMetaSetting(key, null);
                connection.SaveChanges();
            }

            _values[key.ToLowerInvariant()] = null;
            _loaded = false;
        }


        /// <summary>
        /// Static, so an override affects every settings instance in the process; values are JSON
        /// text.
        /// </summary>
        static Dictionary<string, string> _overrides = new Dictionary<string, string>();

        public static void SetOverride(string key, string value) {
            _overrides[key.ToLowerInvariant()] = value;
        }

        /// <summary>
        /// Order of precedence: stored JSON that parses to a value, then a valid override, then
        /// defaultValue. With nothing stored, override "5" and default 3, the cache gets 5; with
        /// "7" stored, it gets 7.
        /// </summary>
        protected void LoadStructValue<T>(string key, T defaultValue) where T : struct
        {
            string json;
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                json = connection.GetMetaSetting(key) ?? "";
            }
            if(_overrides.ContainsKey(key.ToLowerInvariant()))
            {
                string overrideJson = _overrides[key.ToLowerInvariant()];
                try
                {
                    T? parsed = JsonConvert.DeserializeObject<T?>(overrideJson);
                    // An override of "null" leaves the fallback unchanged.
                    if (parsed.HasValue) defaultValue = parsed.Value;
                }
                catch (Exception ex)
                {
                    WelreLio.Core.Logging.ILogger logger = Logger;
                    string message = Decode("lPQS#)t/\rI\u0014\u0012\ràþúûÍÁÕÓ\u009D\u00A0®´¸\u0095\u008B\u009AÕ\u0093rn`kICK\u0015J\"&$=\u007F\0\u0002\u0006[", " Ö¯\u0083MvÙ") + key + Decode("", "qP×\u0097\u0094j,>È") + overrideJson + Decode("¢\u0082\u009B\u0090éæÿôÍÊÃØÑ)&?4*bVVY3>871\\M", "¿°\u0081¶G\u001B\u008D)½%hü\u0089") + string.Format("{0}", ex);
                    logger.Error(WelreLio.Core.Logging.LogFormatter.Format(message), 119);
                }
            }
            try
            {
                T? parsed = JsonConvert.DeserializeObject<T?>(json);

                // Empty or "null" stored JSON yields no value, so the fallback is cached.
                _values[key.ToLowerInvariant()] = parsed ?? defaultValue;
            }
            catch (Exception ex)
            {
                WelreLio.Core.Logging.ILogger logger = Logger;
                string message = Decode("¦\u0086\u0087\u0099\u0099`+fv\0CKFY1#046\u001C\u0008T\rãååò¾ÃÃÁ\u009A", "fàY@U\u009Eð\u008Dàéä8pÞJ") + key + Decode("ÌÉ¢\u0096\u0089&{uwWL\n=\u0013ha~wLEB[P©¦¿´\u008D\u008A¤", "Ç°ë~°ø\u000EC\u0098l") + json + Decode("lڰק̺,Ӯ^ƪیð݅", "¿0-}Þ£;Mhl") + string.Format("{0}", ex);
                logger.Error(WelreLio.Core.Logging.LogFormatter.Format(message), 128);
                _values[key.ToLowerInvariant()] = defaultValue;
            }
        }
        /// <summary>
        /// Like LoadStructValue but without overrides; a null result from empty or "null" JSON
        /// caches defaultValue.
        /// </summary>
        protected void LoadClassValue<T>(string key, T defaultValue) where T : class
        {
            string json;
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                json = connection.GetMetaSetting(key) ?? "";
            }
            try
            {
                T parsed = JsonConvert.DeserializeObject<T>(json);
                _values[key.ToLowerInvariant()] = parsed ?? defaultValue;
            }
            catch (Exception ex)
            {
                WelreLio.Core.Logging.ILogger logger = Logger;
                string message = Decode("ÍóðÌÂÊ\u0095È¬êµ½¬\u0083\u009F\u009D\u009Aock}?PLXN'i68,E", "Q²\u001Ck@öBÃ%\u0085") + key + Decode("", "៓԰ɬàƞ˩ֹ̞ƪ̍Űʯԏޭ") + json + Decode("\u008E¦¿´\u008D\u008A\u0083\u0098\u0091îçüõòËÀÙñFrr}oRD[Uxi", "\\U3\u009F\u0091dVÕôi±zÕ") + string.Format("{0}", ex);
                logger.Error(WelreLio.Core.Logging.LogFormatter.Format(message), 145);
                _values[key.ToLowerInvariant()] = defaultValue;
            }
        }
    }
}
