/*
 * Keeps typed settings in a per-instance cache keyed by lowercased name, with each value stored as
 * a JSON string meta-setting through a connection from the injected manager. A subclass's
 * InitializeDefaults fills the cache by calling SetDefault or SetDefaultObject. GetValue and
 * SetValue run it lazily, once, before they first touch the cache. RemoveValue clears the stored
 * and cached value and resets that flag, so the next read or write runs InitializeDefaults again
 * and rebuilds the cache. Static overrides, shared by every instance, replace the defaults given
 * to SetDefault only.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client.Data;
using WelreLio.Logging;

namespace WelreLio.Client {
public abstract class SettingsBase
{

	/// <summary>
	/// Starts false and is reset by RemoveValue; it decides whether InitializeDefaults must run
	/// before the cache is used.
	/// </summary>
	private bool _initialized;

	private readonly WelreLio.Client.Data.IClientDataConnectionManager _connectionManager;

	private static readonly ILogger Logger = WelreLio.Logging.LogManager.GetLogger(Decode("ÎÉÍíÄÜ\u00AD¥ü\u009A\u008C\u008E\u008B\u009B\u0088*XwmTN@R{1%$(", "ê{|·\u000C \u0001\u0012fÁ"));

	private Dictionary<string, object> _values = new Dictionary<string, object>();

	public SettingsBase(WelreLio.Client.Data.IClientDataConnectionManager connectionManager)
	{
		_connectionManager = connectionManager;
	}

	protected abstract void InitializeDefaults();

	/// <summary>
	/// Reads the store directly and never reads or updates the cache; a missing or empty stored
	/// string and a JSON parse failure both yield default(T) and false, and the parse failure is
	/// also logged.
	/// </summary>
	protected bool TryReadValue<T>(string key, out T value)
	{
		var flag = false;
		string text2;
		using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
		{
			text2 = (connection.GetMetaSetting(key) ?? "");
			if (text2 != "")
			{
				flag = true;
			}
		}
		if (!flag)
		{
			value = default(T);
			return false;
		}
		try
		{
			value = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(text2);
		}
		catch (Exception ex)
		{
			Logger.Error(LogFormat.Format(string.Concat(new string[] { Decode("ºeb~|D\u0007ZZ\u001C'/\"=-\u000F\u000C\u0018\u0012øì°áÿÉÙÖ\u009A§§½ö", "ê¿½\u0094Ï\u000B\u008BaÄ0§K"), key, Decode("ÊË\u00A0\u0098v(ywqQN\u00083mjcxqNG\\UR«\u00A0¹¶\u008F\u0084º", "rÀ6{÷D|\u007F4£\u0087"), text2, Decode("6ng|urK@YV¯¤½º³\u0088\u0081¹ÿ¹«ª¦©\u008D\u0084\u009CÃ!", "|ê7\u009Dt"), $"{ex}" }), System.Array.Empty<object>()), 41);
			value = default(T);
			return false;
		}
		return true;
	}

	protected T GetValue<T>(string key)
	{
		if (!_initialized)
		{
			_initialized = true;
			InitializeDefaults();
		}
		// Throws KeyNotFoundException if InitializeDefaults registered no entry under this name,
		// and InvalidCastException if the cached object is not a T.
		return (T)_values[key.ToLowerInvariant()];
	}

	/// <summary>
	/// The store receives the key as given while the cache uses the lowercased key, so callers
	/// should keep the key's casing stable for the store.
	/// </summary>
	protected void SetValue(string key, object value)
	{
		if (!_initialized)
		{
			_initialized = true;
			InitializeDefaults();
		}
		using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
		{
			connection.SetMetaSetting(key, Newtonsoft.Json.JsonConvert.SerializeObject(value));
			connection.SaveChanges();
		}
		_values[key.ToLowerInvariant()] = value;
	}

	protected void RemoveValue(string key)
	{
		using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
		{
			connection.SetMetaSetting(key, null);
			connection.SaveChanges();
		}
		_values[key.ToLowerInvariant()] = null;
		// Forcing reinitialisation makes the next access rebuild the removed entry from its
		// default instead of leaving null in the cache.
		_initialized = false;
	}

	public static void SetOverride(string key, string value)
	{
		Overrides[key.ToLowerInvariant()] = value;
	}

	/// <summary>
	/// Precedence is stored value, then override, then the given default. For example, with
	/// defaultValue 80 and override "8080", an empty store caches 8080, while a stored "9000"
	/// caches 9000.
	/// </summary>
	protected void SetDefault<T>(string key, T defaultValue) where T : struct
	{
		string text2;
		using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
		{
			text2 = (connection.GetMetaSetting(key) ?? "");
		}
		if (Overrides.ContainsKey(key.ToLowerInvariant()))
		{
			var text3 = Overrides[key.ToLowerInvariant()];
			try
			{
				var num = Newtonsoft.Json.JsonConvert.DeserializeObject<T?>(text3);
				// A null JSON override keeps the caller's default; an unparsable override is
				// logged and also keeps it.
				if (num.HasValue)
				{
					defaultValue = num.Value;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(LogFormat.Format(string.Concat(new string[] { Decode("æÆÇÙÙ§ê¥·ÿ\u0082\u0088\u0087\u009Eqcptv\\H\u0014_'/1\"2\u0011L\u001C\u000CäúýÿùÁ\u008BÄØ¬²«õº\u008C\u0098Ñ", ""), key, Decode("Ë¥°¼²ñ²íñ¿¬®£ÿ¶¨¯š¹÷°¶·§", "\u000BÃ\u0004ô\u000BIZ"), text3, Decode("ÒòËÀÙÖ.'<52\u000B\0\u0019\u0016odZ\u0012&\u0006\t\u0003\u000Eèçá¬½", "êì\u001Aæg?ß¡K!Ü["), $"{ex}" }), System.Array.Empty<object>()), 109);
			}
		}
		try
		{
			var num2 = Newtonsoft.Json.JsonConvert.DeserializeObject<T?>(text2);
			_values[key.ToLowerInvariant()] = num2.GetValueOrDefault(defaultValue);
		}
		catch (Exception ex2)
		{
			Logger.Error(LogFormat.Format(string.Concat(new string[] { Decode("Oq~r@H\u0013N.h+3.\u0001\u0019\u001B\u0018ìîôð¼ÕËÝÍÚæ«»©Â", ""), key, Decode(":OpÙì³\u0082®ÞÚÛ×³¾¼±ÌÕ£¿¦ÊÏ\u94ee\u8195\u871b\u8b27\u90cf\u8639~~Sl\\úÏïÝä¢É×ðóâÜë¤«\u00ad¯", "ùí·¦\u0001\u0085îà*R>"), text2, Decode("ñ.'<52\u000B\0\u0019\u0016od}zsHAy?ùëêæéÍÄÜ\u0083à", "@ðôÕ\u0089èN\u0099uØw"), $"{ex2}" }), System.Array.Empty<object>()), 118);
			// On a stored value that fails to parse, the possibly overridden default is cached,
			// and the bad stored string stays in the store.
			_values[key.ToLowerInvariant()] = defaultValue;
		}
	}

	/// <summary>
	/// Works like SetDefault for reference types, but overrides are never consulted here.
	/// </summary>
	protected void SetDefaultObject<T>(string key, T defaultValue) where T : class
	{
		string text2;
		using (WelreLio.Client.Data.ClientDataConnection connection = _connectionManager.GetConnection())
		{
			text2 = (connection.GetMetaSetting(key) ?? "");
		}
		try
		{
			var values = _values;
			var lowerKey = key.ToLowerInvariant();
			var num = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(text2);
			values[lowerKey] = num ?? defaultValue;
		}
		catch (Exception ex)
		{
			Logger.Error(LogFormat.Format(string.Concat(new string[] { Decode("HtuOOU\u0018K)m0>\u0011\u000C\u0002\u001E\u001Féåéÿ\u0081ÞÎÚÈ¡ë´¶\u0092Ç", "&Ãr±ól:ÝDG\t;"), key, Decode("rC8\u0010\u000F_ðìøîÇ\u0093º\u009A\u0093èáþ÷ÌÅÂÛÐ(!>7\u000C\"", ""), text2, Decode("\u001D3\u0008\u0001\u001E\u0017leb{pIF_T\u00ADª\u0084ÐäÀÏÁÌÖ©£îû", "O\u0086Qïö\u001B\u0003ù"), $"{ex}" }), System.Array.Empty<object>()), 135);
			_values[key.ToLowerInvariant()] = defaultValue;
		}
	}

	/// <summary>
	/// XORs each character with (c + 7·i) % 255, where c is the sum of the key's first four
	/// characters truncated to a char. For example, with c = 100, index 2 uses 114. Keys shorter
	/// than four characters return the text unchanged.
	/// </summary>
	private static string Decode(string text, string key)
	{
		if (key.Length < 4) return text;
		var c = (char)(key[0] + key[1] + key[2] + key[3]);
		var arr = text.ToCharArray();
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i] = (char)(arr[i] ^ ((int)(c + (i * 7)) % 255));
		}
		return new string(arr);
	}

	private static Dictionary<string, string> Overrides = new Dictionary<string, string>();
}
}
