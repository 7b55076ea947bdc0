/*
 * Opens the selected brain in the desktop tabs, and is enabled only while no brain view is active.
 * A server-only brain is enabled only while no download of it is running. An already open brain
 * skips the CanOpenBrain check.
 */
using System.Linq;
using WelreLio.Data;

namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for OpenBrain.
	/// </summary>
	[Command("Brain.OpenBrain")]
	public class OpenBrain : BrainCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			return HasBrain && !Command.IsBrainViewActive &&
			       (Brain.Location == BrainLocation.LocalOnly
			        || Brain.Location == BrainLocation.Synced
			        || Brain.Location == BrainLocation.ServerOnly &&
			        !AppServices.BrainDownloads.IsDownloading(Brain));
		}

		/// <summary>
		/// An open brain gets the caption returned by Decode; any other brain gets the base caption
		/// for the index.
		/// </summary>
		protected string GetCaption(int index, string defaultText = null)
		{
			if (Brain.IsOpen)
			{
				return Decode("", "¢ê\u0008K\u00A0çÑ-");
			}
			else
			{
				return base.GetCaption(index, defaultText);
			}
		}

		/// <summary>
		/// Masks character i with (seed + i * 7) % 255, where seed is the sum of the key's first
		/// four characters.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			return new string(text.ToCharArray().Select((character, index) =>
				(char) (character ^ (seed + index * 7) % 255)).ToArray());
		}

		protected override void Execute(CommandContext context)
		{
			if (Brain.IsOpen ||
			    Desktop.CanOpenBrain(Brain.UserId, Brain.BrainId, false))
			{
				Desktop.Tabs.Open(Brain);
			}
		}

		public override bool IsUndoable
		{
			get { return false; }
		}

		public override bool RecordsInHistory
		{
			get { return false; }
		}
	}
}
