/*
 * Corrects a note's text with a streamed AI completion and writes the result back into the editor.
 * The command is enabled only when the note holds non-blank text, and its description changes with
 * whether the editor has a selection. When it runs, the selected text becomes the source, or the
 * whole note if nothing is selected. The source's language is detected and spliced into a system
 * prompt, and the completion is streamed on a background task. Each returned chunk is posted to
 * the captured synchronization context and inserted at the editor's current position.
 */
using System;
using System.Threading.Tasks;
using WelreLio.Shared;
using WelreLio.Desktop.Commands;
using WelreLio.Desktop.Editing;
using WelreLio.Desktop.Notes;
using WelreLio.Desktop.AI;
using WelreLio.Desktop.Settings;
using WelreLio.Desktop.UI;
using Ixlerio;
using Ixlerio.Text;
using Ixlerio.Editing;
using WelreLio;
using WelreLio.Data.Enums;

namespace WelreLio.Desktop.AI.Commands
{
	[CommandId("Notes.Correct")]
	public class CorrectNotesCommand : AINoteCommand
	{
		/// <summary>
		/// Requires both the base checks and note text for the active thought that is not empty or
		/// whitespace, so a blank note never starts a request.
		/// </summary>
		public override bool CanExecute(CommandState state)
		{
			return base.CanExecute(state) && !string.IsNullOrWhiteSpace(CurrentContext.Notes.GetText(DesktopApp.ActiveContext.ThoughtId));
		}

		public override string GetTitle(CommandState state)
		{
			if (!DesktopApp.ActiveEditor.Selection.HasText)
			{
				return WelreLio.Shared.Strings.Get(DecodeString("", ""), 0, false);
			}
			return WelreLio.Shared.Strings.Get(DecodeString("", ""), 0, false);
		}

		public override string GetDescription(CommandState state)
		{
			// Different localized text is looked up for the whole-note case and the selection
			// case.
			if (!DesktopApp.ActiveEditor.Selection.HasText)
			{
				return WelreLio.Shared.Strings.Get(DecodeString("^KF_X.#`\u001B3\u0017\u000F\u0002V<éÿæþÁÝþØÊ\u00A0", "u\u0094¥mÎ>Ë*"), 1, false);
			}
			return WelreLio.Shared.Strings.Get(DecodeString("ðÕ¬¥®¸¹Ê¥\u009D\u008Dd{!UrVYWZ4\u0014+99\0\u001E\u0018\u0017\u0011", "¬Q&\u008F\u009AK"), 1, false);
		}

		public override string IconName
		{
			get
			{
				return DecodeString("", "(ð\u0096\u009Cu");
			}
		}

		/// <summary>
		/// Hands the current context to the shared runner with a null input. RunAsync reads its
		/// text directly from the editor and the note instead.
		/// </summary>
		public override void Execute(NoteContext context)
		{
			StartCommand(CurrentContext, null, Options);
		}

