/*
 * Stores strings under freshly generated GUID keys, so equal text added twice gets two ids and
 * each copy is removed by its own id; the other members test for a value or for emptiness, or join
 * all values.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class EntryRegistry {
		Dictionary<Guid, string> entries = new Dictionary<Guid, string>();

		/// <summary>
		/// Returns the value unchanged when the key is shorter than four characters; otherwise each
		/// character is XORed with (seed + 7i) % 255.
		/// </summary>
		string Decode(string value, string key)
		{
			if (key.Length < 4) return value;
			char seed = (char)(key[0] + key[1] +
												  key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] =
					(char)(chars[i] ^
						   (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		public bool __x_xxx_xxxxx_xx__x_xxx(string text)
		{
			return entries.ContainsValue(text);
		}

		public bool __xx_xx___x___xx__x_xxxx()
		{
			return entries.Count > 0;
		}

		public string __xxx__x__xxxx_x__x_x()
		{
			string result = "";
			foreach (string entry in entries.Values)
			{
				// Each entry gets the separator in front of it, the first entry included.
				result = result + Decode("\u001C0\u0004", "") +
										   entry;
			}

			return result;
		}

		public Guid __xx_x___x__x__xx_____xx(string text)
		{
			Guid id = Guid.NewGuid();
			entries[id] = text;
			return id;
		}

		public void _x___xx_xxx__x_xxxxx_(Guid id)
		{
			if (entries.ContainsKey(id))
			{
				entries.Remove(id);
			}
		}
	}
}
