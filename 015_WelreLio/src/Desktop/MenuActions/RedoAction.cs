/*
 * Acts as the Redo menu item and also serves as a cancel command while the note generator is busy.
 * While busy, it shows a separate title, is enabled only if the current job can be cancelled, and
 * Execute cancels that job. Otherwise it redoes a single step and shows a notification with that
 * step's description.
 */
using System.Linq;
using WelreLio.Core;
using WelreLio.Model;

namespace WelreLio.Desktop.MenuActions
{
	[ActionKey("Edit.Redo")]
	public class RedoAction : BaseAction
	{
		
		public override string GetTitle(ActionContext context)
		{
			if (BaseAction.IsInitialized && BaseAction.NoteGenerator.IsBusy)
			{
				return Strings.Get(DecodeString("", "4%\u0004|8Û\\h") + KeySuffix, new string[] { "" });
			}
			var text = "";
			if (BaseAction.HasBrain)
			{
				// The description of the first redo entry fills the title, and the text stays
				// empty when there is no brain or no entry.
				var redoEntry = ((Brain)BaseAction.CurrentBrain).GetHistory().RedoEntries.FirstOrDefault();
				if (redoEntry != null)
				{
					text = redoEntry.Description;
				}
			}
			return Strings.Get(DecodeString("ÌùðÉÊÜÝî", "\u0006Vw»\u00A0b1Ï{") + KeySuffix, new string[] { text });
		}

		public override bool IsEnabled(ActionContext context)
		{
			if (BaseAction.IsInitialized && BaseAction.NoteGenerator.IsBusy)
			{
				return BaseAction.NoteGenerator.CurrentJob.CanCancel;
			}
			// Without a busy generator, the item is enabled only when a brain is loaded and has at
			// least one redo entry.
			return BaseAction.HasBrain && ((Brain)BaseAction.CurrentBrain).GetHistory().RedoEntries.Count > 0;
		}

		protected override void Execute(ActionContext context)
		{
			if (BaseAction.IsInitialized && BaseAction.NoteGenerator.IsBusy)
			{
				BaseAction.NoteGenerator.CurrentJob.Cancel();
				return;
			}
			var brain = (Brain)BaseAction.CurrentBrain;
			// This relies on IsEnabled having ensured a redo entry exists, and the description is
			// read before Redo so the notification names the step being redone.
			var text = brain.GetHistory().RedoEntries.FirstOrDefault().Description;
			brain.Redo(1);
			var notification = Notification.ForBrain(Strings.Get(DecodeString("uZ5>5<\u0007G", "8$\u009AA«)ð\u009F^º") + KeySuffix, new string[] { text }), brain.Id, brain.Info.Name, Notification.Style.Info, NotificationFlags.None);
			App.Notifications.Show(notification);
		}

		public override bool IsRepeatable => false;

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
