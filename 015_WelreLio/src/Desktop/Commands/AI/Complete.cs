/*
 * Streams an AI-written continuation into a thought's note. CanExecute gates the command on the
 * active thought's note text, and Execute hands the work to the base class's StartJob with
 * RunAsync. In GenerateAsync the source text depends on whether a note is active: the surrounding
 * context text if one is, the note's own text if not. That text goes into both prompts, the target
 * note is opened and primed, and chat chunks are streamed on a worker thread. Each chunk is posted
 * to the UI context for insertion, and Decode rebuilds every stored literal at runtime.
 */
using System.Threading;
using System.Threading.Tasks;
using Ixlerio.Model;
using WelreLio.Common;
using WelreLio.Common.Ai;
using WelreLio.Desktop;
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop.Commands.AI
{
	[Command("Notes.Complete")]
	public class Complete : AiCommandBase
	{
		/// <summary>
		/// The base checks must pass, and the active thought's note must hold non-whitespace text,
		/// so an empty, null or blank note disables the command.
		/// </summary>
		public override bool CanExecute(CommandContext context)
		{
			return base.CanExecute(context) && !string.IsNullOrWhiteSpace(Services.Notes.GetText(App.Brain.ActiveThought));
		}

		/// <summary>
		/// The hint branches on IsNoteActive alone, and both branches pass the same extra arguments
		/// to Localization.GetText.
		/// </summary>
		public override string GetHint(CommandContext context)
		{
			return !App.Desktop.Selection.IsNoteActive
				? Localization.GetText(Decode("×ôÏÄÑÙÚë\u0082¼®\u0084\u009BÁµ\u0092h|\u007F\u007FUMaYI!", "«\u000B\u009CAc\u008AõM+úÇ)"), 0, false)
				: Localization.GetText("Going for the note?\nHold down the CTRL button when clicking to anchor the Plugin box so it doesn't close", 0, false);
		}

		/// <summary>
		/// Chosen on the same IsNoteActive test as the hint, but with 1 as the second GetText
		/// argument instead of 0.
		/// </summary>
		public override string GetProgressText(CommandContext context)
		{
			return !App.Desktop.Selection.IsNoteActive
				? Localization.GetText(Decode("¯\u009C\u0097oh~s0kCG_2f\u000C90\u0014\u0007\u0017\råÉááù", "S2¹\u00AD\u001B7\u0086\u0010X"), 1, false)
				: Localization.GetText(Decode("LypIJ\\]n\t!!9\u0010D2\u0017\u0012öáñïÇúÕÛÛ¦¸ºµ\u008F", "yyÝ>íX\u0006:i×"), 1, false);
		}

		public override string Title
		{
			get { return Decode("áÆÝÚß«¨ý\u0094\u008E\u009C\u008A\u0085ÓFc~jMM[Ss+?7", "Ë}6#Ø6\u00922«]r\u0083"); }
		}

		/// <summary>
		/// Nothing is generated here; StartJob receives the job, a null second argument and
		/// RunAsync as the routine to run.
		/// </summary>
		public override void Execute(CommandJob job)
		{
			StartJob(job, null, RunAsync);
		}

		/// <summary>
		/// Only the first four key characters matter: their sum is the seed. Each character is
		/// XORed with (seed + 7·i) % 255, so masks fall in 0..254. With seed 100, i = 3 gives mask
		/// 121; with seed 250, i = 1 gives 257 % 255 = 2. Applying the same key twice restores the
		/// input, because XOR undoes itself.
		/// </summary>
		private static string Decode(string data, string key)
		{
			// The cast to char wraps the sum modulo 65536 before it is used as the seed.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				int mask = (seed + i * 7) % 255;
				chars[i] = (char)(chars[i] ^ mask);
			}
			return new string(chars);
		}

		protected override async Task GenerateAsync(
				CommandJob job,
				string input,
				CancellationToken cancellationToken,
				SynchronizationContext uiContext,
				ThoughtRequest request = null)
		{
			Selection selection = job.Desktop.Selection;
			// noteMode is captured before ActivateThought can run, so the branch chosen below
			// cannot change partway through.
			bool noteMode = job.Desktop.Selection.IsNoteActive;

			// Both texts are built, but only one is used: context text when a note is active, the
			// note's text otherwise.
			string contextText = job.Desktop.Context.BuildText(selection.BrainId, selection.Thought, false);
			string noteText = job.Notes.GetText(job.ActiveThought);
			string sourceText = noteMode ? contextText : noteText;

			// The result is spliced into the middle of the system prompt, after the leading
			// instruction pieces.
			string wholeNoteText = await GetWholeNoteStructureFromContext(sourceText);

			ThoughtKey id;
			if (noteMode)
			{
				id = selection.Thought;
			}
			else
			{
				// The id is read from App.Desktop.Selection after ActivateThought, so it reflects
				// whatever selection that call leaves.
				job.ActivateThought();
				id = App.Desktop.Selection.Thought;
			}
			job.Desktop.OpenNote(id, id, false);
			// The decoded prefix is written before streaming starts, so every streamed chunk lands
			// after it.
			job.Desktop.InsertNoteText(Decode("LG", "\u00911×«È6iîÅ"), out bool started, true);

			string systemPrompt =
				Decode("ýÄÇ\u0099¡µ«õ½\u008DÊ\u0090\u008Bsn}a}M^\u0011LW'9t3\u0007\u0005\0\u0004^ðÿöèÒ\u0088ÌÙÐ´§·\u00AD\u0085È\u008B\u008D\u008Ceev9OI\u000E\\R %<(3\u0003\u0019\u0011[ïèâüúÊÛÝ\u009A¯§»³®ÊË¶¶!F@B=HNSR`3&0|\u0013\u0018\u001E\u0015\u000Fò\u00ADûé\u0082ÎÅÞÚ\u00A0\u00A0º´\u0084\u009BÏ\u0082\u0095dx3cN]\u0008@Xd)7<\u000EG\u001E\u0007\u0013õãõýû\u0086ÚÝÏªé¤¸þ\u0091\u0084\u0096Úwzue0/", "ê\u0004\u007F6±ò¾ ìkÛü")
				+ Decode("\u001A\u0013hF", ".Ó;ùèã\u001D")
				+ Decode("åÙÌ\u00AD÷ô\u008F\u008A\u008CÐ\u0082\u008Dc\u007F4lKE\\\u0017N7#%3\u0005\rO\u000F\u0012ñ«åðÔÏ\u008EÁÙ»¾ñ¬·\u0087\u0099Ô\u0092p*xv|I@DW'=5w1\u0017L\0\u000FâëæøþÐ\u0085\u0092é¬¢¯¦¹Ã\u0089\u009E\u0095pkkay\u0003EC\u0018Z>=55\u0006I\u0005\u0007\u0011ë¬úî\u008D\u0088ÍÓÚ\u00AD¥¼°\u008E\u0080Î\u0082\u0094ayw9TOK\u0015H&2%x3\u0003\u000C\u0002\u001Eñ©ÿñø\u0089\u008CÒÉá¡©ö¤\u008B\u009EÕ\u008Bd(lysPB\\L)))u(\u000B\u000FQ\u0017\rïêýõÃÅ\u0090ÃÖª¹´²\u0095È\u0086\u0098Ýd,d{X\u0008[^\\0k4<\u0005\u000B\u001DU\u001FìâôêúÈÙ\u0094Ú¬\u00ADð¹¿\u0091\u0099\u0081\u009Bn%0`vL@V\u001A2<./4\n\u000CR\ròòëµèÌ\u008AÅÐÚæ¤º²\u0096\u0080\u0091\u009BÞebzoGQD\u00194", "")
				+ Decode("^W¬\u0082", "")
				+ Decode("KfsEMC_S!8hS", "\u0013r\u008Föâ\\5")
				+ Decode("°\u0084òÝÌàª»¦¨Ã\u0098\u0094\u008Bph`q<FRRTJ5$\">\u000E\u0010P\u001E\u0010¥øûÿ\u0081È", "\u0005¨ôú\nÇqu\u0004s\u001B")
				+ wholeNoteText
				+ Decode("", "")
				+ Decode("", "©/#,Ì'ë\u001E")
				+ Decode("íç\u008Aºü\u008D\u0085\u0085Ørb~p}W\nPVF2%=5\u0005I\u0004\u001F\u001Fñ¬òêÑÍÎÄÎä¢¼ù\u0094\u008F\u008BÕ\u008Fk~`zE\u0007ZPD7d[", "ù\u009Fë;¿K%÷")
				+ Decode("7\u000C\u0005%", "")
				+ Decode("", "|\u0084Î#|")
				+ Decode("\u001C\u0018j5(t/\n\u000CPT^æäòèÀËÛÓÏä\u00AD½µ\u008C\u0088\u0099\u0090\u0098$ik9A\u0007]E] /q,0F\t\u0011\u0015íýõ·ÿ\u0085äÖÛ¥¡¡±ñÄ\u009C\u009A\u009Csm/5=SDGU$g<0,\u0011\u000F\u0002\u001D\u0011ò\u00ADõõ\u0082\u0095Ø\u0086\u0080éìðùÁ\u009F\u0080\u0083\u0091a,a\u007FQZJEX*?r8\u000EGR\u001DN½ªðöû\u0086ÞÛ\u009B\u00AD§þÝ", "{Fj\u0005pRÐð\u0017Ô")
				+ Decode("ª®ÀïÆ\u008AÅÐÚæçô¸\u008A\u0088\u0082\u0096\u009Drhf;DF\\[Q2)7z\u0003\u0011O\u0017]÷ûóúÅ\u0087ÈÚÎã¿¿·\u00AD\u0082\u0088\u0086\u009Eg*}qlR^\u001A1", "")
				+ Decode("", "\u0097êç±t²\u00AD«")
				+ Decode("", "ò\u00186h")
				+ Decode("ÊÎ\u00A0\u008Fa+fqRBK\u0015T::9=1\u0015MYV¯©öøì\u0085Í\u0093Ò®º¦¬²\u008A\u009F\u0093\u0095!zzzx\n!", "\u0085örø\nÖ»\"\u0087O*è")
				+ Decode("", "Çëf %")
				+ Decode("\u0003\u0015o68#7*\u0008\tT\u001A¢þÿåú\u0085ÛÚÎ©è®ö\u00AD\u0085\u0082\u0080Ùnn/<=GCSK!$:0.\u0010J\u0017\u0017\r¦äàúÎÀÓ\u0097Ê\u00A0´§öÁ\u009B\u009A\u0095\u0095%m`:\u000BA[WQ-(xwj", "VT\u0095íþ`Dré^")
				+ Decode("1\u0003yDJM)8:?B\u0008P\0\u0011÷è³íÈÜÇ\u0096Üä»³°\u0092Ç\u0081\u0093Üp|}9\n\u0007M]]1+2,:\u0014\u001ET\u001Díû°õñÉÈ\u0093Î¤°»úý\u0097\u009E\u0091\u0091!i|67\u000EI]U$md{V", "üÕ×qû0")
				+ Decode("", "·k\u000B\u009Aå8ä»")
				+ Decode("\n\u000EfI18>-1\u0002M\u0015[õæâó¾ÒÅÇÒá©ï¦¼\u008D\u0099Ò\u0096g(o6\u007FEHYM)$%u?\u000B\u000B\u0003\u0019\u001Còèæè\u0082ÏßÅ\u009E¬¢¿³\u008F\u008DÏ\u0095\u0092ai?:R]L^\u001D%8r9\u0014\u000F\u0007\u0006\\êù±ññÊÄÚÞâª¿³»\u0085Âù", "GèÔ\"dËÑ)sÍ\u001EC®²-")
				+ Decode("Ö#L~j?EBP^b+<8=\u000E\u001F_Zñýû¶éÌÙ×Üà§î·½\u0080\u0081\u0085\u0091cl.vtBXP[K#?'{\r\u0007P\u0003\u0016àåáºÎßÁ\u0096Ñ\u00AD¥·ù\u0081\u0085\u0081\u0083\u0099$\u007Fz|\0WOG]$80(7JM\0\u0013ç©óøðÑÉÝÎá¼\u00A0ö®\u0091\u0099\u0080\u0096tfk6tJ\u000BS\u0019#(*0|\u0001\u0006\u001E\u001B\u0014¦âú»ÖÁÕ\u0097Ò¬¢¶ú\u0083\u008D\u0083\u0099\u008A),grDF\u000FBU6.7y\r\u0008\u001C\u0010\\ãªóùüÍÙÝØ©é³¿¿\u0097\u008D\u0090\u008Eg{c7qK\u000CGR$!=v2\u0013\u0005R\u0015ééëµþÆÆÞÏ\u009F²¥±û\u0081\u0086\u009E\u0083\u009Bhy4oM\tCBL7#&4\u0005H\u0006\u0018]å«ñöÄÂ\u008E×Ð¬©ºöÕ", "ú¶zÏ\u0093\u008A;ü");

			// The model gets the same sourceText here that fed wholeNoteText, after a decoded
			// lead-in.
			string userPrompt = Decode("RwqRHZOb/?%~&\u0003\u001E\nííûÿòÊ\u0091¸³", "ª\u0084zgöà^}ûÁ") + sourceText;

			float temperature = 0.7f;

			// The Premium tier is pinned to a fixed model constant, and every other tier is
			// resolved by AiClient.GetModelName.
			string model = AiSettings.Current.ModelTier == AiModelTier.Premium
				? OpenAI.ObjectModels.Models.Gpt_4o
				: AiClient.GetModelName(AiSettings.Current.ModelTier);

			// Task.Run keeps the streaming loop off the calling thread, and UI edits happen only
			// through uiContext.Post.
			await Task.Run(
				async delegate
					{
						await foreach (string partialResponse in AiClient.StreamChatAsync(systemPrompt, userPrompt, temperature, model))
						{
							// Cancellation is checked after each chunk arrives and before it is
							// posted. A cancel throws out of GenerateAsync, and chunks already
							// posted stay in the note.
							cancellationToken.ThrowIfCancellationRequested();
							// Post is asynchronous, so the loop does not wait for the insertion.
							// Each iteration captures its own partialResponse, so every posted
							// delegate inserts its own chunk.
							uiContext.Post(_ => job.Desktop.InsertNoteText(partialResponse, out bool appended, true), null);
						}
					});
		}
	}
}
