/*
 * Activates the thought that is currently active in the list or details view of the brain, and
 * supplies a localized menu title for the command.
 */
using System;
using WelreLio.Brains;
using WelreLio.Brains.Views;
using WelreLio.Client;

namespace WelreLio.Desktop.Commands {
	[Command("Brain.SetActiveThought")]
	public class SetActiveThoughtCommand : BrainCommand {
		public override string GetTitle(CommandContext context) {
			return Localizer.Localize(
				Decode("×ôÏÄÑÙÚë\u008E¡»\u0088\u0086Á¥\u0098qMpnH^JbU+>51\u0014", "N4ÏBc\u0007\u00AD,Ò\u001F"), 0, false);
		}

		/// <summary>
		/// Reports false, declaring that running this command does not change brain data.
		/// </summary>
		public override Boolean ModifiesBrain {
			get { return false; }
		}

		public override Boolean IsVisible(CommandContext context) {
			return HasBrainView && Controller.View.ViewMode == ViewMode.List ||
			       Controller.View.ViewMode == ViewMode.Details;
		}

		protected override void Execute(CommandContext context) {
			// Does nothing when no thought is active, before ActiveThought.Id would be read.
			if (ActiveThought == null)
				return;
			((BrainSession) Brain).ActivateThought(ActiveThought.Id, true, (ActivationSource) null);
		}

		/// <summary>
		/// Same XOR scheme as the other commands: the mask (seed + index * 7) % 255 comes from the
		/// sum of the first four key characters.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(int)((uint) key[0] + (uint) key[1] +
			                        (uint) key[2] + (uint) key[3]);
			var charArray = text.ToCharArray();
			for (var index = 0; index < charArray.Length; ++index)
				charArray[index] = (char)((uint)charArray[index] ^ ((uint)seed + (uint)index * 7U) % byte.MaxValue);
			return new string(charArray);
		}
	}
}
