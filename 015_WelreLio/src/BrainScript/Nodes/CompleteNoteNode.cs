/*
 * Streams an AI completion into the note editor, continuing either the selected text or the active
 * thought's whole note. CanExecute allows the node only when the base check passes and the active
 * thought has non-blank note text. The title, description and summary come from Decode, and the
 * title and description also pass through Localization. Execute hands off to RunAsync, whose
 * ExecuteAsync override reads the source text, gathers related context and moves the caret to the
 * insertion point. It then builds the prompts and appends each streamed token through the supplied
 * SynchronizationContext.
 */
using OpenAI.ObjectModels;
using System;
using System.Threading.Tasks;
using WelreLio;

namespace WelreLio.BrainScript.Nodes
{
	[ScriptNode("Notes.Complete")]
	public class CompleteNoteNode : AsyncScriptNode
	{
		/// <summary>
		/// The note text is read from Workspace.Brain.ActiveThought rather than from the
		/// environment argument, so only whitespace or empty note text disables the node.
		/// </summary>
		public override bool CanExecute(ScriptEnvironment environment)
		{
			return base.CanExecute(environment) && !string.IsNullOrWhiteSpace(BrainServices.Notes.GetNoteText(Workspace.Brain.ActiveThought));
		}

		public override string GetTitle(ScriptEnvironment environment)
		{
			if (!Workspace.ActiveEditor.Selection.IsRange)
			{
				return Localization.GetText(Decode("", ""), 0, false);
			}
			return Localization.GetText(Decode("", ""), 0, false);
		}

