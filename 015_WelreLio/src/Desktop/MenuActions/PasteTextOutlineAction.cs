/*
 * Offers pasting a text outline from the clipboard and runs the import on a background task,
 * reporting through a single notification that is reused for every message. The item is visible
 * only with an active thought, a writable app state and clipboard text the outline parser accepts.
 * Enabling it also requires edit rights and no note generation that is running or awaiting
 * confirmation. When the import needs confirmation, a dialog on the application thread picks a
 * target and starts a second import into the current brain.
 */
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Exchange;
using WelreLio.Core.Importing;
using WelreLio.Core.Jobs;
using WelreLio.Diagnostics;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop.MenuActions
{
	[ActionKey("Edit.PasteTextOutline")]
	public class PasteTextOutlineAction : ThoughtAction
	{
		public override bool IsEnabled(ActionContext context)
		{
			// Note generation disables the item even while it only awaits confirmation, and this
			// check comes before the visibility test.
			if (NoteGeneration.IsNoteGenerationInProgress || NoteGeneration.IsNoteGenerationPendingConfirmation) return false;
			return IsVisible(context) && BaseAction.CanEdit;
		}

		public override bool IsVisible(ActionContext context)
		{
			return HasActiveThought && !AppState.IsReadOnly && TextOutline.Parser.IsOutline(Clipboard.GetText());
		}

		protected override void Execute(ActionContext context)
		{
			// The clipboard is read on the calling thread, before Task.Run, so the background task
			// works only with this captured text.
			var outlineText = Clipboard.GetText();

			ErrorHandling.EnableExceptionLogging(Task.Run(() =>
								{
									// The same notification object is updated and shown again for
									// each progress step and for the final message.
									Notification notification = Notification.Create("", Notification.Style.Progress, NotificationFlags.None);
									IJob<OutlineImport> importJob = App.Services.Resolve<TextOutline.Importer>().Import(BaseAction.CurrentBrain, outlineText, progress =>
									{
										notification.Text = progress;
										App.Notifications.Show(notification);
									});
									// WaitCompleted blocks the background thread until the job
									// ends; when it returns true, one message is shown and the
									// task stops.
									if (((IAwaitable<IJob<OutlineImport>>)importJob).WaitCompleted())
									{
										notification.Text = Strings.Get(DecodeString("", "-\u0097\u0015gæñ"), 0, false);
										App.Notifications.Show(notification);
										return;
									}
									if (importJob.Item.NeedsConfirmation)
									{
										// The dialog is UI work, so it is posted to the
										// application thread, and the background task returns
										// right after this call.
										Application.ExecuteOnApplicationThread(() =>
										{
											OutlineImportDialog importDialog = new OutlineImportDialog(importJob.Item);
											importDialog.Run(BaseAction.MainWindow);
											// A null SelectedTarget means no target was chosen, so
											// nothing is imported and no message is shown.
											if (importDialog.SelectedTarget != null)
											{
												if (((IAwaitable<IJob<ThoughtTransfer.Package>>)((Brain)BaseAction.CurrentBrain).ImportOutline(importJob.Item.Outline, importDialog.SelectedTarget, true)).WaitCompleted())
												{
													notification.Text = Strings.Get(DecodeString("", ""), 0, false);
													App.Notifications.Show(notification);
													return;
												}
												notification.Text = Strings.Get(DecodeString(" \u001D\u0007\u0011÷ø½ÊÀÛÛÓò´®\u00A0¸\u0094\u008E\u0081\u009B¯qhq|ECKQ", "`/I\u0090A×\u0013"), 0, false);
												App.Notifications.Show(notification);
											}
										}, true);
										return;
									}
									notification.Text = Strings.Get(DecodeString("", ""), 0, false);
									App.Notifications.Show(notification);
								}));
		}

		/// <summary>
		/// Builds a seed from the sum of the first four key characters, wrapping to 16 bits by the
		/// char cast. Each output character is the input character XOR ((seed + i * 7) % 255). For
		/// example, with seed 100 the character at position 2 is XORed with 114.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var result = new char[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				result[i] = (char)(data[i] ^ (seed + i * 7) % 255);
			}
			return new string(result);
		}
	}
}
