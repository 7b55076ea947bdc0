/*
 * Recognises characters in the range 0xF400 to 0xF4FF and finds, strips or trims them in strings,
 * always deciding through IsPartOfDrawPath.
 */
using CSharpMath.SkiaSharp;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Tools;
using Ixlerio;

namespace Ixlerio
{
	public static class WheelPart
	{
		public const uint swh1 = 0xF400; //62464
		public const uint mbc1 = 0xF4ff; //62719
		public const uint swh2 = 0xF500; //62720
		public const uint mbc2 = 0xF5ff; //62975
		/// <summary>
		/// Reports each matching character to found separately as (index, 1), so adjacent matches
		/// are never merged into one run.
		/// </summary>
		public static void SearchInSetCore(string strSearch, TargetCharacterTypeFound found)
		{
			for (int i = 0; i < strSearch.Length; i++)
			{
				if (IsPartOfDrawPath(strSearch[i]))
				{
					found.Invoke(i, 1);
				}
			}
		}
		public static string TrimmedAll(string frozenStr)
		{
			if (string.IsNullOrEmpty(frozenStr))
			{
				return frozenStr;
			}
			int nameIterator = 0;
			while (nameIterator < frozenStr.Length &&
				   IsPartOfDrawPath(frozenStr[nameIterator]))
			{
				nameIterator++;
			}
			if (nameIterator > frozenStr.Length)
			{
				nameIterator = frozenStr.Length;
			}
			if (nameIterator > 0)
			{
				frozenStr = frozenStr.Substring(nameIterator);
			}
			int i = frozenStr.Length - 1;
			// Walks back over trailing matches. The increment after the loop turns the last
			// non-matching index into the cut position.
			for (; i >= 0 && IsPartOfDrawPath(frozenStr[i]); i--) { }
			i++;
			if (i != frozenStr.Length)
			{
				frozenStr = frozenStr.Remove(i);
			}
			return frozenStr;
		}
		/// <summary>
		/// Removes matching characters anywhere in the string, unlike TrimmedAll.
		/// </summary>
		public static string AllSetTrimmed(string strRaw)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < strRaw.Length; i++)
			{
				if (!IsPartOfDrawPath(strRaw[i]))
				{
					sb.Append(strRaw[i]);
				}
			}
			return sb.ToString();
		}
		public static bool IsPartOfDrawPath(char c)
		{
			return c >= swh1 && c <= mbc1;
		}
	}
}
