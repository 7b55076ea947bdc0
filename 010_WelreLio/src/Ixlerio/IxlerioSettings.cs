/*
 * Keeps typed settings in a cache keyed by lowercased name, backed by JSON meta settings reached
 * through the connection manager. A derived class supplies LoadDefaults, which runs lazily on the
 * first GetValue or SetValue, and LoadStruct and LoadObject fill cache entries from stored JSON or
 * a fallback default. SetValue writes to storage and then to the cache, and ClearValue nulls one
 * entry and makes LoadDefaults run again. Static overrides from SetOverride replace only the
 * fallback LoadStruct uses, and each storage access opens and disposes its own connection.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WelreLio.IxlerioApp {
    public abstract class IxlerioSettings {
        /// <summary>
        /// Set before LoadDefaults runs, so a GetValue or SetValue made inside LoadDefaults does
        /// not start it again.
        /// </summary>
        private bool _defaultsLoaded;

        private readonly Client.Data.IClientDataConnectionManager
                   _connectionManager
                       ;

        private static readonly WelreLio.Sys.Logging.ILogger
           Log
               = WelreLio.Sys.Logging.LogManager
                   .GetLogger(Unscramble(
               "|GS\u007F6*;7N$\u0002\u001C\u0019íþ¿ËúÒÙÝÕ¥\u008E¢¸«\u0095",
               "?l·Ä\u008Bniî.g"));

        /// <summary>
        /// Must fill every name GetValue will ask for; GetValue has no missing-key handling, so an
        /// absent name throws KeyNotFoundException.
        /// </summary>
        protected abstract void LoadDefaults();

        private Dictionary<string, object> _values =
            new Dictionary<string, object>();

        /// <summary>
        /// Shared by every instance, keyed by lowercased name and holding raw JSON; only LoadStruct
        /// reads it.
        /// </summary>
        private static Dictionary<string, string> Overrides =
            new Dictionary<string, string>();

        public IxlerioSettings(Client.Data.
            IClientDataConnectionManager connectionManager) {
            _connectionManager = connectionManager;
        }

        /// <summary>
        /// Reads the stored value for a key and deserializes it.
        /// </summary>
        protected bool TryReadValue<T>(string key,
            out T value) {
            // Reads storage directly, without the cache or LoadDefaults; a null setting is folded
            // into "" so absent and empty both count as missing.
            string json = "";

            using (var connection =
                _connectionManager.GetConnection()) {
                json = connection.GetMetaSetting(key) ?? "";
            }

            if (json == "") {
                value = default;
                return false;
            }

            try {
                // For a reference or nullable T, a stored JSON null gives a null value yet still
                // returns true, so true means non-empty text was present, not a non-null value.
                value =
                    JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex) {
                Log.Error(WelreLio.Sys.Logging.LogMessage.Format(
                    Unscramble(
                        "¨\u0094\u0095hnv9TH\u000EQY0/#1>\n\u0004\u000E\u001E¢ÿñûëÀ\u008CÕÕ³è",
                        "¶V\u0090QÀRË6\u001A") +
                    key +
                    Unscramble(
                        "CT)ãþ°áÿÉÙÖ\u0080ËåâûðÉÆßÔ,%\";0\t\u0006\u001F3",
                        @"ÄÍÈ´¶½") +
                    json +
                    Unscramble(
                        "/\u0001\u001E\u0017leb{pIF_T\u00ADª£¸\u0096æÒÒÝÏ²¤»µØÉ",
                        "b,×¾ò,vfp]þ\u008Fö") +
                    $"{ex}"));
                // Malformed JSON is logged with its key and text and reported as missing.
                value = default;
                return false;
            }

            return true;
        }

        private static string Unscramble(string text,
            string key) {
            char seed = (char)(key[0] +
                                                 key[1] +
                                                 key[2] +
                                                 key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i <
                                                 chars.
                                                     Length; i++) {
                chars[i] =
                    (char)(chars[i] ^
                           ((seed +
                             i * 7) % 255));
            }

            return new string(chars);
        }

        protected T GetValue<T>(string name) {
            // The flag is set before the call, so if LoadDefaults throws it is not retried on
            // later calls.
            if (!_defaultsLoaded) {
                _defaultsLoaded = true;
                LoadDefaults();
            }

            // Lowercasing makes the lookup case-insensitive; the unboxing cast throws
            // InvalidCastException when T differs from the cached type, e.g. an int cached but
            // long requested.
            return (T) _values[
                name.ToLowerInvariant()];
        }

        protected void SetValue(string name, object value) {
            if (!_defaultsLoaded) {
                _defaultsLoaded = true;
                LoadDefaults();
            }

            using (var connection =
                _connectionManager.GetConnection()) {
                try {
                    connection
                        .SetMetaSetting(name, JsonConvert.SerializeObject(value));
                }
                catch (Exception ex) {
                    Log.Error(WelreLio.Sys.Logging.LogMessage.Format(
                        Unscramble(
                            "ÙÇÄØÞ¦é¤¸þ\u0096\u0089\u0081\u0093ceym{\u0005ZRV4-o02\u0016K",
                            "xÛQùh\t~«\u008Fâ") +
                        name +
                        Unscramble(
                            "\u0087\u0090áß©¹¶àÁ",
                            "\u001CáÄæD\u0005µ") +
                        $"{value}",
                        ex));
                    // Rethrown after logging, so neither SaveChanges nor the cache update runs and
                    // the cached value stays unchanged.
                    throw;
                }

                // The cache changes only after SaveChanges returns, so a value that failed to
                // persist is never cached.
                connection.SaveChanges();
            }

            _values
                [name.ToLowerInvariant()] =
                value;
        }

        /// <summary>
        /// Precedence is stored value, then override, then defaultValue. Example for int: no stored
        /// value and override "5" give 5; stored "7" gives 7 whatever the override says.
        /// </summary>
        protected void LoadStruct<T>(string name,
            T defaultValue) where T :
            struct {
            string json;

            using (var connection =
                _connectionManager.GetConnection()) {
                json =
                    connection
                        .GetMetaSetting(name) ?? "";
            }

            if (Overrides
                .ContainsKey(name.ToLowerInvariant())) {
                string overrideJson =
                    Overrides
                        [name.ToLowerInvariant()];

                try {
                    // Reading the override as T? lets a JSON null override leave the default
                    // untouched; a malformed override is logged and ignored.
                    var overrideValue =
                        JsonConvert.DeserializeObject<T?>(overrideJson);
                    if (overrideValue.HasValue) {
                        defaultValue = overrideValue.Value;
                    }
                }
                catch (Exception ex) {
                    Log.Error(WelreLio.Sys.Logging.LogMessage.Format(
                        Unscramble(
                            "\u008F±¾²\u0080\u0088Ó\u008Em)trm@^Z[-!53}\0\u000E\u0014\u0018õëúµóÕÏÃÊÖ¢¨ô\u00AD\u0083\u0085\u0085\u0092Þ`bf;",
                            "Cñã°\u009C¬7") +
                        name +
                        Unscramble(
                            "Z[Ðèç·èÄÀÆßûÂâûðÉÆßÔ,%\";0\t\u0006\u001F\u0014J",
                            "Z\u0083MI¦\u0007¼ç") +
                        overrideJson +
                        Unscramble(
                            "\u009Bµ²\u008B\u0080\u0099\u0096ïäýúóÈÁÞ×/\u0003Uo}@\\GS.&uv",
                            "@Ô\u0005wBfQêÃ¬(\u0092¸Õ") +
                        $"{ex}"));
                }
            }

            try {
                // A JSON null gives a null T?, so ?? falls back to the default, possibly replaced
                // by an override.
                var storedValue =
                    JsonConvert.DeserializeObject<T?>(json);
                _values
                    [name.ToLowerInvariant()] =
                    storedValue ?? defaultValue;
            }
            catch (Exception ex) {
                Log.Error(WelreLio.Sys.Logging.LogMessage.Format(
                    Unscramble(
                        "cMZV$,o\"2D\u000F\u0017\nåõçôðÊÐÔ\u0098É§¡¡¾Â\u008F\u009F\u0085Þ",
                        "\u001D½ài") +
                    name +
                    "" +
                    json +
                    Unscramble(
                        @"ÙáÝï×¾íåðé¶¶ñ£¯ãÖ",
                        "½ÏS\u008D²±\u0015") +
                    $"{ex}"));
                // Unreadable stored JSON also falls back, so LoadStruct sets the entry on both
                // paths.
                _values
                    [name.ToLowerInvariant()] =
                    defaultValue;
            }
        }

        protected void ClearValue(string name) {
            using (var connection =
                _connectionManager.GetConnection()) {
                connection
                    .SetMetaSetting(name, null);
                connection.SaveChanges();
            }

            _values
                [name.ToLowerInvariant()] =
                null;
            // The next GetValue or SetValue reruns LoadDefaults, which can fill this entry again
            // from storage and defaults.
            _defaultsLoaded = false;
        }

        /// <summary>
        /// Keys are lowercased to match LoadStruct's lookup; the value is JSON text for the target
        /// struct and affects only later LoadStruct calls, not values already cached.
        /// </summary>
        public static void SetOverride(string name,
            string value) {
            Overrides[name.ToLowerInvariant()] =
                value;
        }

        /// <summary>
        /// Unlike LoadStruct, consults no overrides; a stored JSON null or malformed JSON both
        /// leave defaultValue in the cache.
        /// </summary>
        protected void LoadObject<T>(string name,
            T defaultValue)
            where T : class {
            string json;

            using (var connection =
                _connectionManager.GetConnection()) {
                json =
                    connection
                        .GetMetaSetting(name) ?? "";
            }

            try {
                var storedValue =
                    JsonConvert.DeserializeObject<T>(json);
                _values
                        [name.ToLowerInvariant()] =
                    (object) storedValue ?? defaultValue;
            }
            catch (Exception ex) {
                Log.Error(WelreLio.Sys.Logging.LogMessage.Format(
                    Unscramble(
                        "âÊÛÕ¥£î¡³Ã\u008E\u0094\u008BeugtpJPT\u0018I'!!>B\u000F\u001F\u0005^",
                        @"¯§¨·©ÀªÏ·¸¬Â¦ÝÝòÕÛ²³°­õ¢Í®ÈôëêÕè¡¸­ÇãïÕÿâ·æîðè¡ÕÎÔ¼û¶ÅðÏÏ±¸¬É¿É¨ÃïÓçì¹Ã§º°÷Ò§¢¯ÏÇ¼úó¼Ü¦Âßµóãõü×£§") +
                    name +
                    Unscramble(
                        "\r\ncYHf;57\u0017\u000CJ}S¨¡¾·\u008C\u0085\u0082\u009B\u0090éæÿôÍÊä",
                        @"¼ÞÈ×ôè¿×·Ë") +
                    json +
                    Unscramble(
                        "\u0094\u0088\u0081\u009E\u0097ìåâûðÉÆßÔ,%\"\u001CX\\HWI4.!;fC",
                        "¹\u000BJ\u008Fº@\u0096Ñ»") +
                    $"{ex}"));
                _values
                    [name.ToLowerInvariant()] =
                    defaultValue;
            }
        }
    }
}
