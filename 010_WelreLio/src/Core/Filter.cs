/*
 * Holds an immutable set of integer offsets plus an optional Guid, built either from three offsets
 * or from a Guid alone. The four Modified properties derive neighbouring filters by moving one
 * bound by one step, and CompareGet tests equality across every field, including Inited.
 */
using System;


namespace WelreLio.Core
{
	public struct Filter
	{
		/// <summary>
		/// Each access builds a default value, with Inited false, every offset zero and an empty
		/// Guid.
		/// </summary>
		public static Filter EMPTY => new Filter();

		/// <summary>
		/// Inited is forced to true, so a copy of EMPTY does not CompareGet-match EMPTY.
		/// </summary>
		public Filter GetCopy()
		{
			return new Filter
			{
				ArchsOffset = ArchsOffset,
				StartOffset = StartOffset,
				EndOffset = EndOffset,
				ArchForLinks = ArchForLinks,
				Inited = true
			};
		}

		public int ArchsOffset { get; private set; }
		public int StartOffset { get; private set; }
		public int EndOffset { get; private set; }

		public Guid ArchForLinks { get; private set; }

		public bool Inited { get; private set; }

		public Filter(int archsOffset, int startOffset, int endOffset)
		{
			// Zeroing first leaves ArchForLinks as an empty Guid for offset-built filters.
			this = new Filter();
			ArchsOffset = archsOffset;
			StartOffset = startOffset;
			EndOffset = endOffset;
			Inited = true;
		}

		public Filter(Guid archForLinks)
		{
			this = new Filter();
			ArchForLinks = archForLinks;
			ArchsOffset = 1;
			StartOffset = 1;
			EndOffset = 1;
			Inited = true;
		}

		public bool CompareGet(Filter other)
		{
			return Inited == other.Inited && StartOffset == other.StartOffset && EndOffset == other.EndOffset && ArchsOffset == other.ArchsOffset && ArchForLinks == other.ArchForLinks;
		}

		public Filter LeftModified
		{
			get
			{
				// These return filters built from offsets only, so ArchForLinks is dropped; for
				// example, (0,2,5) becomes (0,2,4).
				return new Filter(ArchsOffset, StartOffset, EndOffset - 1);
			}
		}

		public Filter RightModified
		{
			get
			{
				return new Filter(ArchsOffset, StartOffset, EndOffset + 1);
			}
		}

		public Filter TopModified
		{
			get
			{
				return new Filter(ArchsOffset, StartOffset - 1, EndOffset);
			}
		}

		public Filter BottomModified
		{
			get
			{
				return new Filter(ArchsOffset, StartOffset + 1, EndOffset);
			}
		}

		public override string ToString()
		{
			return string.Concat(Inited, Decode("@JCU", "í©Xp«`C\u0012"), ArchsOffset, Decode("9<", ""), StartOffset, Decode("gr", "'¸#HÑ\u0097Ë¦\u0012"), EndOffset, Decode("k}y", "J\u0088b\u0016l¹¸"), ArchForLinks);
		}

		private static string Decode(string text, string key)
		{
			// The seed is the sum of the key's first four characters, and each text character is
			// XORed with (seed + 7·index) mod 255.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
