namespace Ixlerio.____x_xx____xxxxxx___x {
	using System.Collections.Generic;
	using System.Text;
	using WelreLio._____x___xxxx_xxx_xx_xx._xxxx_x_x___xx_xxx_x_x_x;

	public static class MarkerCharacters {

		public const uint MarkerRangeStart = 62464u;
		public const uint MarkerRangeEnd = 62719u;
		public const uint SecondRangeStart = 62720u;
		public const uint SecondRangeEnd = 62975u;

		/// <summary>
		/// Reports the position of every marker character in the string.
		/// </summary>
		/// <param name="text">The string.</param>
		/// <param name="found">Called with the position and length of each marker found.</param>
		public static void FindMarkers(string text, TargetCharacterTypeFound found)
		{
			for (int x = 0; x < text.Length; x++) {
				if (IsMarker(text[x])) found(x, 1);
			}

		}

		/// <summary>
		/// Remove marker characters from both ends of the string.
		/// </summary>
		/// <param name="text">The string to clean.</param>
		public static string TrimMarkers(string text) {
			if (string.IsNullOrEmpty(text)) return text;

			int start = 0;

			while (start < text.Length && IsMarker(text[start])) start++;
			if (start > text.Length) start = text.Length;
			if (start > 0) text = text.Substring(start);

			int end = text.Length - 1;
			while (end >= 0 && IsMarker(text[end])) end--;
			end++;
			if (end != text.Length)
				text = text.Remove(end);

			return text;
		}

		/// <summary>
		/// Remove every marker character from the string.
		/// </summary>
		public static string RemoveMarkers(string text) {
			StringBuilder builder = new StringBuilder();
			for (int x = 0; x < text.Length; x++) {
				if (!IsMarker(text[x])) builder.Append(text[x]);
			}
			return builder.ToString();
		}

		/// <summary>
		/// Is the character in the marker range?
		/// </summary>
		public static bool IsMarker(char character) {
			return character >= MarkerRangeStart && character <= MarkerRangeEnd;
		}
	}

}
