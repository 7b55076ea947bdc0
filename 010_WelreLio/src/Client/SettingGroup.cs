/*
 * Base class for groups of settings stored as JSON text in the local database's meta settings and
 * cached in a dictionary. Subclasses implement Initialize, which loads each setting through
 * InitNonNullableValue or InitNullableValue. Those fall back to a default when the stored text is
 * missing or cannot be parsed. GetValue and UpdateValue run Initialize before first use;
 * UpdateValue writes the database first and then the cache.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio.Sys.Logging;
using WelreLio.Client.Data;

namespace WelreLio.Client
{
	public abstract class SettingGroup
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.SettingGroup");

		private Dictionary<string, object> data = new Dictionary<string, object>();
		private bool isInitialized;
		private readonly IClientDataConnectionManager clientDataConnectionManager;

		public SettingGroup(IClientDataConnectionManager clientDataConnectionManager)
		{
			this.clientDataConnectionManager = clientDataConnectionManager;
		}

		/// <summary>
		/// Reads the database directly, not the cache: false with default(T) when nothing is stored
		/// or the text fails to parse.
		/// </summary>
		protected bool IsValueSet<T>(string name, out T existingValue)
		{
			var valueSet = false;
			string raw;
			using (var connection = clientDataConnectionManager.GetConnection())
			{
				raw = connection.GetMetaSetting(name) ?? "";
				if (raw != "")
				{
					valueSet = true;
				}
			}

			if (valueSet == false)
			{
				existingValue = default(T);
				return false;
			}

			try
			{
				existingValue = JsonConvert.DeserializeObject<T>(raw);
			}
			catch (Exception e)
			{
				logger.Error(LogMessage.Create($"Failed to deserialize value for {name}. Raw value:\n----------------\n{raw}\n----------------\nException: {e}"));
				existingValue = default(T);
				return false;
			}

			return true;
		}

		protected T GetValue<T>(string name)
		{
			if (isInitialized == false)
			{
				isInitialized = true;
				Initialize();
			}

			// Throws KeyNotFoundException if Initialize did not load this name; the cast needs
			// exactly the type Initialize stored.
			return (T) data[name];
		}

		protected void UpdateValue(string name, object value)
		{
			if (isInitialized == false)
			{
				isInitialized = true;
				Initialize();
			}

			using (var connection = clientDataConnectionManager.GetConnection())
			{
				connection.SetMetaSetting(name, JsonConvert.SerializeObject(value));
				connection.SaveChanges();
			}

			data[name] = value;
		}

		protected void DeleteSetting(string name)
		{
			using (var connection = clientDataConnectionManager.GetConnection())
			{
				connection.SetMetaSetting(name, null);
				connection.SaveChanges();
			}

			// Clears the cached value and forces Initialize to run again on the next access, so
			// the default used at initialization is restored.
			data[name] = null;
			isInitialized = false;
		}

		protected abstract void Initialize();

		protected void InitNonNullableValue<T>(string name, T defaultValue) where T : struct
		{
			string raw;
			using (var connection = clientDataConnectionManager.GetConnection())
			{
				raw = connection.GetMetaSetting(name) ?? "";
			}

			try
			{
				// Missing text reads as "", which deserializes to null and takes the default, as
				// does a stored JSON null.
				data[name] = JsonConvert.DeserializeObject<T?>(raw) ?? defaultValue;
			}
			catch (Exception e)
			{
				logger.Error(LogMessage.Create($"Failed to deserialize value for {name}. Raw value:\n----------------\n{raw}\n----------------\nException: {e}"));
				data[name] = defaultValue;
			}
		}

		protected void InitNullableValue<T>(string name, T defaultValue) where T : class
		{
			string raw;
			using (var connection = clientDataConnectionManager.GetConnection())
			{
				raw = connection.GetMetaSetting(name) ?? "";
			}

			try
			{
				data[name] = JsonConvert.DeserializeObject<T>(raw) ?? defaultValue;
			}
			catch (Exception e)
			{
				logger.Error(LogMessage.Create($"Failed to deserialize value for {name}. Raw value:\n----------------\n{raw}\n----------------\nException: {e}"));
				data[name] = defaultValue;
			}
		}
	}
}