		protected override async Task RunAsync(NoteContext context, string input, global::System.Threading.CancellationToken cancellationToken, global::System.Threading.SynchronizationContext syncContext, ProgressReporter progress = null)
		{
			// The selection and the note text are both read before SelectAll can change the
			// selection, so sourceText reflects what the user had actually selected.
			global::Ixlerio.Editing.TextSelection selection = context.Editor.Selection;
			bool hasSelection = context.Editor.Selection.HasText;
			string selectedText = context.Editor.Document.GetText(selection.Start, selection.End, false);
			string noteText = context.Notes.GetText(context.ThoughtId);
			string sourceText = hasSelection ? selectedText : noteText;
			string language = await DetectLanguageAsync(sourceText);
			// With no selection the whole note is selected, so the streamed correction lands
			// against the full note rather than at a bare caret.
			if (!hasSelection)
			{
				context.SelectAll();
			}
			// When the block where the selection starts is protected, the editor is put into
			// Editing mode before any text is inserted there.
			if (DesktopApp.ActiveEditor.Document.IsProtected(DesktopApp.ActiveEditor.Selection.Start.Block))
			{
				DesktopApp.ActiveEditor.SetMode(Ixlerio.EditMode.Editing);
			}
			// Built by concatenating fixed pieces, with the detected language inserted between
			// them. The language is the only part that varies from run to run.
			string systemPrompt = DecodeString("ÙèûµýÑÏ\u0091ÙÑæ¬§¨\u008B\u009A\u0084\u0096\u0090r-`sC]\u0010_[)< z\u0014\u001B\n\u0004\u000E¤èýëÒÂÍÁ\u009C°º´´³\u008F\u0083\u0093Ûbdu8xTLYV#;p>0E\u0018\u001B\u001Fèú¯ûüÖÀÖÖ·©î»³\u0097\u008F\u0082Ö 'JZ<mee\u0018S#,?{\u0016\u0001\u0015W\u000E÷ãþêÕ\u0088ÀÄ\u009D£¾»½\u0085\u008B\u0087\u009B\u0099w+fqAS\u000ELS6m'=\u007F\u0004\u0008\u0011\u0015¢ùâøèÌÈÖÞá¿¦¢µÄ\u009F\u009DÙu`j6hWN@\u0017J", "") + DecodeString("ïäýÝ", "") + DecodeString("MATE\u000F\u001C\u0017\"4x*\u0015\u0008\u0006[õàüû¾ÕÞÜÌ¨¬ªö¤\u008B\u009EÒ\u008Eh|g6nKFW\u00194\"6!pC\u000B\u001F\u001C_ÿâá»ÕÀÜÛ\u009E¦£¡¨\u0084\u008B\u009BÙ\u0094h|auWM\u000FBU!k!)\u0005\u000B\u0002\u001C\u0012äªðöû\u0086ÊÆÚ¯¤±¥þ\u008C\u0082Ó\u0093v'\u001A", "É1\u0011\r¥") + DecodeString("¦¿´ª", "\u008ACmPCx°") + DecodeString("", "") + DecodeString("éë\u008B¶\u0095Ç\u0083\u0080\u008Fp+`|SWA[Xc/);3\u0013\u001E\u001D\rçåé·÷Ë\u008CÇÒ¤è¯", "÷¬\u00A0\u007FL23\u0005´") + language + DecodeString("", "") + DecodeString("", "Á¹\u0091ª\n") + DecodeString("LEB|", "×¿\r¼kH¯^îE") + DecodeString("", "\u009FãX\t") + DecodeString("\u0099\u009B\u0097ºµ÷ª\u008D\u0089ÓÙ\"jxvlDOG_3h)91\u0008\u0004\u0005\u001Cä§ìì¼Â\u008AÂÈÞ¥¨ô¯\u008DÉ\u0094\u0092\u0090iyq;C\txR_!%==MH\u0018\u001E\u0018öî²º\u0080ÐÁÀÐ§ê£½¯\u0094\u0088\u0087\u009Em~1yq\u0006\u0011\\\n|ept}E\u001B\u001C\u000Fíì¯äøÔÙ×Ê¥©ºõ½\u008DÊÍ\u009029.trG\nBW\u001F)#zQ", "×'\u009C\u00195HÛRZ¿¾") + DecodeString("km\u0001(\u0007I\u0004\u001F\u001B¥¦³ùÉÉÝ×Þ°®\u00A0ù\u0086\u0088\u0082\u0099\u0093snv9B^\u000ET\u001C0:0;:F\u000B\u001B\t¢üþøìÁÉÁß¥è£¿®\u0090\u0098Üó", "") + DecodeString("", "\u009ArJ¶\u0093") + DecodeString("ÄÐ¢\u008Dc-u;L\\]U[7l55\r\u0004\0\u0001\u0018à«ðà\u0080Æ\u008EÆÌ¢©´ø¹\u0089\u009FÔ\u0094qntjzB\rXR1=#yT", "g\u0005Ý\u009FDL#gù,,") + DecodeString("GQ-\u000Cã\u00ADàóÐÌÕ\u0097Ö¼¼»¿\u008F\u009BÏÛÐ(,uuS\u0008N\u0016U+9;#\u000F\t\u001A\u0014\u0010£øäôú\u0088§", "¿ã<\u008A\u0081") + DecodeString("ùû·\u009A\u0095×\u008Anh4%\u0002JXVL$/'?\u0013H\t\u0019\u0011èäåüÄ\u0087ÌÌ\u009C¢ê¢¨¾\u0085\u0088Ô\u009Dlx1zsIN_J7&$2-Kf", "®æ\u008F¯Àòk§b") + DecodeString("\u0014`\u0014;'.\u000C\u001F\u001F\u001C_ç\u00ADãôÐÍ\u0090À×±¤ó»Á\u0098\u008E\u009F\u008F%cu:\u000B\u0008L^\\6*1-\u0005\u0015\u001DU\u001Aìø±ñëÇÁÝØâ½µ¯ªÉÌ\u0080\u008Faa0vm\u0005\u0006ZN $&5wJa", "ÍN¥w5ß\u0098ÄÚ") + DecodeString("t@4\u001B\u0007\u000Eìÿÿü¿Ç\u008DÃÔ°\u00ADð\u00A0·\u0091\u0084Ó\u009B\"yq~l\u0005CU\u001A5? vwD\u0008\u001A\u0018òæíáùÑÙ\u0091ÞÐ´í¶´\u008E\u008DÐ\u0083\u009B~y8;Q\\S_\u001E$?spK\n\0\u001A\u0019®¡¼\u0093", "") + DecodeString("\u0080\u0094è·»¢¸«\u008B\u0088Ó\u009B\"~\u007Fez\u0005[ZN)h.v-\u0005\u0002\0Yïá®áôÑÏÔ\u0098\u0095æ®¼º\u0090\u0088\u0093\u0083\u009Bt~4}M[\u0010^J$ :9\u0008\u0012\n\u0012]æäþý\u0080ÓËÍÈïê¢\u00AD¼\u008EÍ\u0095\u0088# ;2vRLXR!i19:E\u000E\u001C\u0016å¢¥¼³®", "\u0012Hö\\Bïí\u009C&") + DecodeString("^ZÒýýäòÑÅÖ\u0099¡ç¹º®\u0087Ê\u0086\u0091to.t<SKXJ\u001F)+t;B\u000B\u0011\u0014\u0015ñåðñ\u0081ËÇ×Ï¥¨¦¼\u0092\u0094Î\u0093\u0093v+{wLN@P\u001C %5=sF\u001E\u0001\u0018ê©ñä¾ÅØÛÓ²è¦¥ý\u008D\u0085\u009E\u0090om/ur@NR\u0017J", "\u008Ah\u0018h°") + DecodeString("Ô!N`d=GDV\\`%\":?\u0008\u0019]X\u000Fóù´ïÊÛÕÒ\u009E¥ì±»\u0082\u0083\u009B\u009F\u009En,pr@ZNUI!9!y\u000F\tN\u0001\u0014æãã¸ðÑÃ\u0094×«§µ÷¿\u0087\u0083\u0085\u009F\"}xr>UMA[&:.&5HK\u0006\u0011å§íúò×ÏßÌ\u009F²¢ô¨\u0097\u009B\u0082\u0098\u008Bhi4rL\tQ\u0017]*(6z\u0003\u0004\0\u0015\u0016¤äü¹ÔÏË\u0095Ðª¤´ø½\u0083\u0081\u009B\u008C/*epzH\r@S0,5w3\n\u001E\u0016Zá¨í÷þÏßÛÚ«ç\u00AD½½\u0091\u008B\u0092\u008Ceu}5sM\nEPZ/?t4\u0015\u0007P\u001B\u0017ëé³øÄÄÀÁ\u009D°£·ù\u0083\u0088\u0080\u0081\u0099j\u007F2mO\u0007]@N1%$6;F\u0004\u001A[ã©óøúÀ\u008CÑÖ®«¤ø×", "");
			// Wraps the source text between a fixed prefix and a fixed suffix.
			string userPrompt = DecodeString("Üêîé\u0084ßÝ\u0099£¨¼§¹\u0080\u009EËò\n", "") + sourceText + DecodeString("á", "");
			float temperature = 0.7f;
			// The Default option maps to GPT-4o, and any other option is resolved through
			// AIClient.GetModelName.
			string model = (AISettings.Current.Model == WelreLio.Shared.AIService.ModelOption.Default) ? OpenAI.ObjectModels.Models.Gpt_4o : AIClient.GetModelName(AISettings.Current.Model);
			// Streaming runs on a thread-pool task so the calling thread is not held while
			// awaiting the network. The enumerator gets no token, so cancellation is checked only
			// once per received chunk. A chunk that arrives after cancellation is dropped before
			// it is posted.
			await Task.Run(async delegate
			{
				await using global::System.Collections.Generic.IAsyncEnumerator<string> enumerator = AIClient.StreamCompletion(systemPrompt, userPrompt, temperature, model).GetAsyncEnumerator(default(global::System.Threading.CancellationToken));
				while (await enumerator.MoveNextAsync())
				{
					// Each iteration has its own chunk local, so every posted delegate inserts the
					// text it was queued with even after the loop moves on.
					string chunk = enumerator.Current;
					cancellationToken.ThrowIfCancellationRequested();
					// Post queues the insert on the captured context, so the editor is changed on
					// that context's thread and the loop does not wait for each insert.
					syncContext.Post(delegate
					{
						context.Editor.InsertText(chunk, out var inserted, true);
					}, null);
				}
			});
		}

		/// <summary>
		/// XORs each character with a mask derived from the first four key characters, so applying
		/// it twice with the same key returns the input. Their sum is cast to char and wraps at
		/// 65536. Position i uses (c + 7i) % 255: for example, with c = 300, index 0 uses 45 and
		/// index 1 uses 52.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			string s = value;
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = s.ToCharArray();
			// The step ((i + 1) + (i + 1)) - i - 1 simplifies to i + 1, so every character is
			// visited exactly once.
			for (int i = 0; i < array.Length; i = (((i + 1) + (i + 1)) - i - 1))
			{
				array[i] = (char)(array[i] ^ (uint)((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
