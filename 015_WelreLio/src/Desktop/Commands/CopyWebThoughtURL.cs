/*
 * Asks the brain's web service for a web-client URL of the active thought, copies it to the
 * clipboard and reports the outcome as an information notification. The command is visible
 * whenever the user is signed in but enabled only under CloudSync or ServerSync. OnExecute is
 * async void, so failures must be caught inside it, where they are shown as an error dialog.
 */
namespace WelreLio.Desktop.Commands
{
	[CommandId("Edit.CopyWebThoughtURL")]
	public class CopyWebThoughtURL : Command
	{
		public override bool IsEnabled(CommandContext context)
		{
			return Command.IsSignedIn && (Command.ActiveSession.Brain.SyncMode == WelreLio.Sessions.SyncMode.CloudSync || Command.ActiveSession.Brain.SyncMode == WelreLio.Sessions.SyncMode.ServerSync);
		}

		public override bool IsVisible(CommandContext context)
		{
			return Command.IsSignedIn;
		}

		protected override async void OnExecute(CommandContext context)
		{
			try
			{
				// A non-Thought active item throws InvalidCastException here, and a null item
				// fails on thought.Id; both land in the catch block.
				WelreLio.Core.Model.Thought thought = (WelreLio.Core.Model.Thought)Command.ActiveItem;
				WelreLio.Core.Services.ServiceResult<string> result = await Command.ActiveSession.Brain.WebService.GetThoughtUrl(Command.ActiveSession.Owner, thought.Id, WelreLio.Core.Model.UrlKind.WebClient);
				string message;
				// A null Item leaves the clipboard unchanged and selects a generic localized
				// message instead.
				if (result.Item != null)
				{
					Xwt.Clipboard.SetText(result.Item);
					// The thought's name is passed as the substitution argument for the message.
					message = Localizer.GetText(Decode("<\u001D\u000Cõìóþ\u008CìÔÞÊë\u008F¼ª\u0098¿\u008A\u0094©mcf}I\\zdq", "¼²\u0094mT/(O"), new string[] { ((WelreLio.Core.Model.Thought)Command.ActiveItem).Name });
				}
				else
				{
					message = Localizer.GetText(Decode("OU@RZHXZH¡³¢ô¤¨¥¥¦®¿­","§Å×§Æ"), 0, false);
				}

				WelreLio.Core.Notification notification = WelreLio.Core.Notification.Create(message, Command.ActiveSession.Owner, Command.ActiveSession.Brain.Identity, WelreLio.Core.Notification.NotificationKind.Information, WelreLio.Core.NotificationButtons.None);
				DesktopApp.Ui.ShowNotification(notification);
			}
			catch (System.Exception ex)
			{
				DesktopApp.Ui.ShowError(Localizer.GetText(Decode("8\u001bù.]6Ûü\x15Ú", "u5\u0015ð÷V6ÞùÕø\u007F"), 0, false), ex.Message);
			}
		}

		private static string Decode(string text, string key)
		{
			// Same XOR routine as the other commands: sum of four key characters, then (c + 7i) %
			// 255 per position.
			char c = ((char)(key[0] + key[1] + key[2] + key[3]));
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (((c + i * 7) % 255)));
			}

			return new string(array);
		}
	}
}
