/*
 * Duplicates the active thought by loading its thought tree, preparing that tree for copying and
 * pasting its roots together with the active thought, then showing a notification. The command is
 * unavailable while notes are being generated or await confirmation, without an editable open
 * brain, and for notes and links. Failures are logged and shown as an error instead of being
 * rethrown.
 */
using System;
using Xwt;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Diagnostics.Logging;
using WelreLio.Notes;
using WelreLio.Ui;

namespace WelreLio.Desktop.ThoughtBoxItems
{
	[Command("Thought.DuplicateThought")]
	public class DuplicateThoughtCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
			{
				return false;
			}
			return BrainCommand.HasOpenBrain && BrainCommand.CanEdit && (BrainCommand.ActiveThought as Thought).Kind != ThoughtKind.Note && !((BrainCommand.ActiveThought as Thought).Kind == ThoughtKind.Link);
		}
		
		public override bool NeedsConfirmation(CommandContext context)
		{
			// Confirmation is asked whenever the command could run.
			return CanExecute(context);
		}

		public override string GetConfirmationMessage(CommandContext context)
		{
			return Localization.GetText(DecodeString("þ«¦¿¸\u008E\u0083À", "Ö\u00885)òB\rÖ\u008Bì") +
			                    TextKeySuffix, 0, false);
		}
		
		private static string DecodeString(string text, string key)
{
	char seed = (char)(key[0] + key[1] + key[2] + key[3]);
	char[] chars = text.ToCharArray();
	                       // The seed is the sum of the first four key chars, and each char is
	                       // XORed with (seed + 7i) % 255, which keeps the mask within 0..254.
	                       for (int i = 0; i < chars.Length; i++)
	                       {
		                       chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
	                       }
	return new string(chars);
}

		protected override void ExecuteCore(CommandContext context)
		{
			try
			{
				var parent = (Thought)BrainCommand.ActiveThought;
				// The tree is loaded for a one-element list that holds only the active thought's
				// id.
				var thoughtTreeModel = ((BrainWindow)BrainCommand.CurrentView).LoadThoughtTrees
					(new System.Collections.Generic.List<Guid>()
					{
						((Entity)parent).Id
					}, true).Item;
				
				ThoughtTreeUtils.PrepareForCopy(thoughtTreeModel);
				// The loaded model is prepared first, and its roots are then handed to the paster
				// along with the active thought.
				ThoughtPaster.Paste(BrainCommand.ActiveThought, thoughtTreeModel.GetRoots(), true);
				var thoughtBoxItemModel = ThoughtBoxItemModel.Create(Localization.GetText(DecodeString("#\u0010\u000Fðëöý±ãÉÝÏì\u008D¥§²\u008C\u008F\u0092\u008Eg]xxkBDG", "]å)\u0002f"), 0, false), ((BrainWindow)BrainCommand.CurrentView).UserId, ((BrainWindow)BrainCommand.CurrentView).Brain.Id, ThoughtBoxItemModel.Placement.Undetermined,  ItemPriority.Normal);
				Notifier.Current.Show(thoughtBoxItemModel);
			}
			catch (Exception e)
			{
				// Any exception from loading, copying, pasting or notifying ends here; it is
				// logged with the value 45, and its message is shown to the user.
				Logger.Error(LogFormat.Format(DecodeString("\u001F\u0019\u000B\n\u0006\tíäü¹×ÏÇÙÙã©¾¨¦\u008F\u0083\u0093Á#q!e", ""), e), 45);
				Notifier.Current.ShowError(Localization.GetText(DecodeString("æ×Ê³¦©°ò¦\u008E\u0098\u008C.DaeewB^MX.9\u0011)\u0010\u0006\u0002", "mÉÉªè\u009F\u0087Ì@"), 0, false), e.Message);
			}
		}

		private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("", ""));
	}
}
