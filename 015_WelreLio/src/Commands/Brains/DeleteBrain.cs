/*
 * Deletes the selected brain on the server after the user confirms in a delete dialog, then
 * reloads the desktop brain list or shows the first server error. With full access the dialog
 * opens at once. Otherwise a background task asks the service whether the user owns the brain,
 * then returns to the application thread to either proceed or show a message. All user-facing text
 * is built by Decode and passed to the localizer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Models;
using WelreLio.Client.Models.Brains;
using WelreLio.Data;
using Xwt;

namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for DeleteBrain.
	/// </summary>
	[Command("Brain.DeleteRemoteBrain")]
	public class DeleteBrain : BrainCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			// && binds tighter than ||, so server-only brains always qualify, while synced brains
			// qualify only with full access.
			return HasBrain && (Brain.Location == BrainLocation.ServerOnly
				|| Brain.Location == BrainLocation.Synced && HasFullAccess);
		}

		protected override void Execute(CommandContext context)
		{
			BrainInfo brain = Brain;
			if (HasFullAccess)
			{
				DeleteRemoteBrain(brain);
			}
			else
			{
				// The ownership check blocks on a service call, so it runs off the UI thread; any
				// dialog must then be shown back on the application thread.
				Task.Run(() =>
				{
					var isOwner = IsOwner(brain);
					Application.ExecuteOnApplicationThread(() =>
					{
						if (isOwner)
						{
							DeleteRemoteBrain(brain);
						}
						else
						{
							AppServices.Dialogs.ShowMessage(Localizer.GetText(Decode("", ""), 0, false),
								Localizer.GetText(Decode("\u000F;8\u000C\u0008\t[8ææôìúäßÕÒ¬ç\u0091³³\u008C\u0082\u009A\u0089v{qcqWmPY$;<\u00048\u0015\u001E\u001B\u000BåãÚúØÆÆÔÌÚ\u0094¨¹´\u0096\u008C²\u0085\u009Foc", "0¢X \\\u009B\u000F"), 0, false));
						}
					}, true);
				});
			}
		}

		private bool IsOwner(BrainInfo brain)
		{
			// Blocks on .Result, and any error in the response counts as not being the owner.
			var response = AppServices.BrainService.ForUser(brain.UserId)
				.GetBrainAsync(brain.BrainId).Result;
			if (response.HasError())
			{
				return false;
			}
			// Round-trips the accessors through JSON to get BrainAccessor objects. SingleOrDefault
			// throws if more than one accessor matches the user id, and no match gives null, so
			// the method returns false.
			BrainAccessor accessor = Newtonsoft.Json.JsonConvert.DeserializeObject<List<BrainAccessor>>(Newtonsoft.Json
				.JsonConvert.SerializeObject(response.BrainAccessors)).SingleOrDefault(
				candidate => candidate.AccessorId == brain.UserId);
			return accessor?.AccessType == AccessType.Owner;
		}

		private void DeleteRemoteBrain(BrainInfo brain)
		{
			var dialog = new DeleteBrainDialog(brain.Name, true);
			var answer = dialog.ShowModal(Command.MainWindow);
			// Deletion proceeds only when the dialog's answer equals this localized text; any
			// other answer does nothing.
			if (answer == Localizer.GetText(Decode("µ\u008Bry{u\u000CmU[[1)", ""), 0, false))
			{
				var result = AppServices.BrainService.ForUser(brain.UserId).DeleteBrain(brain.BrainId);
				if (result.IsSuccess())
				{
					Desktop.BrainList.Reload(false);
				}
				else
				{
					AppServices.Dialogs.ShowMessage(Localizer.GetText(Decode("", "§ï4\u008EW°®"), 0, false),
						Localizer.GetText(Decode("LfwqKL\u001C}%++!9!\u0018\u0010\u0011\u0011¨ËõòÎÌÔãÑ\u0081©¿¿\u0095\u008D½\u0093\u0090jxvXSIFX", "Þð#\u00150«T"),
							new string[] { result.Errors[0] }));
				}
			}
		}

		/// <summary>
		/// Deleting is neither undoable nor recorded in command history.
		/// </summary>
		public override bool IsUndoable
		{
			get { return false; }
		}

		public override bool RecordsInHistory
		{
			get { return false; }
		}

		/// <summary>
		/// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
		/// first four characters; for example, a seed of 100 at index 2 gives the mask 114.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			return new string(text.ToCharArray().Select((character, index) =>
				(char) (character ^ (seed + index * 7) % 255)).ToArray());
		}
	}
}
