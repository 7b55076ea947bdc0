/*
 * Holds string key/value attributes parsed from a delimited markup string, where each value can
 * itself hold a list of named properties. Parse strips a two-character opening and closing
 * delimiter and fills the values dictionary from AttributeRegex matches. GetProperty and
 * SetProperty reparse a value with PropertyRegex on every call rather than caching it, and
 * ToString writes the dictionary back with delimiters and separators. Every literal goes through
 * DecodeString, which XORs each character when the field loads or the method runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.Editing
{
	public class MarkupAttributes
	{
		/// <summary>
		/// Prefix and suffix are compared ordinally and case-insensitively; text lacking either
		/// makes Parse throw a plain Exception. A repeated key keeps the value of its last match.
		/// </summary>
		public static MarkupAttributes Parse(string text)
		{
			bool flag = text.StartsWith(DecodeString("ñú", ""), StringComparison.OrdinalIgnoreCase) && text.EndsWith(DecodeString("-1", ""), StringComparison.OrdinalIgnoreCase);
			if (!flag)
			{
				throw new Exception(DecodeString("%\u001D\u000Càäæò½ÅßÆË©¥»¡¹\u0090Ê\u0082\u0081nsom", ""));
			}
			// Drops the two leading and two trailing delimiter characters checked above.
			text = text.Substring(2, text.Length - 4);
			MarkupAttributes attributes = new MarkupAttributes();
			foreach (Match match in AttributeRegex.Matches(text))
			{
				string value = match.Groups[1].Value;
				string value2 = match.Groups[2].Value;
				attributes.values[value] = value2;
			}
			return attributes;
		}

		public string GetValue(string key)
		{
			bool flag = this.values.ContainsKey(key);
			string result;
			if (flag)
			{
				result = this.values[key];
			}
			else
			{
				result = null;
			}
			return result;
		}

		private static Dictionary<string, string> ParseProperties(string text)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (Match match in PropertyRegex.Matches(text))
			{
				string value = match.Groups[1].Value;
				string value2 = match.Groups[2].Value;
				dictionary[value] = value2;
			}
			return dictionary;
		}

		/// <summary>
		/// Returns null when either the key or the property name is missing.
		/// </summary>
		public string GetProperty(string key, string name)
		{
			string text = this.GetValue(key);
			bool flag = text == null;
			string result;
			if (flag)
			{
				result = null;
			}
			else
			{
				Dictionary<string, string> dictionary = ParseProperties(text);
				bool flag2 = dictionary.ContainsKey(name);
				if (flag2)
				{
					result = dictionary[name];
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		/// <summary>
		/// Read-modify-write on one value: a null value removes the property, and when no property
		/// is left the key itself is removed instead of being stored as an empty string.
		/// </summary>
		public void SetProperty(string key, string name, string value)
		{
			string text = this.GetValue(key);
			bool flag = text == null;
			if (flag)
			{
				text = "";
			}
			Dictionary<string, string> dictionary = ParseProperties(text);
			bool flag2 = value != null;
			if (flag2)
			{
				dictionary[name] = value;
			}
			else
			{
				bool flag3 = dictionary.ContainsKey(name);
				if (flag3)
				{
					dictionary.Remove(name);
				}
			}
			StringBuilder stringBuilder = new StringBuilder();
			int num = 0;
			// Properties are written in dictionary enumeration order, with a separator before
			// every entry but the first.
			foreach (string value2 in dictionary.Keys)
			{
				bool flag4 = num > 0;
				if (flag4)
				{
					stringBuilder.Append(DecodeString("a", "Å\u0093È8fFï<â"));
				}
				stringBuilder.Append(value2 + DecodeString("\0", "") + dictionary[value2]);
				num++;
			}
			text = stringBuilder.ToString();
			bool flag5 = text.Length > 0;
			if (flag5)
			{
				this.values[key] = text;
			}
			else
			{
				bool flag6 = this.values.ContainsKey(key);
				if (flag6)
				{
					this.values.Remove(key);
				}
			}
		}

		/// <summary>
		/// An empty attribute set prints as an empty string, without delimiters.
		/// </summary>
		public override string ToString()
		{
			bool flag = this.values.Count == 0;
			string result;
			if (flag)
			{
				result = "";
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(DecodeString("1:", "y\u0005\u000E~` ^ÃÃ"));
				int num = 0;
				using (Dictionary<string, string>.KeyCollection.Enumerator enumerator = this.values.Keys.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						string text = enumerator.Current;
						bool flag2 = num > 0;
						if (flag2)
						{
							stringBuilder.Append(DecodeString("|", "U\u008D»½Ã\u0097"));
						}
						stringBuilder.Append(text + DecodeString("Á&", "-\u0089Ró\u0016\u009DFU4·<RL3!\u0082.è'") + this.values[text] + DecodeString("Â", "Á}ªöÐ(ó&ëB\u009Cñ"));
						num++;
					}
				}
				stringBuilder.Append(DecodeString("S»", ""));
				result = stringBuilder.ToString();
			}
			return result;
		}

		/// <summary>
		/// Sums the first four characters of key into a char (wrapping past 65535), then XORs each
		/// character i with (sum + 7i) % 255; for a sum of 300, character 0 uses 45 and character 1
		/// uses 52. Only the low eight bits change, the length is kept, and running it twice with
		/// the same key restores the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (num + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Attribute name to raw value text; property lists stay unparsed here until GetProperty or
		/// SetProperty reads them.
		/// </summary>
		private Dictionary<string, string> values = new Dictionary<string, string>();

		private static readonly string attributePattern = DecodeString("", "");

		private static readonly Regex AttributeRegex = new Regex(attributePattern, RegexOptions.Compiled);

		private static readonly string propertyPattern = DecodeString("\u000Bqo\u001A\u0004|\u0010\u007FrXA+)\\¾Ñ¸³", "");

		private static readonly Regex PropertyRegex = new Regex(propertyPattern, RegexOptions.Compiled);
	}
}
