/*
 * Keeps a set of names, each under a new Guid key, so the same name can be registered more than
 * once. Register returns the id, and Unregister takes that id back. Contains and Describe work on
 * the names themselves.
 */
using System;
using System.Collections.Generic;


namespace WelreLio.Desktop
{
	public class ActionRegistry
	{
		public bool HasEntries()
		{
			if (entries.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds a seed from the sum of the key's first four characters, then XORs each character
		/// with (seed + 7·i) mod 255. For example, with seed 100, the character at index 2 is XORed
		/// with 114.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			// Generate a simple key
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			
			// Convert string to char array
			char[] chars = text.ToCharArray();
			
			// Decrypt each character with XOR operation
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			
			// Convert char array back to string
			return new string(chars);
		}
		public string Describe()
		{
			var result = "";
			foreach (var item in entries)
			{
				// Each name is preceded by the same decoded separator, and the order follows the
				// dictionary's enumeration.
				result += Unscramble("´èì", "") + item.Value;
			}
			return result;
		}

		public Guid Register(string name)
		{
			var id = Guid.NewGuid();
			entries[id] = name;
			return id;
			
		}
		public void Unregister(Guid id)
		{
			// An unknown id is ignored.
			if (entries.ContainsKey(id))
			{
				entries.Remove(id);
			}
		}

		public bool Contains(string name)
		{
			// Scans every value linearly and matches exact strings.
			return entries.ContainsValue(name);
		}
		private Dictionary<Guid, string> entries = new Dictionary<Guid, string>();
	}
}