		/// <summary>
		/// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
		/// key's first four characters cast to char. Because % binds tighter than ^, every mask
		/// falls in 0..254. For example, a seed of 400 gives a mask of 145 at index 0 and 152 at
		/// index 1. XOR is its own inverse, so applying the same key twice restores the input. The
		/// key must hold at least four characters, and characters after the fourth are ignored.
		/// </summary>
		private static string Decode(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		public override string GetDescription(ScriptEnvironment environment)
		{
			if (!Workspace.ActiveEditor.Selection.IsRange)
			{
				return Localization.GetText(Decode("äÁØÑ¢¤µö\u0091\u0089\u0099\u0091\u0088-I~uoJH@^\u000C&$2", "\u00AD\u008Ewóvf@°xCb"), 1, false);
			}
			return Localization.GetText(Decode("[pK@UU&g\u001E8*\0\u001F]9îåÿúøÐÎáÜ¬¢\u00AD¡µ\u008C\u0084", "·',\rÌ~·¼"), 1, false);
		}

		public override string Summary => Decode("ÉþõòÇÃÐ\u0095\u008C¦¤²\u00ADË¯\u009C\u0097reuc{kCG_", "\u0014Êú°¶X¢^&\u008FhÎU:\u0012[");

		/// <summary>
		/// RunAsync receives a null input and the OnExecutionFinished callback, so ExecuteAsync
		/// gets a null input argument, which it never reads.
		/// </summary>
		public override void Execute(ScriptContext context)
		{
			RunAsync(context, null, OnExecutionFinished);
		}

		protected override async Task ExecuteAsync(ScriptContext context, string input, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext syncContext, WelreLio.Common.ProgressMonitor progress = null)
		{
			Ixlerio.Editing.TextSelection selection = context.NoteEditor.Selection;
			bool hasSelection = context.NoteEditor.Selection.IsRange;
			// The selected text is fetched even without a range selection, but it is used only
			// when hasSelection is true.
			string selectedText = context.NoteEditor.Document.GetText(selection.Start, selection.End, false);
			string noteText = context.Notes.GetNoteText(context.ActiveThought);
			string sourceText = hasSelection ? selectedText : noteText;
			// Related context is awaited before the caret moves, so it is built from the source
			// text alone.
			string relatedContext = await BuildContextAsync(sourceText);
			Ixlerio.Editing.TextPosition insertPosition;
			if (hasSelection)
			{
				insertPosition = selection.End;
			}
			else
			{
				// Without a selection, the caret is moved to the note's end, and the insertion
				// point is then read back from Workspace.ActiveEditor's selection.
				context.MoveCaretToNoteEnd();
				insertPosition = Workspace.ActiveEditor.Selection.End;
			}
			// Collapsing the selection to the insertion point makes the following inserts add text
			// there instead of replacing a selected range.
			context.NoteEditor.SetSelection(insertPosition, insertPosition, false);
			bool inserted;
			// A short decoded separator goes in before the streamed reply, and the inserted flag
			// is not checked.
			context.NoteEditor.InsertText(Decode("øó", ""), out inserted, true);
			// The system prompt is concatenated from decoded fragments, with relatedContext
			// spliced into the middle.
			string systemPrompt = Decode("\u009A¥¤ø¾\u0094\u0088Ô\u009Am*pklO^@Z,=p#6\u0004\u0018S\u0012ääÿå½ÑØ×Ë³ç\u00ADº±\u0093\u0086\u0094\u008Ce(kmlBDU\u0018P(m=5\u0001\u0006\u001D\u0007\u0012àøöºÌÉÝÝÙ«¼¼ù\u008E\u0088\u009A\u0090\u008F*+VV\0iaa\u001C//03\u007F\u0012\u0005\u0011[òûÿúîÑ\u008CÜÈá¯º¿¹\u0081\u0087\u009B\u0097d{/buE_\u0012@/2i#9C\u0008\u0014\u001D\u0011¦ýæôÔÀÔÒÚå»º®\u0089È\u009B\u0099Ýqdv:T[JD\u0013N", "»|\u0008\u0083_") + Decode("Þ×/\u0003", "p+\u009F¸ÇY9+") + Decode("üÎÅÖþë\u0086±\u0085Ç\u009B\u0086\u0099v+epLK\u000EEN,<8<:F\u0014\u001B\u000E¢þùãö\u0085ØÖÂµè»¾¼\u0090Ë\u009B\u008A!aaurI[^\\4\"n:.C\u0019\u0004\u001B\u001Cïã÷ï\u008C\u0089àÛÛ¤¿¶ú\u0082\u0087\u0082\u0086\u0091`xv:NZ\u000FSE4*<=@\u0012\u001E\u001A\u0012£ãå´¿ÄÈÓÒ¬§¹¹¹Å\u009B\u009B\u009Fpl0cv@\u000CG_9<o:8\u0005\u001D\u0017\n\u00A0èèó°\u0083ËÂ\u0098Ö\u00A0í\u00AD´\u0097Î\u0082\u0092ÞebzoKGE^P\"l'2\u0004H\0\u0004\u0014ãâüøÌ\u0087ÚÝÓ¶\u00AD¹¬ÿ\u008F\u0083Ô\u009A#}pa?REUOb/522\u0016L\u0010\u0015éíýóóÐ\u008BÓ×¤ç\u00A0´¨\u0096\u0098\u0090\u0094,'y}uOO\u0011KK'4=5\u0005I\u0004\u0005\u000Bà¬çõ\u0081ÜÇÓ\u009D\u00AD¥»\u00AD\u0089\u0086\u0082Õ\u009Fkef|XS\0?", "ZñÝ~ET)") + Decode("mjc_", "þt\u0090<þAÔK\u0080") + Decode("`[\\X&&86:\u0015W~", "") + Decode("\n\u000ElS6j<-,\u0012M\u0006\u001Eñùÿùú\u0085ÉËÙ\u00AD½¼¿«\u0081\u0087\u008BÙhf/buA\u000BR", "\u0018Û\u0018\u001Bôà¬\u0006kÊÂ¼Ùe1µ") + relatedContext + Decode("", "bIE_a¸^") + Decode("²\u0086îÛÕ¶\u00A0¾¢»Å\u009B\u0081\u0093v`~p>RDVH$h;>8D\u001F\u0017\u0001ô§âðýÕÏÂ\u0098Ð\u00A0«øû\u0091\u0086Ð\u0083\u0096gy4oJL\u0010XL,+:4\0\u0004O\u0002\u0018üÿ²ÿÌÈÙÆ\u009C°§¾·«\u008E\u0081\u008DÛjdew?_BAIb,('?\u000B\u0008\u0016\u001E¡üêîé\u008A¡", "") + Decode("õÿ¢\u0082Ô\u0095l~1jzVHUOb(>.*\r\u0005\u001D\u001D¡üç÷é\u0084ÊÂÉ¥¦¼¦ü\u008A\u0084Ñ\u008Chb.fsVXR]\u001F2(,/Lc", "") + Decode("¹¶\u008F£", "§ò\u001BÞ+¾q\u0006") + Decode("lCN0$?y\r\u0006\u001C\u001E\u0018ìýÿ¸íÓÁÑÈøÃ", "") + Decode("²\u0086øÇÞâ½¸²þÆÌ\u0090\u0092c{qtj@^\u0013\\.$#9*\u0001\u000FR\u001Bù§ïµïÓËÒÝ\u009F²¢ô¿\u0087\u0087\u009F\u0083\u009B&l4SGHT^P\"`s-\t\r\u001D\u0013]§«åöÕËÊ\u0095Î¦º£½¬\u0083\u0083\u0080Ûbd1$w\u0017\u0013\u0018\u001Bajp 1\u0010\0\u0017Zóíÿäø×ÎÜÍà¦\u00A0õà\u008BØÏØaij5oL\n^V\u0011L", "\u0088Ðaä3Ü") + Decode("(,FiD\u0008[^Xdar:\u0008\u0006\u001C\u0014\u001F÷ïã¸ùÉÁØÔµ¬´÷¼\u009CÌ\u0092Úqyqt{\u0005J\\Ha=!9/\0\u000E\0\u001Cä§âüï×Ù\u009F²", "ÝMM\u008C\n;<") + Decode("ÄÐ¢\u008Dc-`sG\t\u001D\u0017]--!;\u0002\u001C\n\u0004]âäþõÏÐËÑ\u009C¡³ñ¹ÿ\u0095\u009D\u0095\u0098f*wwm\u0006N\\^!\"28&E\0\u001A\tõû¡\u009C", "¶\u001D9ÜÁúÃO\u0091@") + Decode("/)Ed{\u0005M\u0013T4%-3/D\r\u001D\u0015ìèùðø\u0083ÈÈ\u0098Þæ¾¤º\u0081\u008CÐ\u0091\u0091t-{iFLBRZe :)\u0015\u001BA|", "\u0005FÍèòíáV") + Decode("^ZÔûê¶éÌÙ×Üà¯·¥´\u0086\u0084\u0082Ø-*#5zLX\u0011Y\u001F.\"&2\u0018\u0006\u001E\u0003\u001Fé¬áïÍÍ\u0081¼", "") + Decode("ÂÖ¨vi3nIM\u000F\u0008\u001D'#3+\u0001\u0004\u001A\u0010\u000E£ìþôóÉÚÑßâ«©÷¿Å\u009F\u0083\u009Bal0qqW\u000CQV.+$'(\u000B\u001F\u0017\n®\u008D", "") + Decode("¢¶ÎÑÙÀÖµ©ªõ½Ã\u009D\u009E\u008Ad'y|hK\nP\u0018O'$&{\r\u000FP]^æäòèÀËÛÓÏ·ë´¶\u0092Ç\u0087\u0081\u009Dhbq9TBVA\u0010c9$;7F\u000C\u0007[¨àäöòÌÏ\u0099\u0094Ë", "û_¬\u0087%J9ÓæØ") + Decode("BV.ñùàöÕÉÊ\u0095Ýã½¾ª»Æ\u009A\u009D\u008Fk*p8oGDF\u001B-/p#)\nLYZâàîäüÇß×Ë³ç¨º®Ã\u0088\u009E\u0094d'zpdW\u0006\u0011KJ%%t:\u0011IZ]\u001Cêà÷°\u008B\u0086¥", "") + Decode("", "") + Decode("z~6\u0019\u0001\u0008îýáò½Å\u008BÅÖ²£î¢µ\u0097\u0082Ñ\u0099 wo|n\u0003EW\u0018_f/58\t\u001D\u0019\u0014\u0015¥ïûûÓÉÌÂØ¶¸ò¿\u008F\u0095Î\u009C\u0092hb||\0DAQYoj\"-<\u000EM\u0015\u0008¢éäÿ÷Ö\u008CÚÉá¡¡º´\u008A\u008EÒ\u009Anljv3.", "L1udyÚ") + Decode("wA.\0\u0004]çäöü\u0080ÅÂÚß¨¹ýø¯\u0093\u0099Ô\u008Fkxt}?F\rVZ!\"$>=\u000EL\u0010\u0012àúîõéÁÙÁ\u0099¯©î¡´\u0086\u0083\u0083Øop`5pJDT\u0018^$\"\">B\u001D\u0018\u0012^õíáûÆÚÎÆÕèë¦±\u0085Ç\u008D\u009A\u0092pn|m\0SA\u0015O68#7*\u0008\tT\u0012ì©ñ·ýÊÈÖ\u009A£¤\u00A0µ¶Ä\u0084\u009CÙu`j6qMEW\u0019\"\"\":+OJ\u0005\u0010\u001Aè\u00ADàóÐÌÕ\u0097Óª¾¶ú\u0081È\u008D\u0097\u009EnxzyJ\u0008L^\\6*1-\u0005\u0015\u001DU\u0013íªåðúÏß\u0094Ôµ§ð»·\u008B\u0089Ó\u0098ge\u007F`>QDV\u001A\"'!\"8\n\u001FR\rï§ýàîÑÅÄÖÛæ¤ºû\u0083É\u0093\u0098\u009Ac-vwMJ[\u00194", "^o\t\u0083ùõ6ë");
			// The user message is a decoded prefix followed by the chosen source text.
			string userMessage = Decode("\u001271\u0012\u0008\u001A\u000F¢ïÿå¾æÃÞÊ\u00AD\u00AD»¿²\u008AÑøó", "AT\u00883\t\u0008Ñ") + sourceText;
			float temperature = 0.7f;
			// The Gpt4o setting maps to the library constant Models.Gpt_4o, and every other
			// setting is resolved by AiClient.GetModelName.
			string modelName = AppSettings.Ai.Model == WelreLio.Common.AiModel.Gpt4o ? Models.Gpt_4o : AiClient.GetModelName(AppSettings.Ai.Model);
			// Streaming runs on the thread pool, and awaiting it keeps ExecuteAsync from
			// completing until the stream ends or throws.
			await Task.Run(async () =>
			{
				await foreach (string token in AiClient.StreamCompletionAsync(systemPrompt, userMessage, temperature, modelName))
				{
					// Cancellation is checked only after each token arrives, and it surfaces as an
					// OperationCanceledException out of Task.Run and ExecuteAsync.
					cancellationToken.ThrowIfCancellationRequested();
					// Post queues the insert without waiting, so inserts for the last tokens may
					// still be pending when the loop finishes.
					syncContext.Post(delegate
					{
						context.NoteEditor.InsertText(token, out bool tokenInserted, true);
					}, null);
				}
			});
		}
	}
}
