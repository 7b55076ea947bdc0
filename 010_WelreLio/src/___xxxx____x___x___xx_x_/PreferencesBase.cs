/*
 * Keeps typed settings as JSON text in the connection's meta-setting store and caches the parsed
 * values in a per-instance dictionary keyed by the lower-cased key. Get and Set run the subclass's
 * Load the first time either is used. LoadValue and LoadObject fill the cache with the stored
 * value or a default. Set writes and saves the value before caching it. Clear nulls the stored
 * setting and resets the loaded flag, so the next Get or Set reruns Load. A static override table,
 * shared by every instance, is read only by LoadValue and replaces the default for struct
 * settings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx;
using WelreLio.Client.Data;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public abstract class PreferencesBase
    {
        static readonly ILogger Log = ______xx_x__x___xxxx_xxx.GetLogger(Unscramble("vAUuL$%=t\"\u0004\u0006\u0013\u0013ð¥ÁüÔÓÇÛÛ\u0084¸¾\u00AD¯", ""));

        /// <summary>
        /// Becomes true once Get or Set has triggered Load; Clear sets it back to false.
        /// </summary>
        bool _loaded;
        private readonly IClientDataConnectionManager _connectionManager;

        /// <summary>
        /// Static, so one table serves every instance and subclass; SetOverride stores its keys
        /// lower-cased.
        /// </summary>
        static Dictionary<string, string> _overrides = new Dictionary<string, string>();
        /// <summary>
        /// Cache keys are lower-cased, while the store is always called with the key exactly as
        /// given.
        /// </summary>
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        protected abstract void Load();
        public PreferencesBase(IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
        }

        /// <summary>
        /// Reads and parses one stored setting directly, without running Load or touching the
        /// cache. Returns false with default(T) when nothing is stored or parsing fails; a parse
        /// failure is also logged.
        /// </summary>
        protected bool TryReadStored<T>(string key, out T value)
        {
            bool found = false;
            string json = null;
            using (var connection = _connectionManager.GetConnection())
            {
                // A null from the store becomes "", so a missing setting and an empty one both
                // count as not found.
                json = connection.GetMetaSetting(key) ?? "";
                if (json != "") found = true;
            }
            if (!found)
            {
                value = default(T);
                return false;
            }
            try
            {
                value = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                Log.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(new string[] {
                    Unscramble("ÁïüðÆÎ\u0091ÌÐæ©±¨\u0087\u009B\u0099\u0096\u0092owq;TH\\B[e*<(A", "¦\ngoè\tÒ5jW"),
                    key,
                    Unscramble("", "\u0090Þqa"),
                    json,
                    Unscramble("'\u0019\u0016od}zsHA^W¬¥¢»°®îÊÚ¥·º¼³\u008DÐÑ", "\u0015ÃàsM\u0083º=\u00A0"),
                    $"{ex}"
                }), Array.Empty<object>()), 41);
                value = default(T);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The cast unboxes the cached object, so the requested T must match the type Load stored.
        /// A key Load never cached makes the Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        protected T Get<T>(string key)
        {
            if (!_loaded)
            {
                // The flag is set before Load runs, so a Load that calls Get or Set does not start
                // Load again.
                _loaded = true;
                Load();
            }
            return (T)_values[key.ToLowerInvariant()];
        }
        /// <summary>
        /// XORs each character with (seed + 7 * i) % 255, where seed is the sum of the key's first
        /// four characters; for example, a seed of 100 gives mask 114 at index 2. A key shorter
        /// than four characters returns the text unchanged.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            if (key.Length < 4) return text;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
        /// <summary>
        /// Load runs first so that a later first Load cannot overwrite the value cached here.
        /// </summary>
        protected void Set(string key, object value)
        {
            if (!_loaded)
            {
                _loaded = true;
                Load();
            }
            using (var connection = _connectionManager.GetConnection())
            {
                try
                {
                    // The value is stored as its JSON serialisation, which the Load helpers parse
                    // back.
                    connection.SetMetaSetting(key, JsonConvert.SerializeObject(value));
                }
                catch (Exception ex)
                {
                    Log.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(
                        Unscramble("ÜÀÁÃÓÙä¿½ù\u0093\u0082\u009C\u009C\u009Dhbh|\0QOYI&j77-F", "\u001EÉÑàaÀ±"),
                        key,
                        Unscramble("", "±L\u008C¼@88"),
                        $"{value}"), new object[] { ex }), 72);
                    // Rethrowing skips SaveChanges and the cache update, so the cache never holds
                    // a value that failed to store.
                    throw;
                }
                connection.SaveChanges();
            }
            _values[key.ToLowerInvariant()] = value;
        }
        /// <summary>
        /// Clear does not run Load first. It leaves a null in the cache, and the reset flag makes
        /// the next Get or Set reload, so Load's defaults replace that null.
        /// </summary>
        protected void Clear(string key)
        {
            using (var connection = _connectionManager.GetConnection())
            {
                connection.SetMetaSetting(key, null);
                connection.SaveChanges();
            }
            _values[key.ToLowerInvariant()] = null;
            _loaded = false;
        }

        /// <summary>
        /// Takes JSON text and only affects LoadValue calls made afterwards; values already cached
        /// keep their old value.
        /// </summary>
        public static void SetOverride(string key, string value)
        {
            _overrides[key.ToLowerInvariant()] = value;
        }
        /// <summary>
        /// Builds the effective default before reading storage: an override that parses to a
        /// non-null T replaces defaultValue, and one that fails to parse is logged and ignored. A
        /// stored value still wins over the override. For example, with default 5 and override
        /// "10", stored JSON that yields null caches 10, while stored "3" caches 3.
        /// </summary>
        protected void LoadValue<T>(string key, T defaultValue) where T : struct
        {
            string json;
            using (var connection = _connectionManager.GetConnection())
            {
                json = connection.GetMetaSetting(key) ?? "";
            }
            if (_overrides.ContainsKey(key.ToLowerInvariant()))
            {
                string overrideJson = _overrides[key.ToLowerInvariant()];
                try
                {
                    // Parsing as T? lets an override of JSON null leave the default in place.
                    T? overrideValue = JsonConvert.DeserializeObject<T?>(overrideJson);
                    if (overrideValue.HasValue)
                    {
                        defaultValue = overrideValue.Value;
                    }
                }
                catch (Exception ex)
                {
                    Log.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(new string[] {
                        Unscramble("\u0084¨¹»»\u0081Ì\u0087\u0095\"mud{WERV(2*v9\u0001\r\u0013\u000Cìó®úêÆØÃÑÛ£í¢º\u008E\u009C\u0095×\u0098i\u007F4", ""),
                        key,
                        Unscramble(";<qKF\u0018I'!!>Xc]ZS¨¡¾·\u008C\u0085\u0082\u009B\u0090éæÿôê", "ÊæÚ\u0088s\u0097å"),
                        overrideJson,
                        Unscramble("5k`yvOD]ZS¨¡¾·\u008C\u0085\u0082¼ø¼¨·©\u0094\u008E\u0081\u009BÆ$", "õë\u0087ÕC"),
                        $"{ex}"
                    }), Array.Empty<object>()), 116);
                }
            }
            try
            {
                T? storedValue = JsonConvert.DeserializeObject<T?>(json);
                // A stored value that parses to null falls back to the default, which may already
                // carry the override.
                _values[key.ToLowerInvariant()] = storedValue ?? defaultValue;
            }
            catch (Exception ex)
            {
                Log.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(new string[] {
                    Unscramble("\u0015;\u0008\u0004\n\u0012]ðä²ýÅÔËÇÕ¢¦¸¢ºÆ\u009B\u0095\u0097vo1~pT\r", "\u0083çöð\u000FÅ6o\u001BU"),
                    key,
                    Unscramble("÷Àµ\u008F\u0082Ürj~lE\u001D$\u0018\u0011ng|urK@YV¯¤½º³¯", "C\u0001á³"),
                    json,
                    Unscramble("w©¦¿´\u008D\u008A\u0083\u0098\u0091îçüõòËÀþ¾{ithkOBZ\u0001b", "M\u009C'l£¹l"),
                    $"{ex}"
                }), Array.Empty<object>()), 125);
                // A malformed stored value also falls back to the default, including any override.
                _values[key.ToLowerInvariant()] = defaultValue;
            }
        }
        /// <summary>
        /// Works like LoadValue but without overrides. A null parse result or a parse failure
        /// caches defaultValue, which may itself be null.
        /// </summary>
        protected void LoadObject<T>(string key, T defaultValue) where T : class
        {
            string json;
            using (var connection = _connectionManager.GetConnection())
            {
                json = connection.GetMetaSetting(key) ?? "";
            }
            try
            {
                T storedValue = JsonConvert.DeserializeObject<T>(json);
                _values[key.ToLowerInvariant()] = storedValue ?? defaultValue;
            }
            catch (Exception ex)
            {
                Log.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(new string[] {
                    Unscramble("^~OAQ_b=?w:\0\u001F\u0016\u0008èéãÿçÁ\u008BÄØ¬²«õº\u008C\u0098Ñ", ""),
                    key,
                    Unscramble("^W,äû³ìÀÄÚÓ\u0087ÎæÿôÍÊÃØÑ)&?4\r\n\u0003\u00186", "ÕU\u0018-{a¹ÛA"),
                    json,
                    Unscramble("\u0006>7\u000C\u0005\u0002\u001B\u0010if\u007FtMJCXQ\u0089ÏéûúÖÙÝÔ¬óð", "P^pì\u0096±^"),
                    $"{ex}"
                }), Array.Empty<object>()), 142);
                _values[key.ToLowerInvariant()] = defaultValue;
            }
        }
    }
}
