/*
 * Deletes a brain after the user confirms. Owners go straight to the confirmation dialog. Others
 * have their access checked on a worker thread, and the answer is passed back to the application
 * thread, which shows either the confirmation or an error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xwt;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Sharing;
using WelreLio.Core.Sharing.Accessors;

namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.DeleteRemoteBrain")]
	public class DeleteRemoteBrainCommand : BrainCommand {
		protected override void Execute(CommandContext context) {
			BrainEntry brain = Brain;
			if (IsOwner) {
				DeleteBrain(brain);
				return;
			}
			// The access check blocks on .Result, so it runs off the application thread, and the
			// dialogs are then shown back on that thread.
			Task.Run(() => {
				var isAdministrator = IsBrainAdministrator(brain);
				Application.ExecuteOnApplicationThread(() => {
					if (isAdministrator) {
						DeleteBrain(brain);
					}
					else {
						App.Dialogs.ShowError(Localizer.GetText(Decode("~()#9:J/\u0017\u0015åóë×îÂÃß\u0096ë¯¹¸¾°\u008C\u009D\u0098\u008Ac", "ÎyÎ#s\u000263Ý"), 0, false), Localizer.GetText(Decode("rT%'=>N#\u000B\u0019\u0019÷ïÓêþÏÃ\u009Aú¦¤¹¹·\u0096\u0098\u0081\u009BvfbV}FI@I\u0013->#4\u0016\u000E\u0016-ïÃëùù×ÏãÝÒ©¹±\u0099\u0090\u0088\u0099\u0099", "\u0093ÃP\u008E[ÒX$º×[\u009Eõ/"), 0, false));
					}
				}, true);
			});
		}

		/// <summary>
		/// True only when the service call succeeds and the single accessor whose AccessorId equals
		/// the brain's UserId has BrainAdministrator access. A failed response or no match gives
		/// false.
		/// </summary>
		private bool IsBrainAdministrator(BrainEntry brain) {
			var response =
				App.BrainService.ForUser(brain.UserId).GetBrainAccessors(brain.BrainId).
				Result;
			if (response.IsFailure()) {
				return false;
			}
			// Round-trips the accessor collection through JSON to get it as List<BrainAccessor>;
			// SingleOrDefault throws InvalidOperationException if two accessors share the user's
			// id.
			var accessor = JsonConvert.
				DeserializeObject<List<BrainAccessor>>(
					JsonConvert.SerializeObject(
						response.
						BrainAccessors)).
				SingleOrDefault(candidate => candidate.
				                             AccessorId == brain.UserId);
			return accessor != null &&
			       accessor.AccessType ==
				       BrainAccessType.BrainAdministrator;
		}

		private void DeleteBrain(BrainEntry brain) {
			DeleteBrainDialog dialog = new DeleteBrainDialog(brain.Info, true);
			// Deletion runs only when the dialog's returned value equals this localized text.
			if (dialog.Run(AppCommand.ParentWindow) == Localizer.GetText(Decode("ZjRY[Ul\r5;;\u0011\t", "Ê\u00A0ÎÝ\u009EÝ"), 0, false)) {
				var result = App.BrainService.ForUser(brain.UserId).DeleteBrain(brain.BrainId);
				if (result.IsSuccess()) {
					MainWindow.HomeView.ReloadBrains(false);
				}
				else {
					App.Dialogs.ShowError(Localizer.GetText(Decode("", "â\u0080Ä\u0017ì\u000BÈû"), 0, false), Localizer.GetText(Decode("êÜÝ¯¥¶ö\u009B\u0083\u0081\u0091\u008FfHcyvH\u0003rZ+%53\n\n(\u0016\u0016äüêÄøÉÄÆÜ\u0082µ¯¼²", ""), new[] { result.Errors[0] }));
				}

			}
		}

		public override bool CanExecute(CommandContext context) {
			// && binds tighter than ||, so a CurrentBrain location is enough, while a
			// HomeWindowBrain also needs IsOwner.
			return HasBrain && (Brain.Location == BrainLocation.CurrentBrain || Brain.Location == BrainLocation.HomeWindowBrain && IsOwner);
		}

		public override bool IsUndoable => false;

		public override bool RequiresWriteAccess => false;

		/// <summary>
		/// XORs each character with (seed + 7 * i) % 255, where seed is the first four key
		/// characters summed and wrapped to 16 bits. For example, a seed of 300 gives masks 45, 52
		/// and 59. A key shorter than four characters throws.
		/// </summary>
		private static string Decode(string text, string key) {
			var seed = (char)(key[0] + 
			                  key[1] + 
			                  key[2] + 
			                  key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; 
			     i++) {
				chars[i] = (char)(chars[i] ^ 
				                  ((seed + (i * 
				                            7)) % 255));
			}
			return new string(chars);
		}
	}
}
