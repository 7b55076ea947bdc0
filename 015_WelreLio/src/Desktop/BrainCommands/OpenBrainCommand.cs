/*
 * Opens the selected brain in the workspace tabs, preparing it first unless it is already open.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.BrainModel;
	using WelreLio.Processing;

	[CommandName("Brain.OpenBrain")]
	public class OpenBrainCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			if (HasBrain && !IsBrainWindow)
			{
				// Local and Synced brains always qualify, while a Cloud brain qualifies only while
				// the sync service is not downloading it.
				return Brain.Location == BrainLocation.Local || Brain.Location == BrainLocation.Synced || (Brain.Location == BrainLocation.Cloud && !App.Sync.IsDownloading(Brain));
			}
			return false;
		}

		/// <summary>
		/// Declared with new, so it replaces the base method only when called through an
		/// OpenBrainCommand reference.
		/// </summary>
		protected new string GetMenuText(int index, string defaultText = null)
		{
			// While the brain is open, the label comes from DecodeString instead of the base text.
			if (Brain.IsOpen)
			{
				return DecodeString("", "¤·v\u0097ºè»Z");
			}
			return base.GetMenuText(index, defaultText);
		}

		/// <summary>
		/// XORs each character with (c + 7i) % 255, where c is the sum of the first four key
		/// characters.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		protected override void Execute(CommandContext context)
		{
			// An open brain skips PrepareBrain; otherwise the tab opens only if preparation
			// returns true.
			if (Brain.IsOpen || Workspace.PrepareBrain(Brain.UserId, Brain.BrainId, false))
			{
				Workspace.Tabs.Open(Brain);
			}
		}

		public override bool RequiresOpenBrain => false;

		public override bool RequiresSelection => false;
	}
}
