/*
 * Holds text helpers. LimitForLog flattens line breaks and tabs and caps a string at 1024
 * characters for logging. Truncate cuts a string to a given length, optionally keeping its
 * extension. ToTitleCase capitalizes the words of all-lowercase text, except inner words found in
 * a list. That list loads from an embedded resource on first use and is cached in the static
 * _lowercaseWords.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
	public class RText
	{
		private static readonly __x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger _logger = __x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(Decode("", "ìÒ.\u000Bý|Y"));


		/// <summary>
		///     If the value is too long we get an exception when storing it, so for now let's limit it so we don't get an error
		/// </summary>
		public static string LimitForLog(string value)
		{
			// We need to replace these as they mess with our Log output format
			value = value.Replace('\n', ' ');
			value = value.Replace('\t', ' ');
			value = value.Trim();

			// For example, a 1500-character value is logged and cut to its first 1024 characters,
			// and the cut happens after trimming.
			if (value.Length > 1024)
			{
				_logger.__xxxx__x__xxxxx__xxx(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("cH.8 %8\0K\u001C\u0018íâ®ðäÀÏÔÜÚ¢í¹º\u009AÉ\u009C\u0092\u0090ay|5\u0002oBXP1)=>A\u001B\u0007\u0019\u0008èï²ñÁÑË\u0095ß¢¿¶°«Æ\u0099\u009C\u0092p$","" )));
				value = value.Substring(0, 1024);
			}

			return value;
		}

		private static string Decode(string value, string seed)
		{
		    var key = (char)(seed[0] + seed[1] + seed[2] +
					 seed[3]);

			var inputChars = value.ToCharArray();

			for (var i = 0; i < inputChars.Length; i++)
			{
				inputChars[i] = (char)(inputChars[i] ^ ((key + (i * 7)) % 255));
			}

			return new string(inputChars);
		}

		public static string Truncate(string value,
			int maxLength,
			bool keepExtension)
		{
			string result;

			if (keepExtension)
			{
				var extension = Path.GetExtension(value);
				// Substring throws if value is shorter than maxLength. For example, "report.docx"
				// with maxLength 8 keeps ".docx" (5 characters) and gives "rep.docx".
				result =
					value.Substring(0, maxLength - extension.Length) + extension;
			}
			else
			{
				result = value.Substring(0, maxLength);
			}

			return result;
		}

		public static string ToTitleCase(string text)
		{
			// If not all lowercase, we don't deal with it.
			if (!text.ToLower().Equals(text))
			{
				return text;
			}

			var words = text.Split(' ');

			// The list is loaded once and then shared by all later calls.
			if (_lowercaseWords == null)
			{
				_lowercaseWords = new List<string>();
				var content = "";
				var assembly = Assembly.GetExecutingAssembly();

				// The search stops at the first resource whose name matches and whose content is
				// non-empty.
				foreach (var resourceName in assembly.GetManifestResourceNames())
				{
					if (resourceName.EndsWith(Decode("<\u0002\u0012ôÜýëÄÔ\u0080ÁÄ·", "_ip6çì")))
					{
						using (var stream = assembly.GetManifestResourceStream(resourceName))
						{
							if (stream != null)
							{
								using (var reader = new StreamReader(stream))
								{
									content = reader.ReadToEnd();
								}
							}
						}

						if (content != "")
						{
							break;
						}
					}
				}

				// Each line is trimmed, which also drops a trailing '\r'. Blank lines and lines
				// with the decoded prefix are skipped, and the rest split on spaces into words.
				var lines = content.Split(new[]
				{
					'\n'
				}, StringSplitOptions.RemoveEmptyEntries);

				for (var i = 0; i < lines.Length; i++)
				{
					lines[i] = lines[i].Trim();
				}

				foreach (var line in lines
					         .Where(l =>
						         !string.IsNullOrWhiteSpace(l))
					         .Where(l =>
						         !l.StartsWith(Decode("î÷", "°\u0012Ì>\u00A0-Ë·é")))
				         )
				{
					_lowercaseWords.AddRange(line.Split(new[]
					{
						' '
					}, StringSplitOptions.RemoveEmptyEntries));
				}
			}

			var result = "";

			for (var wordIndex = 0; wordIndex < words.Length; wordIndex++)
			{
				var word = words[wordIndex];

				var keepLowercase = false;

				// The first and last words are always capitalized. Middle words are compared
				// case-sensitively to the list, and a trailing space makes an empty string the
				// last word.
				if (wordIndex != 0 && wordIndex < words.Length - 1)
				{
					for (var i = 0;
					     i < _lowercaseWords.Count;
					     i++)
					{
						if (_lowercaseWords[i].Equals(word))
						{
							keepLowercase = true;
							break;
						}
					}
				}

				// Empty words from repeated spaces are dropped, so "a  b" yields a single
				// separator between the two words.
				if (word.Length > 0)
				{
					if (!keepLowercase)
					{
						word =
							char.ToUpper(word[0]) +
							word.Substring(1);
					}

					result +=
						word + Decode("¥", "ö\u0017.IC¬\r¸v\u0013");
				}
			}

			return result.Trim();
		}

		private static List<string> _lowercaseWords;
	}
}
