using System;

namespace WelreLio.Client.Configuration
{
	/// <summary>Client configuration value.</summary>
	public struct ClientConfig
	{
		/// <summary>Unset configuration.</summary>
		public static ClientConfig Default { get; } = new ClientConfig();

		/// <summary>Copy of this configuration marked as initialized.</summary>
		public ClientConfig AsInitialized() =>
			new ClientConfig {
				Primary = Primary,
				Secondary = Secondary,
				Tertiary = Tertiary,
				Id = Id,
				IsInitialized = true
			};

		public int Primary { get; private set; }

		public int Secondary { get; private set; }

		public int Tertiary { get; private set; }

		public Guid Id { get; private set; }

		public bool IsInitialized { get; private set; }

		/// <summary>Levels only c-tor.</summary>
		public ClientConfig(int primary, int secondary, int tertiary) : this()
		{
			Primary = primary;
			Secondary = secondary;
			Tertiary = tertiary;
			IsInitialized = true;
		}

		/// <summary>Identifier only c-tor; all levels start at one.</summary>
		public ClientConfig(Guid id) : this()
		{
			Id = id;
			Primary = 1;
			Secondary = 1;
			Tertiary = 1;
			IsInitialized = true;
		}

		/// <summary>True when every value matches <paramref name="other"/>.</summary>
		public bool Matches(ClientConfig other) =>
			IsInitialized == other.IsInitialized &&
			Secondary == other.Secondary &&
			Tertiary == other.Tertiary &&
			Primary == other.Primary &&
			Id == other.Id;

		/// <summary>Same levels but tertiary one less; the identifier is not kept.</summary>
		public ClientConfig TertiaryDecreased =>
			new ClientConfig(Primary, Secondary, Tertiary - 1);

		/// <summary>Same levels but tertiary one more; the identifier is not kept.</summary>
		public ClientConfig TertiaryIncreased =>
			new ClientConfig(Primary, Secondary, Tertiary + 1);

		/// <summary>Same levels but secondary one less; the identifier is not kept.</summary>
		public ClientConfig SecondaryDecreased =>
			new ClientConfig(Primary, Secondary - 1, Tertiary);

		/// <summary>Same levels but secondary one more; the identifier is not kept.</summary>
		public ClientConfig SecondaryIncreased =>
			new ClientConfig(Primary, Secondary + 1, Tertiary);

		/// <inheritdoc/>
		public override string ToString() =>
			IsInitialized +
			Decode("\u001Difr", "Ð4\u0011'¨Z\u0001·Ö¶\u0086gÝ") +
			Primary +
			Decode("\u000C\u0007", "\u00AD¹x@\u0096éa´ÁYÆÂ") + Secondary +
			Decode("¤¯", "®¡\0åÏ9££æ\u00AD®+ë6") + Tertiary +
			Decode("VR¤", "øÓGb\u00AD" + "\u0007j") + Id;

		private static string Decode(string text, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);

			var chars = text.ToCharArray();

			for(var i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (seed + (i * 7)) % 255);

			return new string(chars);
		}
	}
}
