/*
 * Keeps client settings cached in memory and persisted as JSON through the data connection
 * manager, supplies a fixed color list, builds HTTP clients that may route through a configured
 * proxy, and carries sync status in event arguments. Subclasses of ClientSettingsBase fill the
 * cache in Initialize with LoadValue or LoadReference, which runs lazily on the first GetValue or
 * SetValue. After that, reads come only from the cache, while SetValue and ClearValue write to the
 * store first and then update the cache. Each store access opens and disposes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using WelreLio.Client.Data;
using WelreLio.Client.Sync;
using WelreLio.Common.Logging;
using WelreLio.Drawing;

namespace WelreLio.Client
{
    /// <summary>
    /// Base class for a settings object. Each value lives both in the backing store, as a JSON
    /// string under its key, and in the in-memory dictionary that GetValue reads.
    /// </summary>
    public abstract class ClientSettingsBase
    {
        private bool _initialized;
        private readonly IClientDataConnectionManager _connectionManager;
        protected abstract void Initialize();
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        public ClientSettingsBase(IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
        }

        /// <summary>
        /// Reads and deserializes one setting without touching the cache or the initialized flag. A
        /// null or empty stored string returns false with default(T). A deserialization exception
        /// is logged and also returns false. A stored JSON "null" returns true with a null value
        /// for reference types.
        /// </summary>
        protected bool TryLoad<T>(string key, out T value)
        {
            bool found = false;
            string json;
            using (IClientDataConnection connection = _connectionManager.OpenConnection())
            {
                json = connection.GetSetting(key) ?? "";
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
                value = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(
                    DecodeString("XDE__%h;9}\0\u000E\u0001\u001CòîïùõÙÏ\u0091ÎÞª¸±û\u0084\u0086\u0082×", "äbÀ\u0016¬ÇÂ") + key
                    + DecodeString("®§Üôë\u0083ÜÐÔÊ£÷ÞöÏÄÝÚÓ+ 96\u000F\u0004\u001D\u001A\u0013hF", "Ò¤\\¬%úÉ") + json
                    + "" + string.Format("{0}", (object)ex), new object[0]), 41);
                value = default(T);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The flag is set before Initialize runs, so a GetValue or SetValue call made from inside
        /// Initialize does not start it again. The cast throws KeyNotFoundException if Initialize
        /// never loaded the key. It throws InvalidCastException if the stored object is not a T.
        /// </summary>
        protected T GetValue<T>(string key)
        {
            if (!_initialized)
            {
                _initialized = true;
                Initialize();
            }
            return (T)_values[key];
        }

        /// <summary>
        /// The store is written and saved before the cache is updated. If serialization or saving
        /// throws, the cached value stays as it was.
        /// </summary>
        protected void SetValue(string key, object value)
        {
            if (!_initialized)
            {
                _initialized = true;
                Initialize();
            }
            using (IClientDataConnection connection = _connectionManager.OpenConnection())
            {
                connection.SetSetting(key, JsonConvert.SerializeObject(value));
                connection.SaveChanges();
            }
            _values[key] = value;
        }

        /// <summary>
        /// Unlike SetValue, this does not run the lazy Initialize step. It caches null, so a later
        /// GetValue with a value type T fails when unboxing.
        /// </summary>
        protected void ClearValue(string key)
        {
            using (IClientDataConnection connection = _connectionManager.OpenConnection())
            {
                connection.SetSetting(key, null);
                connection.SaveChanges();
            }
            _values[key] = null;
        }

        /// <summary>
        /// Deserializes into T? so that a missing setting, stored "", or JSON "null" all end in
        /// defaultValue, either through a null result or through the catch. For example, with an
        /// int key and default 0, stored "5" caches 5 and stored "null" caches 0.
        /// </summary>
        protected void LoadValue<T>(string key, T defaultValue) where T : struct
        {
            string json;
            using (IClientDataConnection connection = _connectionManager.OpenConnection())
            {
                json = connection.GetSetting(key) ?? "";
            }
            try
            {
                T? loaded = JsonConvert.DeserializeObject<T?>(json);
                Dictionary<string, object> values = _values;
                string valueKey = key;
                T? result = loaded;
                values[valueKey] = (object)(result.HasValue ? result.GetValueOrDefault() : defaultValue);
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(
                    "s]*&4<\u007F\u0012\u0002T\u001Fçúõå÷ÄÀÚÀ¤è¹·±\u0091\u008EÒ\u009Fnz/" + key
                    + DecodeString("º»ðÈÇ\u0097È¤\u00A0¦¿ÛâÂÛÐ(!>7\u000C\u0005\u0002\u001B\u0010if\u007Ftj", "u,á\u0011ÊOé\u0085") + json
                    + DecodeString("¬\u0080\u0099\u0096ïäýúóÈÁÞ×/$=:\u0014`TP_1<&93^K", "¦÷\u0012õb\u0088")
                    + string.Format("{0}", (object)ex), new object[0]), 100);
                // Malformed JSON is logged and replaced by the default, so Initialize keeps going
                // and every loaded key still gets a cache entry.
                _values[key] = (object)defaultValue;
            }
        }

        /// <summary>
        /// Reference-type version of LoadValue. A null deserialization result falls back to
        /// defaultValue, as does any exception.
        /// </summary>
        protected void LoadReference<T>(string key, T defaultValue) where T : class
        {
            string json;
            using (IClientDataConnection connection = _connectionManager.OpenConnection())
            {
                json = connection.GetSetting(key) ?? "";
            }
            try
            {
                T loaded = JsonConvert.DeserializeObject<T>(json);
                Dictionary<string, object> values = _values;
                string valueKey = key;
                T result = loaded;
                if (loaded == null)
                {
                    result = defaultValue;
                }
                values[valueKey] = (object)result;
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(
                    "" + key
                    + "4\u0001zNA\u001D2*>,\u0005]dXQ®§¼µ²\u008B\u0080\u0099\u0096ïäýúóï" + json
                    + DecodeString("8\u0014mjcxqNG\\UR«\u00A0¹¶\u008F£õÏÝ\u00A0¼§³\u008E\u0086ÕÖ", "e\u0001\u00974_ÞxÚ°")
                    + string.Format("{0}", (object)ex), new object[0]), 117);
                _values[key] = (object)defaultValue;
            }
        }

        /// <summary>
        /// Reverses a character mask. The seed is the 16-bit sum of the key's first four
        /// characters, so the key needs at least four characters. Each character is XORed with
        /// (seed + 7 * index) mod 255 because % binds tighter than ^. For example, with a seed of
        /// 10, index 0 uses 10 and index 1 uses 17.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static initializers run in textual order, and this one calls a static method rather than
        /// another field, so it needs nothing else to be initialized first.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(
            DecodeString("ÅðúäßÕÒ¬ç\u0093»·\u0080\u0082\u0087ÔQldcwKKtH.=?", "\u009Cç;ÑçôÈ\u0082"));
    }

    public static class ColorPalette
    {
        /// <summary>
        /// Each entry is a packed 32-bit ARGB value passed to Color.FromArgb. Only the list
        /// reference is readonly, so every caller shares the same list object and its contents.
        /// </summary>
        public static readonly List<Color> DefaultColors = new List<Color>()
        {
            Color.FromArgb(4294960059u), Color.FromArgb(4294034562u), Color.FromArgb(4291339373u),
            Color.FromArgb(4288443973u), Color.FromArgb(4286535974u), Color.FromArgb(4285419555u),
            Color.FromArgb(4284167957u), Color.FromArgb(4294959328u), Color.FromArgb(4294946992u),
            Color.FromArgb(4294930544u), Color.FromArgb(4294901760u), Color.FromArgb(4291559424u),
            Color.FromArgb(4286578688u), Color.FromArgb(4282384384u), Color.FromArgb(4294963370u),
            Color.FromArgb(4294959184u), Color.FromArgb(4294949654u), Color.FromArgb(4294934528u),
            Color.FromArgb(4292696064u), Color.FromArgb(4289346816u), Color.FromArgb(4284885248u),
            Color.FromArgb(4294967248u), Color.FromArgb(4294967200u), Color.FromArgb(4294967040u),
            Color.FromArgb(4292927488u), Color.FromArgb(4290822144u), Color.FromArgb(4287664128u),
            Color.FromArgb(4284506112u), Color.FromArgb(4291887056u), Color.FromArgb(4288741280u),
            Color.FromArgb(4278255360u), Color.FromArgb(4278247424u), Color.FromArgb(4278239232u),
            Color.FromArgb(4278226944u), Color.FromArgb(4278214656u), Color.FromArgb(4291887103u),
            Color.FromArgb(4288741375u), Color.FromArgb(4278255615u), Color.FromArgb(4278247648u),
            Color.FromArgb(4278239424u), Color.FromArgb(4278227088u), Color.FromArgb(4278214752u),
            Color.FromArgb(4292403455u), Color.FromArgb(4288725247u), Color.FromArgb(4286617855u),
            Color.FromArgb(4284510463u), Color.FromArgb(4283455743u), Color.FromArgb(4278190335u),
            Color.FromArgb(4278190208u), Color.FromArgb(4292524287u), Color.FromArgb(4291860735u),
            Color.FromArgb(4290789631u), Color.FromArgb(4288164095u), Color.FromArgb(4285538512u),
            Color.FromArgb(4281860280u), Color.FromArgb(4280287328u), Color.FromArgb(4294954239u),
            Color.FromArgb(4294938879u), Color.FromArgb(4294902015u), Color.FromArgb(4291821776u),
            Color.FromArgb(4288676000u), Color.FromArgb(4285530224u), Color.FromArgb(4282384448u),
            Color.FromArgb(4294967295u), Color.FromArgb(4293322470u), Color.FromArgb(4290822336u),
            Color.FromArgb(4286479998u), Color.FromArgb(4284111450u), Color.FromArgb(4281611316u),
            Color.FromArgb(4278190080u)
        };
    }

    /// <summary>
    /// Creates a new HttpClient on each call, and the caller owns it and must dispose it. Proxy use
    /// is decided by the ProxySettings passed in at construction.
    /// </summary>
    public sealed class ProxyHttpClientFactory : IHttpClientFactory
    {
        private readonly ProxySettings _proxySettings;

        public ProxyHttpClientFactory(ProxySettings proxySettings)
        {
            _proxySettings = proxySettings;
        }

        public HttpClient CreateClient()
        {
            HttpClient client;
            if (_proxySettings.UseProxy)
            {
                try
                {
                    // The proxy address is a formatted string built from host and port, so a bad
                    // host or port shows up as an exception from the WebProxy constructor and is
                    // handled by the catch below.
                    string proxyAddress = string.Format(DecodeString("J\u0008B|6e&", "ízüËÒ\u001F"),
                        (object)_proxySettings.ProxyHost, (object)_proxySettings.ProxyPort);
                    NetworkCredential credential = new NetworkCredential(_proxySettings.ProxyUserName, _proxySettings.ProxyPassword);
                    // Passing false for bypass-on-local sends local addresses through the proxy as
                    // well. The credentials are attached to the proxy rather than to the target
                    // server.
                    WebProxy proxy = new WebProxy(proxyAddress, false) { Credentials = (ICredentials)credential };
                    // PreAuthenticate sends the proxy credentials without waiting for a challenge.
                    // UseDefaultCredentials is off so the process identity is not offered in their
                    // place.
                    client = new HttpClient(new HttpClientHandler
                    {
                        Proxy = (IWebProxy)proxy,
                        PreAuthenticate = true,
                        UseDefaultCredentials = false
                    });
                }
                catch (Exception ex)
                {
                    Logger.Error(LogMessage.Create(
                        DecodeString("»de\u007F\u007FE\u0008[Y\u001D7.&,\u0010G\u001E\u0007\u0013ûó¿¸ÚÞÎÑË¶\u00A0¿¹äÅ", "\u0018vK$Þ")
                        + string.Format("{0}", (object)ex), new object[0]), 43);
                    // Any failure while building the proxy is logged, and the factory returns a
                    // direct client instead of throwing.
                    client = new HttpClient();
                }
            }
            else
            {
                client = new HttpClient();
            }
            // Both the proxy and direct paths get the same two-minute timeout, which replaces
            // HttpClient's default.
            client.Timeout = TimeSpan.FromMinutes(2d);
            return client;
        }

        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly ILogger Logger = LogManager.GetLogger(
            DecodeString("¡\u0094aI`xII\0vP*/?,q5\u0019\u0015\u0015æèâóÖÑØÃù\u00AD¡ª¸©¢\u008A\u0091\u008Dnzv", "|Pq·\u0001Ý\u00A0"));
    }

    /// <summary>
    /// Immutable carrier for one SyncStatus value, set once in the constructor.
    /// </summary>
    public class SyncStatusEventArgs : EventArgs
    {
        public SyncStatus Status { get; }

        public SyncStatusEventArgs(SyncStatus status)
        {
            Status = status;
        }
    }
}
