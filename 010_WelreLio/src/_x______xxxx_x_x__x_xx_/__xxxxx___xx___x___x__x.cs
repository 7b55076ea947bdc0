/*
 * Stores typed settings as JSON strings in the client data store's meta settings and caches them
 * in a dictionary. Derived classes supply an abstract load step, which runs before the first
 * cached read or write. The two default-loading methods read a key from the store and put its
 * value, or a default, into the cache. Writes go to the store and then the cache. Clearing a key
 * nulls it in both places and makes the next read or write run the load step again. Each store
 * access opens and disposes its own connection.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    public abstract class __xxxxx___xx___x___x__x
    {
        private static readonly ILogger Logger = __x_xx__x_x____x____x_x_.GetLogger(DecryptString("Ôïë×îÂÃß\u0096üª¤±µ\u0096Ç£\u0092\u008Ardz|e[_BN", "r#Ó\u0017\u008Bô"));
        /// <summary>
        /// Set to true before the load step is called, so a get or set made from inside that step
        /// does not call the step again.
        /// </summary>
        private bool _loaded;

        private readonly WelreLio.Client.Data.IClientDataConnectionManager _connectionManager;

        protected abstract void __xx__x__xxxxxx_x_x___x();

        public __xxxxx___xx___x___x__x(WelreLio.Client.Data.IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
        }

        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where seed is the char sum of key[0..3].
        /// For example, seed 100 gives mask 114 at i = 2. A key shorter than four chars throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string DecryptString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[3] + key[2]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Boxed values keyed by setting name. Entries come only from the set, clear and
        /// default-loading methods.
        /// </summary>
        private Dictionary<string, object> _values = new Dictionary<string, object>();
        /// <summary>
        /// Reads straight from the store and skips the cache. A null or empty setting returns
        /// false, and so does a JSON parse error, which is logged first.
        /// </summary>
        protected bool __x_xxx__xxxx____xx__x_x<T>(string key, out T result)
        {
            bool found = false;
            string json;
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                // Folding null into "" lets one comparison treat an absent setting and an empty
                // one as missing.
                json = connection.GetMetaSetting(key) ?? "";
                if (json != "")
                {
                    found = true;
                }
            }
            if (!found)
            {
                result = default(T);
                return false;
            }
            try
            {
                result = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                Logger._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecryptString("Gifzx@\u000BFV`#+&9\u0011\u0003\u0010\u0014\u0016üè´íÃÅÅÒ\u009E££¡ú", "e·\u0089Zôö") + key + DecryptString("}z3\t\u0018V\u000Båççü\u009A\u00AD\u0083\u0098\u0091îçüõòËÀÙÖ.'<5\u0015", "N±Ð\u0082\u0083ýÍ") + json + DecryptString("3mjcxqNG\\UR«\u00A0¹¶\u008F\u0084ºòÆ¦©£®\u0088\u0087\u0081ÌÝ", "ÞÔc\"h\"n§") + string.Format("{0}", (object)ex)));
                result = default(T);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Throws KeyNotFoundException for a key that was never cached. The cast throws if the
        /// cached type differs from T.
        /// </summary>
        protected T _x_xxxx_xxxxxxx_x___x_x_<T>(string key)
        {
            if (!_loaded)
            {
                _loaded = true;
                __xx__x__xxxxxx_x_x___x();
            }
            return (T)_values[key];
        }
        protected void __xxx__xxxxx__x___xxxx(string key, object value)
        {
            if (!_loaded)
            {
                _loaded = true;
                __xx__x__xxxxxx_x_x___x();
            }
            // The store is written before the cache, so if SaveChanges throws, the cache keeps its
            // old value.
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                connection.SetMetaSetting(key, JsonConvert.SerializeObject(value));
                connection.SaveChanges();
            }
            _values[key] = value;
        }
        /// <summary>
        /// Resetting _loaded makes the next get or set run the load step again.
        /// </summary>
        protected void _xx_xxxx_xx______xxx_x_(string key)
        {
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                connection.SetMetaSetting(key, null);
                connection.SaveChanges();
            }
            _values[key] = null;
            _loaded = false;
        }
        /// <summary>
        /// Missing, null or unparseable values fall back to defaultValue. Parse errors are logged
        /// first.
        /// </summary>
        protected void ___x_xxxx_x_xxxx__x__xx<T>(string key, T defaultValue) where T : struct
        {
            string json;
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                json = connection.GetMetaSetting(key) ?? "";
            }
            try
            {
                // Deserializing to T? lets a stored null come back as null, so it falls back to
                // defaultValue instead of becoming default(T).
                T? stored = JsonConvert.DeserializeObject<T?>(json);
                _values[key] = (object)(stored ?? defaultValue);
            }
            catch (Exception ex)
            {
                Logger._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecryptString("", "uðe«\u008EaPT") + key + DecryptString("IN'\u001DôªçùóÓÈ\u008E±ïäýúóÈÁÞ×/$=:3\u0008\u00019", "¤£ÈV") + json + DecryptString("¨\u0084\u009D\u009A\u0093èáþ÷ÌÅÂÛÐ(!>\u0010dPLSM0\"=7ZG", "²µ\u008A¯~´À") + string.Format("{0}", (object)ex)));
                _values[key] = (object)defaultValue;
            }
        }
        /// <summary>
        /// Same as the struct version, but a null from deserialization is replaced by defaultValue
        /// directly.
        /// </summary>
        protected void ______xxx_xx_xxx__xxx_x<T>(string key, T defaultValue) where T : class
        {
            string json;
            using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
            {
                json = connection.GetMetaSetting(key) ?? "";
            }
            try
            {
                T stored = JsonConvert.DeserializeObject<T>(json);
                _values[key] = (object)(stored ?? defaultValue);
            }
            catch (Exception ex)
            {
                Logger._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecryptString("\u0011?\u000C\0\u0016\u001E¡üà¶ùÁØ×Ë©¦¢¼¦\u0086Ê\u0087\u0099lrk5zLX\u0011", "") + key + DecryptString("÷Àµ\u008F\u0082Ürj~lE\u001D$\u0018\u0011ng|urK@YV¯¤½º³¯", "dü\u0006r") + json + DecryptString("\r#81\u000E\u0007\u001C\u0015\u0012k`yvOD]ZtÀôðÿÑÜÆÙÓþë", "i°9³ÙxÏ") + string.Format("{0}", (object)ex)));
                _values[key] = (object)defaultValue;
            }
        }
    }
}
