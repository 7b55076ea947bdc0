/*
 * Finds, trims and strips marker characters, which are single UTF-16 code units from 62464 to
 * 62719 (U+F400 to U+F4FF, inside the Unicode Private Use Area). IsMarker is the one test that
 * FindMarkers, TrimMarkers and RemoveMarkers all share, so changing the range there changes all
 * three.
 */
using System;
using System.Text;
using WelreLio._xx_x___xx___xxx______x_.______xxxx_xxxxxxxxxx_x;

namespace Ixlerio.Editing
{
	public static class MarkerCharacters
	{
		/// <summary>
		/// Both marker bounds are inclusive, giving 256 marker code points.
		/// </summary>
		public const uint MarkerRangeStart = 62464U;

		public const uint MarkerRangeEnd = 62719U;

		public const uint ReservedRangeStart = 62720U;

		public const uint ReservedRangeEnd = 62975U;

		/// <summary>
		/// Reports each marker to the callback as its index with a length of 1; text must not be
		/// null.
		/// </summary>
		public static void FindMarkers(string text, TargetCharacterTypeFound found)
		{
			for (int i = 0; i < text.Length; i++)
			{
				bool flag = IsMarker(text[i]);
				if (flag)
				{
					found(i, 1);
				}
			}
		}

		/// <summary>
		/// Null or empty text comes back unchanged, and text made only of markers becomes an empty
		/// string. Example: marker, 'a', 'b', marker gives num 1, then num2 stops at 1 and is
		/// bumped to 2, so Remove(2) leaves "ab".
		/// </summary>
		public static string TrimMarkers(string text)
		{
			bool flag = String.IsNullOrEmpty(text);
			string result;
			if (flag)
			{
				result = text;
			}
			else
			{
				int num = 0;
				while (num < text.Length && IsMarker(text[num]))
				{
					num++;
				}
				bool flag2 = num > text.Length;
				if (flag2)
				{
					num = text.Length;
				}
				bool flag3 = num > 0;
				if (flag3)
				{
					text = text.Substring(num);
				}
				int num2 = text.Length - 1;
				while (num2 >= 0 && IsMarker(text[num2]))
				{
					num2--;
				}
				num2++;
				bool flag4 = num2 != text.Length;
				if (flag4)
				{
					text = text.Remove(num2);
				}
				result = text;
			}
			return result;
		}

		/// <summary>
		/// Keeps every non-marker character in order; text must not be null.
		/// </summary>
		public static string RemoveMarkers(string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				bool flag = !IsMarker(text[i]);
				if (flag)
				{
					stringBuilder.Append(text[i]);
				}
			}
			return stringBuilder.ToString();
		}

		public static bool IsMarker(char c)
		{
			return c >= MarkerRangeStart && !(c > MarkerRangeEnd);
		}
	}
}
