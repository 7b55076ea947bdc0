/*
 * Provides a base for settings classes that store each value as JSON through a client data
 * connection and keep an in-memory cache whose keys are lowercased. Subclasses implement
 * LoadDefaults, and GetValue and SetValue run it lazily on first use. RegisterValue and
 * RegisterObject fill the cache from the store and fall back to a supplied default; for struct
 * values, a process-wide override can replace that default. SetValue and ClearValue write to the
 * store and save before they touch the cache. ClearValue also resets the loaded flag, so the next
 * read runs LoadDefaults again, and every store access opens and disposes its own connection.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace WelreLio._xx_x_____x___x {

    public abstract class SettingsBase {

        private bool _loaded;

        private readonly WelreLio.Client.Data.IClientDataConnectionManager _connectionManager;

        protected abstract void LoadDefaults();

        /// <summary>
        /// Static, so an override set through SetOverride applies to every settings instance in the
        /// process; keys are lowercased and only RegisterValue reads them.
        /// </summary>
        private static Dictionary<string, string> Overrides = new Dictionary<string, string>();

        /// <summary>
        /// The cache is keyed by the lowercased key, but the store is always called with the key
        /// exactly as passed in.
        /// </summary>
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        public SettingsBase(WelreLio.Client.Data.IClientDataConnectionManager connectionManager) {_connectionManager = connectionManager;
        }

        /// <summary>
        /// Reads straight from the store and bypasses the cache and defaults: a missing or empty
        /// setting returns false with default(T), and so does JSON that fails to deserialize, which
        /// is also logged.
        /// </summary>
        protected bool TryReadValue<T>(string key, out T value) {

            bool found = false;
            string json;

            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection()) {
                json = connection.GetMetaSetting(key) ?? "";
                found = json != "";
            }
            if(!found) {value = default(T);
                return false;
            }

            try
            {
                value = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "¹Â\u001AxùÚÖ") + key + Decode("", "%]ÓÒ»®Ø") + json + Decode("\u007FQ®§¼µ²\u008B\u0080\u0099\u0096ïäýúóÈæ¶\u0082al`cwJB\t\u001A", "÷Ø8lnyÔépª") + string.Format("{0}", (object)ex), Array.Empty<object>()), 41);

                value = default(T);
                return false;
            }
            return true;
        }

        protected T GetValue<T>(string key) {

                 if(!_loaded) {

                // The flag is set before LoadDefaults runs, so a GetValue call made from inside
                // LoadDefaults does not start loading again.
                _loaded = true;
                LoadDefaults();
            }

            // Throws KeyNotFoundException for a key that no registration put in the cache, and
            // InvalidCastException when T differs from the cached type; for example, a value
            // registered as int and read as long fails the unboxing.
            return (T)_values[key.ToLowerInvariant()];
        }

        protected void SetValue(string key, object value) {

            // Defaults load first so that they cannot later overwrite the value this call puts in
            // the cache.
            if(!_loaded) {
                _loaded = true;

                LoadDefaults();
            }

            // The store is written and saved before the cache, so if saving throws, the cache
            // keeps its old value.
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection()) {
                connection.SetMetaSetting(key, JsonConvert.SerializeObject(value));
                connection.SaveChanges();
            }

            _values[key.ToLowerInvariant()] = value;
        }

        protected void ClearValue(string key) {

            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection()) {
                // Writing null clears the stored setting; the cache entry becomes null and the
                // loaded flag drops, so the next GetValue reruns LoadDefaults.
                connection.SetMetaSetting(key, null);
                connection.SaveChanges();
            }
            _values[key.ToLowerInvariant()] = null;
            _loaded = false;
        }

        public static void SetOverride(string key, string value) {
            // Takes effect only for keys registered after this call, because RegisterValue reads
            // overrides at registration time.
            Overrides[key.ToLowerInvariant()] = value;
        }

        /// <summary>
        /// Precedence runs stored value, then override, then the given default; for example, with
        /// default 10, override "20" and stored "30", the cache gets 30, and with nothing stored it
        /// gets 20.
        /// </summary>
        protected void RegisterValue<T>(string key, T defaultValue) where T : struct {
            string json;

            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection()) {
                json = connection.GetMetaSetting(key) ?? "";
            }

            if(Overrides.ContainsKey(key.ToLowerInvariant())) {
                string overrideJson = Overrides[key.ToLowerInvariant()];
                try {

                    // A malformed override is logged and ignored, which leaves the caller's
                    // default in place.
                    T? overrideValue = JsonConvert.DeserializeObject<T?>(overrideJson);

                    if(overrideValue != null) {
                        defaultValue = overrideValue.Value;
                    }
                }
                catch (Exception ex) {
                    Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("]C@\\RZe8<z\u0005\r\u001C\u0013\u000FíêþðÚÂ\u008EÑÙ¥«¤´«Æ\u0082\u0082\u009Eqxx|z\u0006[UW7,p11\u0017L", "ë#î\u001DÔ\u009F&®") + key + Decode("", "n\u0081\u0096ÇF¬ù") + overrideJson + Decode("s\u00ADª£¸±\u008E\u0087\u009C\u0095\u0092ëàùöÏÄú²\u0086ehdoKF^\r\u001E", " \u001B\u0082»6") + string.Format("{0}", (object)ex), Array.Empty<object>()), 109);
                }
            }

            try {
                T? storedValue = JsonConvert.DeserializeObject<T?>(json);

                _values[key.ToLowerInvariant()] = storedValue ?? defaultValue;
            }
            catch (Exception ex) {
                Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("Q\u007FL@V^a< v9\u0001\u0018\u0017\u000BéæâüæÆ\u008AÇÙÓ³¨ô½\u008D\u009BÐ", "Fl½¦µ\u0086") + key + Decode("-*Cyh\u0006[UW7,j]sHA^W¬¥¢»°\u0089\u0086\u009F\u0094íêÄ", "") + json + Decode("½\u0093èáþ÷ÌÅÂÛÐ(!>7\u000C\u0005%sE'.\"-\t\u0008\0O\\", "Ú¨\u00031mÝÑ5¡") + string.Format("{0}", (object)ex), Array.Empty<object>()), 118);

                // Stored JSON that cannot be parsed as T is logged and replaced in the cache by
                // the default, which may already hold the override.
                _values[key.ToLowerInvariant()] = defaultValue;
            }
        }

        /// <summary>
        /// Works like RegisterValue for reference types but consults no override; a null result
        /// from the store, including JSON null, falls back to defaultValue.
        /// </summary>
        protected void RegisterObject<T>(string key, T defaultValue) where T : class {

            string json;

            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection()) {
                json = connection.GetMetaSetting(key) ?? "";
            }

            void StoreDefault() {

                _values[key.ToLowerInvariant()] = defaultValue;
            }

            try {
                T storedValue = JsonConvert.DeserializeObject<T>(json) ?? defaultValue;

                _values[key.ToLowerInvariant()] = storedValue;
            }
            catch (Exception ex) {
                Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "¡?¬ÖGpMHDøC") + key + Decode("", "\u001D\u0011UC-&,!õdÓ}") + json + Decode("-\u0003\u0018\u0011ng|urK@YV¯¤½º\u0094àÔÐß±¼¦¹³ÞË", "") + string.Format("{0}", (object)ex), Array.Empty<object>()), 135);

                StoreDefault();
            }
        }

        /// <summary>
        /// Each char is XORed with (seed + 7*i) mod 255, because % binds before ^; seed is the sum
        /// of the key's first four chars, wrapped to char. For example, a seed of 300 gives 45 at
        /// index 0 and 52 at index 1, and the key needs at least four chars.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] +

                              key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static logger shared by all instances and used on each deserialization failure path.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("çÒ¤\u008A½·´\u008AÅ±\u0095hmab3wNFM)))\u0012.\u000C\u001F\u0001", "Ø9u,`\u0089ïä"));
    }
}
