/*
 * Adds a note command that takes a free-form instruction from the user and streams an AI model's
 * reply into the note editor. Execute opens a prompt window at the mouse, and a non-blank entry
 * goes through OnPromptEntered to the base class's StartGeneration. RunAsync builds the request:
 * with a selection, the selected text is first analyzed and that analysis is spliced into the
 * system prompt; without one, a different system prompt is used. The prompt, label and name
 * strings are kept scrambled and are turned back into text by Unscramble each time they are used.
 */
#pragma warning disable IDE1006

namespace WelreLio.Desktop.AI {
	/// <summary>
	/// Identifies the command as Notes.CustomPrompt; the generation plumbing it calls
	/// (StartGeneration, CurrentContext, GenerationOptions, the undo context) comes from
	/// AiNoteCommandBase.
	/// </summary>
	[CommandId("Notes.CustomPrompt")]
	public class CustomPromptCommand : AiNoteCommandBase {

		/// <summary>
		/// Adds no condition of its own, so availability is whatever the base class decides.
		/// </summary>
		public override bool CanExecute(CommandContext context) {
			return base.CanExecute(context);
		}

		public override string GetLabel(CommandContext context) {
			// Checks the selection of the note pane's editor, not anything in the passed context,
			// to choose between two label texts.
			if (!NotesPane.Editor.Selection.HasText) {
				return WelreLio.Common.Strings.Translate(Unscramble("I~urGCP\u0015\u000C&$2-K/\u0006\tõçâÆïËÆÂÍ", "JåB\u0097Ñ\u0094"), 0, false);
			}
			return WelreLio.Common.Strings.Translate(Unscramble("", ""), 0, false);
		}

		public override string GetTooltip(CommandContext context) {
			if (!NotesPane.Editor.Selection.HasText) {
				// Uses the same selection test as GetLabel to pick one of two tooltip texts.
				return WelreLio.Common.Strings.Translate(Unscramble("tQ(!24\u0005F!\u0019\táø¼ÚÕÔÚÚÑ\u0093¸¾µ¯\u0092", ""), 1, false);
			}
			return WelreLio.Common.Strings.Translate(Unscramble("", ""), 1, false);
		}

