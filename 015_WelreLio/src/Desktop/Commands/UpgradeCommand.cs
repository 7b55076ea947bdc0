/*
 * Command whose title switches to a fixed alternate text while DesktopSettings reports an upgrade
 * is available and otherwise uses the base title. Running it calls Updater.CheckForUpgrade.
 */
namespace WelreLio.Desktop.Commands
{
	[CommandId("Application.Upgrade")]
	public class UpgradeCommand : CommandBase
	{
		public override string Title
		{
			get
			{
				// The getter checks the flag on each access, so the title follows its current
				// value.
				if (DesktopSettings.IsUpgradeAvailable)
				{
					return DecodeString("\0%<5>\u0008\tZ:òùüþýÄØÚÕ¯æ\u009A¦º\u0096\u008A\u0096\u009CRm}`tGNA", "\x000064742B00421A6650");
				}
				return base.Title;
			}
		}

		protected override void OnExecute(CommandContext context)
		{
			Updater.CheckForUpgrade();
		}

		/// <summary>
		/// XORs each character with (seed + 7i) mod 255, where seed is the sum of the first four
		/// key characters.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = encoded.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
