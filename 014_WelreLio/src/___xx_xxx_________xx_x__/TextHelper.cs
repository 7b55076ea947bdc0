/*
 * Text clean-up helpers for single-line text, file-name truncation and title casing. On first use,
 * ToTitleCase loads a list of small words from an embedded resource into a static list that later
 * calls reuse. Those words stay lowercase except at either end of the text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelreLio._xxx__xxx__xx__x__x_xxxx;

namespace WelreLio.___xx_xxx_________xx_x__ {
	public class TextHelper
	{
		private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DecodeString("1\u0004\u00168óéæø³çÄÀÜî\u0089¯¸µ\u008D\u008D¹\u009Dlwkg", "üøn\u0001Ìä©l\u0090L\u00176&r"));

		/// <summary>
		/// Filled by the first ToTitleCase call and never reloaded; blank lines and lines starting
		/// with a fixed prefix are skipped.
		/// </summary>
		private static List<string> _lowercaseWords;

		/// <summary>
		/// Newlines and tabs become spaces before trimming; the result is capped at 1024
		/// characters, with a log entry when it is cut.
		/// </summary>
		public static string ToSingleLine(string text)
		{
			text = text.Replace('\n', ' ');
			text = text.Replace('\t', ' ');

			text = text.Trim();

			if (text.Length > 1024) {
				Logger.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("\u007FDR4$!<\u0004G\0\u0014\u0011æªôàüÃÈÐÞ¦é½¶¦Å\u0080\u0096\u0094e}x9>c^\\T5-!2}\u0017\u0003\u001D\u000Cìã®ýýÕÏ\u0091ÛÞ³ª¼¯Â\u009D\u0098\u009E\u008D(", ""), Array.Empty<object>()), 26);
				text = text.Substring(0, 1024);
			}

			return text;
		}

		/// <summary>
		/// With keepExtension the stem is cut so that stem plus extension fill maxLength; for
		/// "report.txt" and maxLength 8 the result is "repo.txt".
		/// </summary>
		public static string Truncate(string fileName, int maxLength, bool keepExtension)
		{
			if (keepExtension) {
				string extension = Path.GetExtension(fileName);
				return fileName.Substring(0, maxLength - extension.Length) + extension;
			}
			else {
				return fileName.Substring(0, maxLength);
			}
		}

		public static string ToTitleCase(string text)
		{
			// Text that already has an uppercase letter is returned unchanged; only all-lowercase
			// input is title-cased.
			if (!text.ToLower().Equals(text)) {
				return text;
			}

			var words = text.Split(new[] {' '});

			if (_lowercaseWords == null) {
				_lowercaseWords = new List<string>();

				string resourceText = "";
				Assembly assembly = Assembly.GetExecutingAssembly();
				// Uses the first matching manifest resource whose stream yields non-empty text.
				foreach (string resourceName in assembly.GetManifestResourceNames()) {
					if (resourceName.EndsWith(DecodeString("", ""))) {
						using (var stream = assembly.GetManifestResourceStream(resourceName)) {
							if (stream != null) {
								using (var reader = new StreamReader(stream)) {
									resourceText = reader.ReadToEnd();
								}
							}
						}
						if (resourceText != "") {
							break;
						}
					}
				}

				var lines = resourceText.Split(new[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < lines.Length; i++) {
					lines[i] = lines[i].Trim();
				}

				foreach (string line in lines) {
					if (!string.IsNullOrWhiteSpace(line) && !line.StartsWith(DecodeString("ÅÎ", "\u0087\u000FjåzZÇÅ\u000Eïmj5"))) {
						_lowercaseWords.AddRange(line.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries));
					}
				}
			}

			string result = "";

			for (int index = 0; index < words.Length; index++) {
				string word = words[index];
				bool keepLower = false;
				// The first and last words are always capitalized, even if listed; inner words
				// stay lowercase only on an exact, case-sensitive match.
				if (index != 0 && index < words.Length-1) {
					for (int j = 0; j < _lowercaseWords.Count; j++) {
						if (_lowercaseWords[j].Equals(word)) {
							keepLower = true;
							break;
						}
					}
				}

				// Empty words from repeated spaces are dropped; each kept word is followed by the
				// appended string, and the result is trimmed at the end.
				if (word.Length > 0) {
					if (!keepLower)
						word = char.ToUpper(word[0]) + word.Substring(1);
					result += word
						+ DecodeString("³", "\u0082D£)9$Ë");
				}
			}

			return result.Trim();
		}

		/// <summary>
		/// Same char transform as in LinkRewriter: each char is XORed with (seed + 7·i) mod 255,
		/// the seed being the sum of the key's first four chars.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

	}
}
