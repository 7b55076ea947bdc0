/*
 * Stores status messages under fresh Guid keys, so the same text can be added twice and each copy
 * removed by the id Add returned. GetText joins the messages in dictionary order.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class StatusMessageCollection
	{
		private Dictionary<Guid, string> _messages = new Dictionary<Guid, string>();

		public bool HasMessages()
		{
			return _messages.Count > 0;
		}

		public string GetText()
		{
			string text = "";
			foreach (string value in _messages.Values)
			{
				// A separator goes before each message, so the result starts with one; an empty
				// collection gives an empty string.
				text = text + DecodeString("mCU", "¿#«ØÙ£}") + value;
			}
			return text;
		}

		public Guid Add(string message)
		{
			Guid guid = Guid.NewGuid();
			_messages[guid] = message;
			return guid;
		}

		public void Remove(Guid id)
		{
			// Ids that are not present are ignored.
			if (_messages.ContainsKey(id))
			{
				_messages.Remove(id);
			}
		}

		public bool Contains(string message)
		{
			return _messages.ContainsValue(message);
		}

		private static string DecodeString(string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i = checked(i + 1))
			{
				array[i] = (char)((int)array[i] ^ (checked((int)num + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
