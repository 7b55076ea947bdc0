/*
 * Handles the Google Calendar settings command on the timeline. It always reports itself
 * executable but never available. On execution it first shows a message, then checks the current
 * brain's account plan. Any plan other than Pro gets a second message and the method returns. Only
 * Pro accounts reach the settings dialog, which is built from the account and run with the main
 * window.
 */
using WelreLio.Desktop.Dialogs;
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("Timeline.GoogleCalendarSettings")]
	public class GoogleCalendarSettingsCommand : TimelineCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			return true;
		}

		public override bool IsAvailable
		{
			get
			{
				return false;
			}
		}

		protected override void OnExecute(CommandContext context)
		{
			// This message is shown on every execution, whatever the plan. Each ShowMessage call
			// receives two localized texts and an array of localized text.
			AppState.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("KyyzLBT", "\u008CàG&k@¤\u001Bãð;5"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(" Yjssk02\\qp%!#|qlmjkd\tX^\u009d\u00bbWXj{xyyzLBT", "\u000CÁÂI¾áOÎ·\u001D"), 0, false), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false) });
			// Every plan value except Pro returns early, so the dialog is never built for those
			// accounts.
			if (((WelreLio.Model.LocalBrain)DesktopCommand.CurrentBrain).Account.Plan != WelreLio.Model.AccountPlan.Pro)
			{
				AppState.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("GoogleCalendar", "V\u000Bh\u00A0Q²»\""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u009F\u008B\u0088\u009C\u0098\u0099(J{tEEUt_))=>\0\u001A<\u0013\tðâüþÓ\u0089íÝÝ\u00AD\u00AD¸¶¸¥\u008C\u0098\u009EmnpjQCHPh;'3", ""), 0, false), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÀüäãñË\u0082üñ", "öx|\u0096dá"), 0, false) });
				return;
			}
			// The dialog is given the account object, not the brain.
			GoogleCalendarSettingsDialog dialog = new GoogleCalendarSettingsDialog(((WelreLio.Model.LocalBrain)DesktopCommand.CurrentBrain).Account);
			dialog.Run(DesktopApp.MainWindow);
		}

		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			int num = 0;
			while (num < array.Length)
			{
				array[num] = (char)((int)array[num] ^ ((int)c + num * 7) % 255);
				num++;
			}
			return new string(array);
		}
	}
}
