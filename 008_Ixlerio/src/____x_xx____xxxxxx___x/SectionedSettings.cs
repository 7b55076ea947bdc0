namespace Ixlerio.____x_xx____xxxxxx___x
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	using System.Text.RegularExpressions;

	/// <summary>
	/// Named sections, each holding a list of key/value items
	/// </summary>
	public class SectionedSettings
    {
        private Dictionary<string, string> sections = new Dictionary<string, string>();
	

	/// <summary>
	/// Init from a string wrapped in the expected prefix and suffix
	/// </summary>
	public static SectionedSettings Parse(string text)
	{

		if (!text.StartsWith(Decode("ª¿", ""), StringComparison.OrdinalIgnoreCase)
			|| !text.EndsWith(Decode("óÛ", "µÞ\u0081Ä#þ"), StringComparison.OrdinalIgnoreCase))
		{
			throw new Exception(Decode("·h{uwKM\u0010VJ1>:8\u0014\u001C\n\u0005]÷òüíÁß", "û05\u009D"));
		}

		text = text.Substring(2, text.Length - 4);

		SectionedSettings result = new SectionedSettings();

		foreach (Match match in SectionRegex.Matches(text))
		{

			string name = match.Groups[1].Value;
			string value = match.Groups[2].Value;

			result.sections[name] = value;

		}

		return result;

	}


	/// <summary>
	/// Returns the raw text of a section, or null if it is missing
	/// </summary>
	public string GetSection(string sectionName)
	{

		if (sections.ContainsKey(sectionName))
		{
			return sections[sectionName];
		}
		else
		{
			return null;
		}

	}



	// This is used to parse the text into sections
	private static readonly string SectionPattern = Decode("F)\u000B¨£¬º·ýó\u0096æèàò", "");
	private static readonly Regex SectionRegex = new Regex(SectionPattern, RegexOptions.Compiled);

		/// <summary>
		/// Decodes an encoded string literal
		/// </summary>
		private static string Decode(string encoded, string key)
		{


			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);

		}


		private static readonly string ItemPattern = Decode("\u008Aòî\u0095\u0085ÿ\u0091øóÛÀ´¨ß>Q83", "");
		private static readonly Regex ItemRegex = new Regex(ItemPattern, RegexOptions.Compiled);

		/// <summary>
		/// Split the text of a section into individual items
		/// </summary>
		private static Dictionary<string, string> ParseItems(string sectionText)
		{

			Dictionary<string, string> items = new Dictionary<string, string>();

			foreach (Match match in ItemRegex.Matches(sectionText))
			{

				string name = match.Groups[1].Value;
				string value = match.Groups[2].Value;

				items[name] = value;

			}

			return items;

		}


		/// <summary>
		/// Return a value based on the key in the given section
		/// </summary>
		public string GetValue(string sectionName, string key)
		{

			var sectionText = GetSection(sectionName);

			if (sectionText == null) return null;

			var items = ParseItems(sectionText);

			if (items.ContainsKey(key))
			{
				return items[key];
			}
			else
			{
				return null;
			}

		}

		/// <summary>
		/// Add, update or (with a null value) remove a value in a section
		/// </summary>
		public void SetValue(string sectionName, string key, string value)
		{

			var sectionText = GetSection(sectionName);

			if (sectionText == null) sectionText = "";

			var items = ParseItems(sectionText);

			if (value != null)
			{
				items[key] = value;
			}
			else
			{
				if (items.ContainsKey(key)) items.Remove(key);
			}

			var builder = new StringBuilder();

			int i = 0;

			foreach (string itemKey in items.Keys)
			{
				if (i > 0) builder.Append(Decode("Y", "\u008AmZ\u0010\rÝ£M"));

				builder.Append(itemKey + Decode("ö", "ÐìdªO\u00AD\t,") + items[itemKey]);

				i++;
			}

			sectionText = builder.ToString();

			if (sectionText.Length > 0)
			{
				sections[sectionName] = sectionText;
			}
			else
			{
				if (sections.ContainsKey(sectionName)) sections.Remove(sectionName);
			}

		}



		public override string ToString()
		{

			if (sections.Count == 0)
			{
				return "";
			}

			var builder = new StringBuilder();

			builder.Append(Decode("èñ", "w°\u0092\u0018/©56l½"));

			int i = 0;

			foreach (string sectionName in sections.Keys)
			{
				if (i > 0) builder.Append(Decode("R", ""));

				builder.Append(sectionName + Decode("\u0085\u009D", "®¡71Ü ") + sections[sectionName] + Decode("\u0094", "ò\u0095¼qýïJÀ'\u001D"));

				i++;

			}

			builder.Append(Decode("ëó", ""));

			return builder.ToString();

		}

	}



}
