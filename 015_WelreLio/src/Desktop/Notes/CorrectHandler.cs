/*
 * Corrects note text with an AI model and streams the result back into the notes pane. CanExecute
 * requires the base check and non-blank text in the active note, and the title and content strings
 * change with whether text is selected. HandleNoteAsync picks the selection or the whole note,
 * snapshots it, and builds the prompts around that text and the snapshot id. It then streams
 * completion chunks on a worker thread and posts each one to the given synchronization context for
 * insertion.
 */
namespace WelreLio.Desktop.Notes
{
	[Marker("Notes.Correct")]
	public class CorrectHandler : BaseNoteHandler
	{
		/// <summary>
		/// The note text comes from Workspace.CurrentContext.ActiveThought, not from the passed
		/// context; null, empty or whitespace-only text disables the command.
		/// </summary>
		public override bool CanExecute(NoteContext context)
		{
			return base.CanExecute(context) && !string.IsNullOrWhiteSpace(ActionContext.NoteStore.GetNoteText(Workspace.CurrentContext.ActiveThought));
		}

		/// <summary>
		/// Both title strings pass 0 to GetText, while the content strings below pass 1.
		/// </summary>
		public override string NoteTitleToAddOrEdit(NoteContext context)
		{
			if (!Workspace.NotesPane.Selection.HasSelection)
			{
				return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("RwrKLZ_l\u0007?#;\u0016B0\u0015óúêõéêÄÆÜ", ""), 0, false);
			}

			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÔñÈÁÒÔ¥æ\u0081¹©\u0081\u0098Üºnz}s~PxWU%$:<3\r", "gg\u0003Å7%ns<"), 0, false);
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, so the key needs at least four.
		/// Each character is XORed with (seed + 7i) mod 255; for example, a seed of 300 gives masks
		/// 45, 52 and 59 for positions 0, 1 and 2. Applying the same key twice restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The % binds tighter than ^, so only the mask is reduced mod 255 before the XOR.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		public override string NoteContentToAddOrEdit(NoteContext context)
		{
			if (!Workspace.NotesPane.Selection.HasSelection)
			{
				return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "òÌ8ä²\u008F\u0016ù÷&À$Èí$;à\u001E"), 1, false);
			}

			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ýª¡¾»\u008F\u008CÁ¸\u0092qi`4bG]DX'?\u0001<\u000C\u0002\r\u0001\u0015ìä", "%\u0099Ý\"ë\u0099ä4Éç\u009BåU\u001BÐjÒ"), 1, false);
		}

		/// <summary>
		/// The button text is decoded directly and is not passed through Localization.GetText like
		/// the title and content.
		/// </summary>
		public override string ButtonTextToAddOrEdit
		{
			get
			{
				return Decode("ÎûöÏÈÞÓ\u0090\u008B£§¿\u0092Æ¬\u0099\u008FwipnoG[S", "¨O\u0084\u00118°\"H\u0087{ºþú");
			}
		}

		/// <summary>
		/// The context argument is ignored; the handler's own ActionContext and Cancellation are
		/// passed on.
		/// </summary>
		public override void OnExecute(NoteActionContext context)
		{
			RunHandler(ActionContext, null, Cancellation);
		}

		protected override async System.Threading.Tasks.Task HandleNoteAsync(NoteActionContext context, string selection, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext syncContext, WelreLio.Common.NoteNodeContext nodeContext = null)
		{
			Ixlerio.Editing.TextSelection textSelection = context.Pane.Selection;
			bool hasSelection = context.Pane.Selection.HasSelection;
			// The selected range is read even without a selection; hasSelection decides whether
			// that text or the full note is used.
			string selectedText = context.Pane.Editor.GetText(textSelection.Start, textSelection.End, false);
			string noteText = context.NoteStore.GetNoteText(context.ActiveThought);
			string textToCorrect = hasSelection ? selectedText : noteText;
			// The snapshot is taken before the selection is changed, and its id is placed in the
			// system prompt.
			string snapshotId = await CreateSnapshotAsync(textToCorrect);
			// With no selection, the whole note is selected so the edited range matches the text
			// sent for correction.
			if (!hasSelection)
			{
				context.SelectAllNoteText();
			}

			// This check uses Workspace.NotesPane rather than context.Pane.
			if (Workspace.NotesPane.Editor.IsEmptyLine(Workspace.NotesPane.Selection.Start.Line))
			{
				Workspace.NotesPane.MoveCaret(Ixlerio.CaretMove.LineEnd);
			}

			// The system prompt is a concatenation of decoded fragments with snapshotId inserted
			// between them.
			string systemPrompt = Decode("Íô×\u0089ÑÅÛå\u00AD½ú\u0080\u009B\u009C\u009F\u008Eqm}n\u0001\\GWId#75\u0010\u0014N\0\u000Fæøâ¸üÉßÆÞ¡½ð¤®\u0080\u0080\u009F\u0093ln0vpA\u000CTH %\"7/D\u0002\u001CYôïëüî\u0083ÇÐÊÔ¢¢£µÂ\u0087\u009F\u0083\u009Bu#4;ff\u0010yq\u0011l??\0\u0003O\u0002\u0015á«âëÏÊÞÁ\u009C¬¸ñ¿ª\u008F\u0089\u0091\u0097jdtk?REUOb0?\"y\u0013\tS\u0018äíá¶íÖÄÄÐ¤¢ªõ«\u008A\u009E\u0099Øth.atF\nDKZ4c^", "ËÍ\u0087séYÆi\"\"äÄÞ\u0016") + Decode("ÉÆßó", "ñ\u001Fãïlk") + Decode("(âùú¢¿òÅÑ\u009B·ºµ¥þ\u0092\u0085\u009F\u0096\"ybxhLHV\u001A8':v*\r\u001F\u001AYóèãð¼×ÏÉÌ\u0093æ¬º¿Â\u0090\u009F\u0082Þqdxw\u0002J_EL /'u\u0008\u0005\u001F\u0004\u0012òî²íÈÂ\u008EÆÌ¦¦½±±\u0081Í\u0095\u0095g*vj~K@UIb >w7\u0011By", "¢°¡\u0087Ri\r\t§b\u001CFGEP") + Decode("áþ÷ë", "") + Decode("±\u0088lhvvHFJE\u0007N", "Õ¿\u001AGé\u000B7 \u0013%\u0081âr") + Decode("6\u0002p_B\u001E(9 .A\u001A\n\u0005\rëåö¹ÅßÍÙÉ°£§½³\u009FÍ\u009D\u0095#~y}?F", "\u000F`Hc8Ø³-çUr") + snapshotId + Decode("", "êçÚ\u000CÈnäDùI«") + Decode("", "hW)¿×") + Decode("", "") + Decode("ÇþáíÏÊ\u008EØÝ±¡µ·¨\u0088Í\u0086\u008Eoob\"\u0015", "Ë>Ò§ºØPS>S°") + Decode("\u0003\u0015i0/q,7\u0003MW[ááñåÿÆØÖÈá®\u00A0º±\u008B\u009C\u0097\u009D!jv6|\u0004XBX#\"n!3C\u000E\u0014\u0016\u0010òè´ú\u0082áÕÖÚ¬¢´öÁ\u009F\u0087\u0093\u008F`,0:VGZZYd97)\u0012\u0002\u001D\u0010\u0012÷ªðö¿\u009AÅ\u0085\u0085îéóôþ\u0092\u0083\u0086\u0096f)brnWI@_/<o73DW\u001AK¾§ïûø\u0083ÙÞ\u0098Ð¨ãÞ", ".xÁÅ¬ä«~\u0013g") + Decode("\u0085\u008FãÎ¡ë¦±\u0085ÇÄÕ\u009Flj`xCSKG\u001C%%=40\u0011\u0008\u0010[àð°ö¾ÖÜÒÙ¤è©¹¯Ä\u009E\u009C\u0096sljdx@\u000B^P33={V", "¶ñS¬\u0004¾yj\u008D") + Decode("\u001D\u0017k6)s.\t\rO[]çãóëÁÄÚÐÎã¬¾´³\u0089\u009A\u0091\u009F#hh8~\u0006^DZ!,p11\u0017L\u0010\u0012äëäôòÜ\u008BÞÐ³³½ûÖ", "Ö¶<ffÑé") + Decode("", "EÞZ6µGý") + Decode("P¤Þáü\u0080ÓÆÇÙ¦ê¹¡¯\u008E\u0088\u009A\u0088#'<5?@BF\u001B#i88,\u000C\u0016\u001C\u0014õéã¶ïÑÇ×\u0097Ê", "") + Decode("\t\u000BgJ%g:=9CTQ\u001B\u0017çÿõøÖÌÂ\u0097Øª\u00A0¿µ\u0096\u008D\u008BÖ\u009F|,r:RXNUXd-=+@\u0005\u0002\u001A\u001Fèûä÷ëÃÞ\u009A±", "") + Decode("", "") + Decode("eo\u0005(\u0016\u0019\u001D\u000Cîã®ô¼ÔÅÃÜ\u009F±¤\u00A0³Â\u0088Ð\u0087\u009Fo\u007F4tD\tD@Qefs9\t\t\u001D\u0017\u001Eðîàê\u0080ÁÁÇ\u009C¡¥½¼ÿ\u0092\u0088\u008C\u008F/*bm|N\rUHbcz51\t\u0008YP¯\u0082", ")Ç§¯gÄÔåÚØÆ") + Decode("P¤ØçëÒÈÛÛØã«ñ¯°\u0094\u0089Ô\u008Cj~y8~\u0006]UR0i?1~\u0011\u0004\u0001\u001Fä¨¥¶þÌÊÀØ£³«§¯Ã\u008C\u009E\u008A nztpJIXBZ\"m64\u000E\rP\u0003\u001Býø¿ºÒÝÌÞ\u009D¥¸òóÊÍ\u0087\u0081\u009Dhbq9AIJ\u0015^,&5ruLC~", "Îm«\u0095§z\u0005\u0011{Ô×³#") + Decode("·\u0081ûÚÄÏ«¾¼½À\u0086Î\u0082\u0093vo2nISF\u0015]c:01-F\u0002\u0012[â©òöýÎØÚÙªè¬¾¼\u0096\u008A\u0091\u008Ddz|6{KY\u0012P.+';9C\t\u001E\u001C\u001Aª\u00ADçîÁÁ\u0090ÖÍå¬§²\u0088\u009BÏ\u009F\u008E%e}vHFJ\u0016^+/79Nm", "\u0008¦uv?%\u0081") + Decode("@T=íû°ôñÁÉ\u0093Ø\u00AD§¬½®ÈË\u0082\u008Cu({~oAN\u0012Y`%/67\u0017\u0003\u0012\u0013_ååõéÃÊÄÒÌ¶ì¼´Á\u009C\u0087\u0093\u0094w,|mO\u0008C_S!k3;\u000F\u0011\u000BU\u0008ëï±èþÔÌÓÉ£¹¸ûþ\u0091\u0084\u0096Úaf~c{KX\u0013N.h<#/\u0016\u0004\u0007\u0017ä§çû¼Â\u008AÒ×Û£í¶·\u008D\u008A\u009B×\u0091h-`sG\t\\^P l1?\r\u0007\u0018Z]ðã÷÷\u0080ÓÆÇÙ¦ê¼·\u00AD\u0083Í\u0094ÛakrskON_\u001B!!1%?\u0006\u0018\u0016\u0008ò¨àø½ÐÃ×Ð²ç¡¢²Ã\u0086\u0098\u0096e'lppL]\u0011LW#m74\u000C\u001D\u0015\u0019\n¥øüºÒÝÝÄÒ±¥¶ù\u0089\u0089Î\u0094Ügdv|\0EBZ_(d[", "");
			// The user prompt is the text to correct, wrapped by two decoded pieces.
			string userPrompt = Decode("Üêîé\u0084ßÝ\u0099£¨¼§¹\u0080\u009EËò\n", "5\u001AÒfu=") + textToCorrect + Decode("N", "à2ÜT");
			float temperature = 0.7f;
			// Gpt4o maps to the OpenAI library's model constant; every other setting is resolved
			// through AIClient.GetModelName.
			string model = AISettings.Default.Model == WelreLio.Common.AIOptions.ModelKind.Gpt4o ? OpenAI.ObjectModels.Models.Gpt_4o : AIClient.GetModelName(AISettings.Default.Model);
			// The stream runs on the thread pool, and the outer await means the handler finishes
			// only after the last chunk has been read.
			await System.Threading.Tasks.Task.Run(new System.Func<System.Threading.Tasks.Task>(async () =>
			{
				// The enumerator gets a default token, so cancellation is only noticed between
				// chunks, at the check below.
				System.Collections.Generic.IAsyncEnumerator<string> chunks = AIClient.StreamCompletion(systemPrompt, userPrompt, temperature, model).GetAsyncEnumerator(default(System.Threading.CancellationToken));

				try
				{
					while (await chunks.MoveNextAsync())
					{
						{
							string chunk = chunks.Current;
							// Cancellation throws OperationCanceledException after a chunk arrives
							// and before it is posted, so that chunk is dropped and the finally
							// block still disposes the stream.
							cancellationToken.ThrowIfCancellationRequested();
							// Post queues the insertion without waiting for it. Because chunk is
							// declared inside the loop, each callback captures its own value.
							syncContext.Post(new System.Threading.SendOrPostCallback((object _) =>
							{
								bool inserted;
								context.Pane.InsertText(chunk, out inserted, true);
							}), (object)null);
						}
					}
				}
				finally
				{
					// DisposeAsync releases the stream on normal completion, on cancellation and
					// on errors.
					if (chunks != null)
					{
						await chunks.DisposeAsync();
					}
				}
			}));
		}
	}
}