		/// <summary>
		/// XORs each character with a mask built from the key and the character's position. XOR
		/// undoes itself, so the same call both scrambles and unscrambles. Only the first four key
		/// characters are read.
		/// </summary>
		private static string Unscramble(string text, string key) {
			// The four code points are added as ints and cast back to char, so a sum above 65535
			// wraps to 16 bits.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// Modulo binds tighter than XOR, so the mask is (seed + 7i) % 255, which falls in
				// 0..254 and leaves the upper byte of each character as it is. For example, with
				// seed 100 the character at index 3 is XORed with 121.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Unscrambled again on every read; nothing is cached.
		/// </summary>
		public override string DisplayName => Unscramble("ýª¡¾»\u008F\u008CÁ¸\u0092qi`4b]\\BR)\u001B 6\r\u0017\u001A", "\u0085©£ëÇûó\u008C¾");

		public override void Execute(NoteEditingContext context) {
			// OnPromptEntered is passed as the callback, so the entered text comes back through it
			// rather than as a return value.
			PromptInputWindow window = new PromptInputWindow(AppWindow.MainWidget, OnPromptEntered, Ixlerio.InputWindowStyle.MultiLine, 16d, "", WelreLio.Common.Strings.Translate(Unscramble("MyvrJK\u001Dy4;;904\u0019\u001D\u0014ðó\u00A0ÅðÂÉÔÐÐª©±©", "âOQ\u0085ÏS"), 0, false), 1024);
			Xwt.Point location = Xwt.Desktop.MouseLocation;
			// Subtracting half the width and height centers the window on the cursor. For example,
			// a 400-wide window with the mouse at X 900 gets its left edge at 700.
			location.X -= window.Width / 2.0;
			location.Y -= window.Height / 2.0;
			window.Location = location;
			window.Show();
		}

		public void OnPromptEntered(string prompt) {
			// Null, empty or whitespace-only input ends here, so nothing is sent to the model.
			if (string.IsNullOrWhiteSpace(prompt)) {
				return;
			}
			// Uses the base class's stored context and options, not anything captured when the
			// window was opened.
			StartGeneration(CurrentContext, prompt, GenerationOptions);
		}

		protected override async System.Threading.Tasks.Task RunAsync(NoteEditingContext context, string prompt, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext syncContext, WelreLio.Common.AiRequestOptions options = null) {
			string systemPrompt;
			string userPrompt;
			// The selection is read once up front; the text between its start and end is what gets
			// sent when HasText is true.
			Ixlerio.TextEditing.TextRange selection = context.Editor.Selection;
			bool hasSelection = context.Editor.Selection.HasText;
			string selectionText = context.Editor.Document.GetText(selection.Start, selection.End, false);
			// The undo group is opened before any streamed text is inserted.
			context.UndoManager.BeginGroup(context.UndoGroupName);
			string selectedText;
			string analysis;
			if (hasSelection) {
				selectedText = selectionText;
				// The analysis is awaited before the system prompt is built, because its result is
				// concatenated into the middle of that prompt.
				analysis = await AnalyzeTextAsync(selectedText);
				systemPrompt = Unscramble("\u007FBA\u001B#;5w?\u000BL\u0012\tòáüâüÊß\u0092Í¨¦ºõ´\u0086\u0086\u0081\u008B r}pnP\n\\YQ/=!7\u0003\u001D\u0015W\níéúè\u0081ÅÎÄÖ\u00A0¤¥·À\u0089\u0081\u0081\u0099w%2]o\u0007`zhc&494F\u0019\u001C\u001E¢ùâøóÕØ\u0093Õ³è¨£´\u0080\u008E\u009E\u0090om|6iLJF\u00199(;r*\u0006J\u0013\u001D\u001Aè\u00ADäéÍßÙÓÛ¡ì¤³\u0095\u0080Ï\u0082\u0092%x{\u007F\u0001]\\SOjA", "")
					+ Unscramble("", "Ä\u0099\\ô\u0097ªè")
					+ Unscramble("Tf}~&\u0003s^M\u001F1$87B\u000B\u0015W\u000E÷ãåóÅÍË\u0096Ê\u00AD¿ºù\u0081Ç\u008D\u0080\u008Fpd\u007F9PUAXL7j7*0\u000BM\u0015[÷úõå°\u0085õÜÏá¿¦º±Ä\u0086\u0093\u0097hxzz|PN\u0012M(\"''|\u000E\u000B\u0003\u0013\u001Béúú»ÌÆÄÒ\u009E¤¯°µ\u0093\u008C\u0086\u0098\u009A%x|:U@J_Od; 6\r\u0017\u001AY\\áïøöø\u0086ÞÁÉ§é¤¸þ\u0095\u009E\u0096\u0089g{fr>DBJ\u001A\u000C)==9\u000B\u001C\u001CYæèüøý×ÞØÖØèíÞ", "")
					+ Unscramble("qNG{", "")
					+ Unscramble("8óäðþÎÀÞÒÍÿÆ", ";\u001ADå\rÎ8(hÚ]")
					+ Unscramble("LH=\u0013\u000Eôäüý\u0080ÈÀÙÅã½¸¬·Æ\u0099\u009C\u009E#gpvvVXXZ6,4w*\0\u0014\u0007ZèüüóñÂ\u0085¸", "\u0097è\u009FAÔb")
					+ Unscramble("HL7\u0015¡æàâ½ÍÅÑÕµ£«õ½\u008D\u0093\u0085\u0090iii5yOYT\u0018V(m-4\u0017\u001BP\u0005\u001BöüüôÒÍ\u0083\u0096Î±¨ºù\u0081\u0094Î\u0095´ayw9IT\u000EAT&j<91\u000F\u001D\u0001\u0017ãýõó¾ÑÉËÎû¨ï¿³Ä\u0092\u009D\u008Cs(}snTD\\J%iD", "À|äC\u0013Ý\u0005²W)\u0097Bs")
					+ Unscramble("", "")
					+ analysis
					+ Unscramble("qsn", ">ª½¯\u000C")
					+ Unscramble("=:3/", "\"p\u008Eîª3µ\u0099")
					+ Unscramble("ÆùàîÎÅ\u008FÛÜ¶\u00A0¶¶\u0097\u0089Î\u0087\u0089hna#*", "")
					+ Unscramble("\u000B\raH'i$?;EOS\u0019ééý÷þÐÎÀ\u0099¦¨¢¹³\u0094\u008F\u0095Øb~.t<PZP[Zf9;{\u0006\u000C\u001E\u0018\nà¬òºéÍÎÒÔª¬þù\u0097\u008F\u008B\u0087\u0099$(2nORBQ\u001C1/!*:\u0015\u0008\u001A\u000F¢èþ·¢Í\u009D\u008D\u0096áëìöª\u008B\u009E\u009E\u009D!zjfoAXWW4g/;|_\u0002CF_çãð»ÑÆ\u0090ØÐëÆ", "")
					+ Unscramble("", "")
					+ Unscramble("", "fæù\u0096;ÚÓF")
					+ Unscramble("¼¸ÊÕÈ\u0094Úâ§¥º¼\u0080\u009EÓ\u009Cme|xi@H\u0013X8h.v.\u0014\n\u0011\u001C\u00A0ááç¼ÌØÕÝÍ£©ô·\u008B\u009A\u0084\u0084Ð\u000C", "âÃh\u0082Ú;\u009AñÐÑ}'")
					+ Unscramble("¿¹õÔË\u0095È«¸´½ÿ\u008E\u0094\u0084\u0093fdb82\u000B\0\u0014]-;p6~\r\u0003\u0001\u0013ûçáâüÈ\u008BÀÌ¬¢àß", "£b\u0083\t\u0011hû")
					+ Unscramble("\r\u0007{FYc>9=\u007FXM\u0017\u0013ãûñôêÀÞ\u0093Ü®¤£¹ª\u0081\u008FÒ\u009Bx(n6nTJQ\\`!!'|\u0001\u0006\u001E\u001B\u0014÷øûïÇÚ\u009E½", "Ã\u0088÷Û» À")
					+ Unscramble("\u0015\u001F\u00158&)\r\u001C\u001E\u0013^ä¬äõÓÌ\u008FÁÔ°£ò¸À\u0097\u008F\u009C\u008E$dt9\n\u0007M]]1+2,:\u0014\u001ET\u001Díû°þêÄÀÚÙá¼ª®©ÈË\u0081\u008Cb`/wn\u0004\u0001[M!+'6vM`", "\u008E\\¶\u0096Ü(")
					+ Unscramble("", "\u00A0?×\u0011Ù\u000Cá\u0094l\u0083mÃ¸")
					+ Unscramble(",(\\coVDGW$g/u+\u000C\u0018\u0015X\u0008ïùü»Ã\u0089ÀÖ×·ì¼¼Á\u009C\u0087\u0084\u0098`,9:B@ND\\'?7+\u0013G\u0008\u001A\u000E£ãåùóÏÎÝÁ§\u00ADðµ±\u0089\u0088Ó\u008Egqd;>VYPRa)<vwNA\u001B\ráëçö¼ÂÄÕ\u0098Ý©¡°ñÈÃÞý", "ýëý\u0019\u0086t^")
					+ Unscramble("%/EhVY]L.#n4|\u0014\u0005\u0003\u001C_ñäàó\u0082È\u0090Çß¬¾óµ\u0087È\u008FÖ\u009FdoxnHKD\u0016^,* 8\u0003\u0013\u000B\u0007\u000F£ìþê¿ÏÃØÒ¬¬ð´±\u0081\u0089ßÚq|s\u007F>D_\u0013Z5 &%}\r\u0018R\u0010îëçûù\u0083ÉÞÜÚ¦ãÞ", "Á\u000C\u0095¤íW7hôöØâ")
					+ Unscramble("R¦Ëûé\u0082ÊßÓÛå®¿µ\u0082\u0083\u009CÚÝuyg:U@]SXd+r;\u0001\u0004\u0005\u0001\u0015àá±û÷ÇßÕØ¶¬¢¤þ\u008A\u0082Ó\u008Ejlye>J[]\u001A-!!3}\u0005\t\u001D\u000Få§úýù\u0083ÚÐÊÞ¡¿µ«\u008AÅÐ\u0083\u0096c-wtL]UYJe8<z\u0012\u001D\u001D\u0004\u0012ñåö¹ÉÉ\u008EÔ\u009C\u00A0¥µ½ÿ\u0084\u0081\u009B\u0098h*~v?REQ\u001B. >2~\u0007\t\u001F\u0015ö¤¯âõÁÅ\u0092Í¨µ«°ü\u008E\u0085\u0083\u009D g.w}@AEQ\\-m73\u0003\u001B\u0011\u0014\nàþàºÎÆ\u008FÂÕ¡¢\u00A0ù\u008F\u0090\u0080Õ\u0090mew9BBBZKc>9=\u007F\u0005\u0002\u001A\u000Fççä·êÊ\u008CÀÏ³º\u00A0£³\u0080Ë\u009B\u0097!i/ur@N\u0012[,(->ri", "»]L\u001AúI2\u008F³");
				// The user message puts the user's instruction first, followed by the selected
				// text, with fixed fragments around each.
				userPrompt = Unscramble("", "")
					+ prompt
					+ Unscramble("5L", "c\u00146\u0091joà")
					+ Unscramble("¬¥¢\u009C", "")
					+ Unscramble("", "")
					+ selectedText
					+ Unscramble("\r\u0004", "ö¾\u0099·±È2Þ");
			} else {
				// Without a selection there is nothing to analyze, and the instruction alone
				// drives the request.
				analysis = null;
				systemPrompt = Unscramble("¤jy3{SM\u000FWSd*!*\t\u0014\u001A\u0014\u0012÷ªæðð\u0086ÅÑ×²ºð¢\u00AD\u0080\u009E\u0080Úcmt7}JBG_/<o\"2D\u001F\u001A\u001Céõ®øýÑÁÕ×È¨íº´\u0096\u008C\u0083ÙÞ_ba;U@\\[\u001E')s*\u0013\u0007\u0019\u001F\u0019áï²îÉÓÆ\u0095Ýã©¤««\u0089\u0080Ô\u008Bqe|hk\u0006KFT/i1w+\u0016\t\u0001T¡Ìà¶óËß\u0092Ë¥´¾º²\u0087Ê\u0086\u0091to.trZ^YQQ!m1#\u0016\u001B\u0011[^öåþêÍÑ\u008FÐÒ¨§½®À\u0093\u0086\u0090\u0095v+vpRBMAU,$\"w/\u0014\u0002\u0019\u000Bö§°ÓÑ\u0085âüîá¤ª·¶Ä\u009F\u009A\u009C!x}ypT_\u0012V2g) 5\u0007\u000F\u001D\u0011\u0011ãþ´ïÊÈÄ\u0097Çª¹ô¬\u0084È\u008D\u0093\u0098k,chN^FRX k%0\u0014\u000FN\u0001\u0013£þùý¿ÓÞÑÉìÃ", "l\u0014X%ï")
					+ Unscramble("Ö.'\u001B", "5\u0001\u0012³e78/")
					+ Unscramble("", "")
					+ Unscramble("\u0083\u0095é°¯ñ¬·\u0083Í×Û`bpj~EYQIb/?;2\n\u001B\u0016\u001E¡êö¶ü\u0084ØÂØ£¢î¡³Ã\u008E\u0094\u0096osk5}\u0003bTY[/#3wB\u001E\u0018\u0012\u000Cà¬°ºÖÇÚÚÙä¹·©\u0092\u0082\u009D\u0090\u0092p+sw\0\u001BF\u0004\u0002ojr{\u007F\u0011\u0002\u0001\u0017æ©âòî×ÉÀß¯¼ï·³Ä×\u009AË?(nxy\u0004X]\u0019/)`_", "Ô?°é\u0085å÷öwC\u001B\u0019ép\t+;")
					+ Unscramble("\r\u0007{FYc>9=\u007FLM\u0017\u0013ãûñôêÀÞ\u0093Ü®¤£¹ª\u0081\u008FÒ\u009Bx(n6nTJQ\\`!!'|\u0016\u0004\u001E\n\u001Bãÿñÿ\u0082ÅÙÄÊ¶âÙ", "¢]µja|")
					+ Unscramble("îê\u0084«ºÆ\u0099\u009C\u009E#'1{wG_UX6,\"w8\n\0\u001F\u0015öíë¶ÿÝ\u008BÓ\u0099³·¯¶¹Ã\u008C\u009E\u008A dfp\u007FHH^@\u001F*$'/\u0011Gz", "õ\u0014\u0010©")
					+ Unscramble("", "")
					+ Unscramble("", "")
					+ Unscramble("", "")
					+ Unscramble("\n\u000EfI18>-1\u0002M\u0015[õæâó¾ÒÅÇÒá©ï¦¼\u008D\u0099Ò\u0096g(%6~LJ@X#3+'/C\u000C\u001E\n_ïùõ÷ËÊ\u0090ÃÛ½¸ÿú\u0092\u009D\u008C\u009EÝd\u007F30H\\NZT'a|S", "V¬ï4\u00026{")
					+ Unscramble("", "Ø\u0088«µm")
					+ Unscramble("ÏÉ£\u0082\u008CtbauF\tQ\u0017I*>7z\u0016\u0001\u001B\u001E]å«âøÉÕ\u008EÚÚã¾¹ªº\u0083ÍÞÛ`bpj~EYQI1i68,E\u0005\u0007\u001BíáìÿçÁÏ\u0092Û¯«ªõ¨\u0086\u0092\u0085Ô t{vt\u0003KB\u0018\u0015lg=/\u0003\u0005\u0019\u0014^äâ÷ºÃÇÃÒ\u0097îáüÓ", "\n\u0002'¯\u001A")
					+ Unscramble("Ð%_fhSGZXYd*r.\u000F\u0015\nU\u000Bêþù¸þ\u0086ÝÕÒ°é¿±þ\u0085Ì\u0091\u009Babd~}N\u000CPR :.5)\u0001\u0019\u0001YæèüµõÍÆØÖÚæ®»¿\u0087ÅÐ\u0084\u008Bee4zQ\tPCV,?s3\u0012H\u0006\u0018\u0011íå÷¹ÃÈÊÐÜíÀ", "~ê\u008A\nÙdd$\u001Du")
					+ Unscramble("{}\"\u0004\0Yãèêð¼ÁÆÞÛÔµáô«\u0097\u009DÐ\u0083\u0096thq;B\tRV].8:9\nH\u000C\u001E\u001CöêñíÅÕÝ\u0095Ó\u00ADê¥°º\u008F\u009FÔ\u0094td1tvHH\u0014Z &&2~\u0011\u0004\u0016Zñéý÷úÖÊÂÑìçº½¹Ã\u0089\u009E\u0096tb`a<WE\u0011KJ4?;.\u000C\rP\u001E\u0010¥í³ùÎÌÊ\u0096ß¨¤±²À\u0088\u0080Õ\u0088ln2uIIK\u0015^&&>/sF\u0019\u001C\u001Eì©äÿìÀÉ\u0093×®ºªö½Ä\u0089\u0093\u009Aj|fuv\u0004HZX2&-!9\u0011\u0019Q\u0017\u0011¦ùüþËÛ\u0090ØÉ«ì¿³\u008F\u008DÏ\u0094\u0098icd:U@J\u0016^+%&<\u000E\u0013N\u0001\u0013£ùäêíÉØÚßâ\u00A0¾÷¿Å\u008F\u009C\u009Eg)r{qFG\u001D0", "\u0085n\tY{h");
				// A fixed prefix is placed in front of the raw instruction.
				userPrompt = Unscramble("1\u001A\0\u001B\rð±²\u0093ª", "") + prompt;
			}
			// The same temperature is used for both branches.
			float temperature = 0.7f;
			// OpenAI is pinned to the Gpt_4o model; every other provider gets whatever AiService
			// reports as its default.
			string model = AppSettings.AI.Provider == WelreLio.Common.AiProvider.OpenAI ? OpenAI.ObjectModels.Models.Gpt_4o : AiService.GetDefaultModel(AppSettings.AI.Provider);
			// If the line where the note pane's selection starts is blank, insertion switches to
			// new-paragraph mode before streaming begins.
			if (NotesPane.Editor.Document.IsBlankLine(NotesPane.Editor.Selection.Start.Line))
			{
				NotesPane.Editor.SetInsertionMode(Ixlerio.InsertionMode.NewParagraph);
			}
			// Streaming runs on a thread-pool task, and the outer await completes only after the
			// whole stream has been consumed or has thrown.
			await System.Threading.Tasks.Task.Run(async delegate
			{
				// Because of await using, the enumerator is disposed on every exit from the loop,
				// including a cancellation exception.
				await using global::System.Collections.Generic.IAsyncEnumerator<string> enumerator = AiService.StreamCompletion(systemPrompt, userPrompt, temperature, model).GetAsyncEnumerator();
				while (await enumerator.MoveNextAsync())
				{
					string chunk = enumerator.Current;
					// Cancellation is checked after each chunk arrives but before it is posted, so
					// a chunk received after cancellation is dropped and
					// OperationCanceledException leaves RunAsync.
					cancellationToken.ThrowIfCancellationRequested();
					// Editor changes are posted to the captured synchronization context instead of
					// being made from the worker thread. Because chunk is declared inside the
					// loop, each queued callback keeps its own piece of text.
					syncContext.Post(state => context.Editor.InsertText(chunk, out _, true), null);
				}
			});
		}
	}
}
