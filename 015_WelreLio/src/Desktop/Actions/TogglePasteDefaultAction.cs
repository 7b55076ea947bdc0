/*
 * Toggles whether paste in the notes editor defaults to a link. The action is visible only while
 * the notes editor is active, and enabling it also needs CanEditNotes. The menu text shows the
 * current setting. Running it flips the setting and submits a user message transaction to the
 * session's queue, with one of two localized texts chosen by the new value.
 */
using System.Text;
using WelreLio.Core;
using WelreLio.Forms;
namespace WelreLio.Desktop.Actions {
	[ActionType("Edit.TogglePasteDefault")]
	public class TogglePasteDefaultAction : ActionBase
	{
		public override bool IsVisible(ActionContext context)
		{
			if (ActiveGraphView == null) return false;

			return ActiveGraphView.IsNotesEditorActive;
		}

		public override bool IsEnabled(ActionContext context)
		{
			// Reusing IsVisible keeps the action from being enabled while it is hidden.
			return IsVisible(context) && CanEditNotes;
		}

		public override string IconName
		{
			get
			{
				return Decode("", "");
			}
		}

		public override string MenuText
		{
			get
			{
				// The text is chosen from the current value, which is the state before any toggle.
				if (DesktopApp.Settings.PasteAsLink) return Decode("Chcx}MN\u001F}[/9z\u000B\u0003\u001A\u0004\u0012)ìøûÜÎÚÂ×É°¢¼¾", "");
				return Decode("ú¯ª£´²\u0087Ä´\u009Cis E}P^ToV2%;.\u0016/\u001F\u0005\u0013äøçóÏÏ", "8ÁGx");
			}
		}

		protected override void Execute(ActionContext context)
		{
			// The flip happens first, so the branch below picks the message for the new value.
			DesktopApp.Settings.PasteAsLink = !DesktopApp.Settings.PasteAsLink;

			if (DesktopApp.Settings.PasteAsLink)
			{
				((BrainWindow)MainWindow).Session.TransactionQueue.Submit(Transaction.CreateMessage(Localization.GetText(Decode("\u008B¨§¨\u0083\u008E\u0095Ù»bd`5rHCC[\u0012%'2\u000E\u001D\u001B0\u0012öæóíÔÎÀÒø¦¬°\u00AD³\u0092", "XDë>êi<"), 0, false), Transaction.TransactionSource.User, TransactionOptions.None));
				// Returning here stops the second message from being submitted as well.
				return;
			}

			((BrainWindow)MainWindow).Session.TransactionQueue.Submit(Transaction.CreateMessage(Localization.GetText(Decode("|]L5,3>L,\u0014\u001E\n«ÜòéÕÍøßÉ¬\u008D½«\u008D\u0086\u009A\u0081\u0095jlV|FF[YH", " Q5\u008A9ÑÉ"), 0, false), Transaction.TransactionSource.User, TransactionOptions.None));
		}

		private static string Decode(string text, string key)
		{
			// The same XOR decoding as in the other actions: the seed is the sum of four key
			// characters, and each character is XORed with (seed + 7i) mod 255.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
