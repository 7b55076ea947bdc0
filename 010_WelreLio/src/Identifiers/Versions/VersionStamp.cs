/*
 * A value type holding major, minor and build numbers, a Guid Id, and an IsSet flag that separates
 * constructed stamps from the default Empty value. The stepping properties derive a neighbouring
 * stamp by changing one number. ToString joins IsSet and every component, using separators
 * produced at runtime by DecodeString.
 */
using System;

namespace WelreLio.Identifiers.Versions
{
	public struct VersionStamp
	{
		/// <summary>
		/// Copies every component, including Id, and forces IsSet to true.
		/// </summary>
		public VersionStamp ToValid()
		{
			return new VersionStamp
			{
				Major = this.Major,
				Minor = this.Minor,
				Build = this.Build,
				Id = this.Id,
				IsSet = true
			};
		}

		public int Major { get; private set; }

		public int Minor { get; private set; }

		public int Build { get; private set; }

		public Guid Id { get; private set; }

		public bool IsSet { get; private set; }

		public VersionStamp(int major, int minor, int build)
		{
			this = default(VersionStamp);
			this.Major = major;
			this.Minor = minor;
			this.Build = build;
			this.IsSet = true;
		}

		public VersionStamp(Guid id)
		{
			this = default(VersionStamp);
			this.Id = id;
			// Stamps built from a Guid start at 1.1.1.
			this.Major = 1;
			this.Minor = 1;
			this.Build = 1;
			this.IsSet = true;
		}

		public bool IsSameAs(VersionStamp other)
		{
			// A set 0.0.0 stamp differs from Empty because their IsSet values differ.
			return this.IsSet == other.IsSet && this.Minor == other.Minor && this.Build == other.Build && this.Major == other.Major && this.Id == other.Id;
		}

		public static VersionStamp Empty
		{
			get
			{
				return default(VersionStamp);
			}
		}

		/// <summary>
		/// The three-number constructor leaves Id as Guid.Empty, so 2.3.5 with an Id gives 2.3.4
		/// with no Id. Build 0 yields -1.
		/// </summary>
		public VersionStamp PreviousBuild
		{
			get
			{
				return new VersionStamp(this.Major, this.Minor, this.Build - 1);
			}
		}

		public VersionStamp NextBuild
		{
			get
			{
				return new VersionStamp(this.Major, this.Minor, this.Build + 1);
			}
		}

		public VersionStamp PreviousMinor
		{
			get
			{
				return new VersionStamp(this.Major, this.Minor - 1, this.Build);
			}
		}

		public VersionStamp NextMinor
		{
			get
			{
				return new VersionStamp(this.Major, this.Minor + 1, this.Build);
			}
		}

		public override string ToString()
		{
			return this.IsSet.ToString() + VersionStamp.DecodeString("GCX\\", "") + this.Major.ToString() + VersionStamp.DecodeString("\u0014\u001F", "å£\u001D\u0091Ï¦\u000CÒ\r£qÀ") + this.Minor.ToString() + VersionStamp.DecodeString("ùü", "aÈO\\R\u009CÙ½\u0080BÌ[=¿P") + this.Build.ToString() + VersionStamp.DecodeString("·±\u0085", "sB\u000BÖ") + this.Id.ToString();
		}

		private static string DecodeString(string text, string key)
		{
			// Reads key[0] through key[3], so the key must have at least four characters.
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each char is XORed with (seed + 7*i) mod 255, so the mask changes with position.
				// Applying the same key twice restores the text.
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
