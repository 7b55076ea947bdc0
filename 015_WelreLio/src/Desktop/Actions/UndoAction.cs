/*
 * Undoes either the notes editor's last edit or the brain's last history entry. While the notes
 * editor is active, the work goes to the editor's own Undo. Otherwise Execute reads the last
 * history entry's description and moves the history position back by one. It then submits an undo
 * transaction for the window's brain and current thought, labelled with that description. The
 * action is marked as not recordable.
 */
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.History;
using WelreLio.Forms;
namespace WelreLio.Desktop.Actions {
	[ActionType("Edit.Undo")]
	public class UndoAction : ActionBase
    {
        public override string GetText(ActionContext context)
        {
			// With the canvas focused, the label gets an empty argument. Otherwise it names the
			// last history entry, or stays empty when there is none.
			if (HasActiveCanvas && ActiveCanvas.HasFocus)
			{
				return Localization.GetText(Decode("ðÕ¬¥®¸¹Ê", "\u00ADÎHîUîãÓRM\u0085=") + KeySuffix, new [] { "" });
			}
			else
			{
				var text = "";
				if (HasBrainOpen)
				{
					var finalEdit = ((BrainWindow)MainWindow).GetHistory().Entries.LastOrDefault();
					if (finalEdit != null)
					{
						text = finalEdit.Description;
					}
				}

				return Localization.GetText(Decode("ÙÎÅÂ×Ó\u00A0å", "¡\u0085¦Ì¬\u0008") + KeySuffix, new [] { text });
			}
        }

        public override bool IsEnabled(ActionContext context)
        {
            if (HasActiveCanvas && ActiveGraphView.IsNotesEditorActive)
            {
                return ActiveGraphView.NotesEditor.CanUndo;
            }
            // Execute reads the last entry's Description, so this count check is what keeps an
            // entry present when Execute runs.
            return HasBrainOpen && ((BrainWindow)MainWindow).GetHistory().Entries.Count > 0;
        }

		protected override void Execute(ActionContext context)
        {
			if (HasActiveCanvas && ActiveGraphView.IsNotesEditorActive)
			{
				ActiveGraphView.NotesEditor.Undo();
			}
			else
			{
				// The description is read before the history position moves.
				var text = ((BrainWindow)MainWindow).GetHistory().Entries.LastOrDefault().Description;
				((BrainWindow)MainWindow).MoveHistoryPosition(-1);
				// This label uses the plain "UndoAction" key plus KeySuffix, with no decoded key.
				var transaction = Transaction.CreateUndo(Localization.GetText("UndoAction" + KeySuffix, new [] { text }), ((BrainWindow)MainWindow).BrainId, ((BrainWindow)MainWindow).CurrentThought.Id, Transaction.TransactionSource.User, TransactionOptions.None);
				DesktopApp.Transactions.Submit(transaction);
			}
        }

		public override bool IsRecordable
		{
			get
			{
				return false;
			}
		}

		private static string Decode(string text, string key)
		{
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
