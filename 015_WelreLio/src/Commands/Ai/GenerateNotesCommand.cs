/*
 * Runs the note-generation command: it picks starting settings, shows a dialog near the mouse, and
 * waits for the user to accept or cancel. On acceptance it builds a system prompt and a user
 * prompt from the chosen settings and optional context. It then streams the completion from the AI
 * client on a worker thread and posts each chunk to the UI thread, where it is inserted into the
 * notes editor. WasCancelled and AiSettings.ReuseLastSettings are shared with the dialog's event
 * handlers, so the order in which they are set matters.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Ai;
using WelreLio.Core.Data;
using Xwt;

namespace WelreLio.Commands.Ai
{
	[CommandId("Notes.Generate")]
	public class GenerateNotesCommand : AiCommand
	{
		public override void Execute(CommandContext context)
		{
			// Passes no input text, so the prompts are built only from the dialog's settings.
			RunCommand(context, null, DefaultOptions);
		}

		protected override async Task RunAsync(CommandContext context, string input, CancellationToken cancellationToken, SynchronizationContext uiContext, RequestTracker tracker = null)
		{
			NoteGenerationSettings settings;
			// There are three cases: with no saved settings, fresh ones target the active thought;
			// with reuse on, the saved settings are taken unchanged; otherwise the saved settings
			// are kept but retargeted.
			if (AiSettings.LastNoteSettings is null)
			{
				settings = new NoteGenerationSettings
				{
					ThoughtName = App.Brain.ActiveThought.Name,
					Thought = App.Brain.ActiveThought
				};
			}
			else if (AiSettings.ReuseLastSettings)
			{
				settings = AiSettings.LastNoteSettings;
			}
			else
			{
				settings = AiSettings.LastNoteSettings;
				// Only the target thought, the context thought and the linked flag are reset here;
				// the other saved choices carry over.
				settings.ThoughtName = App.Brain.ActiveThought.Name;
				settings.Thought = App.Brain.ActiveThought;
				settings.ContextThought = null;
				settings.IncludeLinked = false;
			}
			GenerateNotesDialog dialog = new GenerateNotesDialog(App.MainWindow.Screen, App.Theme.Current, App.Preferences, App.Brain, settings);
			// Subtracting half the dialog size centres it on the cursor; for example, a 400 by 300
			// dialog with the mouse at (1000, 500) is placed at (800, 350).
			Point location = Xwt.Desktop.MouseLocation;
			location.X -= dialog.Width / 2.0;
			location.Y -= dialog.Height / 2.0;
			dialog.Location = location;
			dialog.SetAnchorLocation(location);
			// Runs after positioning, so a dialog centred near a screen edge is moved back inside
			// the main window's screen.
			dialog.KeepOnScreen(App.MainWindow.Screen);
			dialog.Show();
			// Turns the dialog's events into an awaitable task, so RunAsync can pause until the
			// user responds.
			TaskCompletionSource<NoteGenerationSettings> completion = new TaskCompletionSource<NoteGenerationSettings>();
			dialog.Accepted += delegate(object sender, NoteGenerationSettings result)
			{
				completion.SetResult(result);
				// Any answer clears ReuseLastSettings, so the next run goes back to the
				// retargeting branch.
				AiSettings.ReuseLastSettings = false;
			};
			dialog.Cancelled += delegate(object sender, NoteGenerationSettings result)
			{
				completion.SetResult(result);
				// Cancel still sets a result so the await below finishes; the flag, not the
				// result, decides whether generation runs.
				WasCancelled = true;
				AiSettings.ReuseLastSettings = false;
			};
			// Cleared before awaiting so a cancel from an earlier run cannot stop this one.
			WasCancelled = false;
			NoteGenerationSettings chosen = await completion.Task;
			if (WasCancelled)
			{
				// Clears the editor's generating state, because the method returns before any text
				// is streamed.
				context.NotesEditor.IsGenerating = false;
				return;
			}
			AiSettings.RequestLog.Begin(tracker);
			string contextText = null;
			if (chosen.IncludeLinked || chosen.ContextThought != null)
			{
				// IncludeLinked takes precedence: the names of all linked thoughts are used, and
				// ContextThought is ignored even if it is set.
				contextText = (chosen.IncludeLinked ? GetLinkedThoughtNames(chosen.Thought.Id) : chosen.ContextThought.Name);
			}
			// The chosen instructions, target length and thought name are placed between fixed
			// prompt fragments, so the order of these pieces shapes the final prompt.
			string systemPrompt = DecodeString("ä«¾ò¸\u0092\u0082Î\u0094\u0092$jajITZTR7j%0>\u0012M\u0013\u001EììâöêÀß\u0093×\u00A0º¤²²\u0093\u0085Ò\u0097n|je=BD@\u001954+'/C\u0005\u001FX\u001E¦þäþÁÀÖÞÛ¡ì§µ\u0091\u0081\u008CØÝ\\cf:@ZJ\u0016R*'+y\u0001\u000B\u0002\u001A\u000Bæî±ìð\u0086ÞÄÞ£¢ð¾°Å\u0098\u009B\u009F\"i", "")
				+ chosen.Instructions
				+ DecodeString("ãªýùñÁØÕÜ§çð\u0093\u0091Å¢¼®\"euvu\u0005X[_a8=90\u0014\u001FR\u0016ò§éàõÇÏÝÑÑ£¾ô¯\u008A\u0088\u0084×\u0087ix3mG\tRR[+l#(\u000E\u001E\u0006\u0012\u0018à«åðÔÏ\u008EÁÓã¾¹½ÿ\u0093\u009E\u0091\u0089-\0", "ç1\u0001is\u0087\u000C")
				+ DecodeString("", "\u001CÛ&\u0085ê¸·Gü\n")
				+ DecodeString("", "\u0007*-O£I±×Ð¬v")
				+ DecodeString("Õ-*\u0004", "Ý\u0097\u009Cæ8$÷H\"ê")
				+ DecodeString("", "c«F\u0094y")
				+ DecodeString("", "ç\\¢o")
				+ $"{chosen.Length}"
				+ DecodeString("§ùúîÇÙ\u0091ÑÑæ¡±µ\u0085\u009D\u0098Ùô", "}ìö&l\u009E\u001A")
				+ DecodeString("", "\u001E#æ}sâ\\P\u0098M3a÷")
				+ chosen.ThoughtName
				+ DecodeString("¦íµ¨Â\u009D\u0098\u0092Þ`dfhV\t\\^P l:4A\u0011\0\u0003\u000F¤øçôÍÆÜÌ\u0092ã\u0083¥ø²\u0093\u009E\u0080Ûao1|v@KQI''$yT", "")
				+ DecodeString("äð\u0082\u00AD\u0080Ì¾\u009BpbtxiK\u000CUU3%.\")\r\u0005\u0015YæèüµôÆËÕÑÑ¡¾ô¯\u008DÉ\u0098\u0092\u0092v-f~CMQUW)%'#Ob", "»\u001D¢N¦P\u008C")
				+ DecodeString("", "ÙìzgêÛ\u008D")
				+ DecodeString("ù´»»¹°Ä\u0086\u0093\u008Bjl`as\u0004YGU%4t_", "Ôoñ\u0084")
				+ DecodeString("\u009A\u009E\u0090¿¶ú\u0095\u0080\u008AÖÞ%o{{SILBX6k46\u000C\u000B\u0001\u0002\u0019çªóá¿Ç\u008DÇË£ªµ÷ª\u008AÌ\u0097\u009Flfdr>D\u000C{_ ,&8:HK\u0005\u0011åõëµ¿\u0083ÝÞÍÓ¢í¦¾\u0092\u009B\u0095\u0084\u009Bhy4zL\t\u000C_\u000F{`syBH\u0018\u0019\u0008èï²ëÅ×ÜÐÏ¦¤¥ø¾\u0088ÍÈ\u0093141yqB\rGTb&>yT", "äá6º")
				+ DecodeString("¥¯ÃîÁ\u008BÆÑ¥çäõ¿\u008B\u008B\u0083\u0099cskg<EE]TP1(0{\0\u0010P\u0016^öüòùÄ\u0088ÉÙÏä¾¼¶\u0092\u0083\u008B\u0087\u0099`+~pSS]\u001B6", "")
				+ DecodeString("`t\u000E\u0011\u000CP\u0003\u0016à¬¾ºÂÀÎÄÜ§¿·«À\u0081\u0081\u0099\u0090k|w}\0EW\u0015]c9!9<\u0003M\u0012\u0014ð©óÿûÆÇÑÕ¹è£¿®\u0090\u0098Üó", "¿2\u0098Âò²>")
				+ DecodeString("", "")
				+ DecodeString("$0Bm@\u000CGR3-*v5\u001D\u001B\u001A\u001Cîô®¸±\u008E\u008A××Íæ¬ô³\u008D\u009B\u0099\u008D\u0091hyuw\u0002[E[[kF", "1Q®×x\u000B`")
				+ DecodeString("", "÷\u0006/H\u0008à½Öà")
				+ DecodeString(",(\\coVDGW$g/u+\u000C\u0018\u0015X\u0008ïùü»Ã\u0089ÀÖ×·ì¼¼ÁÂÏ\u0095\u0095d~ryUM]E\u001D\"$ y\t\u0013\u000F\u0019\u0015àªåýçÒ\u0081\u0094È·ª¸÷¿\u0096ÌÙ\u0093vh|~}\u000F\u00029", "æªÇ§_\u0080Û6ÈÔ@hÉN")
				+ DecodeString("ÆÒªtz}yhJO\u0012X`0!'8C\u001D\u0018\u000C\u0017¦ì´ëÃÀÂ\u0097Ñ£ì§\u00AD\u008EÈÅÖ\u009Emma{B\\JDNd-=+@\u0005\u0001\u0019\u0018£þôàë\u008A\u008DÇÎ¡¡ð¶\u00ADÅÆÙ\u0098met=4\u000B&", "\u000BG$u$\u001A\u0019üª«Ì")
				+ DecodeString("\"6NQY@V5)*u=C\u001D\u001E\n\u001B¦úýïÊ\u0089Ñ\u0097Î¤¥¡ú\u008E\u008EÏ\u0082\u0095wiv:\u000B\u0008L^\\6*1-\u0005\u0015\u001DU\u001Aìø±ñëÇÁÝØ«³µ³þ\u0087\u0083\u009F\u009E\"}uoj\t\u000C@O\" o7.DAXSéóïùõÀ\u008AÐÖÛæ¯»·\u0086ÃÚÝÐ\u000C", "Ë«\u008B\u000Cüà")
				+ DecodeString("ÀÔ¨vxcwjHI\u0014Zb>?%:E\u001B\u001A\u000Eé¨î¶íÅÂÀ\u0099¯¡îµü\u0081\u008B\u0092\u0093tnm~<@BPJ^%91)\u0011I\u0016\u0018\u000C¥åýöÈÆÊ\u0096Þ«¯·õÀ\u0094\u009B\u0096\u0094$ja9@SF\\Oc#\"x6\u0008\u0001\u001D\u0015ç©óøúÀÌ\u009D°", "[\u0018¸Á\të")
				+ DecodeString("S¥Êüè\u0081ËÀÒØä©¾¶\u0083\u008C\u009DÙÜt~f9TO\\PYc*q:>\u0005\u0006\0\u0012áâ°ôöÄÞÒÙµ\u00AD½¥ý\u008B\u0085Ò\u008Dimfd=K\\\\\u0019,. 0|\u0002\u0008\u001E\u000E\u001A¦ùüþ\u0082ÙÑÅß¢¾²ª\u0089ÄÏ\u0082\u0095`,puO\\JXId?=y\u0013\u0012\u001C\u0007\u0013öäõ¸öÈ\u008DÕ\u009B¡¦´²þ\u0087\u0080\u009C\u0099i)\u007Fy>QDV\u001A-!!3}\u0006\u000E\u001E\u0016÷«®áôÆÄ\u0091Ì×´¨±û\u008F\u0086\u0082\u0092Þf-vzABD^].l02\0\u001A\u000E\u0015\táùá¹ÏÉ\u008EÁÔ¦££ø°\u0091\u0083Ô\u0097jdt8}CA[Lb=82~\u0006\u0003\u001D\u000Eäæû¶éË\u008BÁÌ²µ¡\u00A0²\u0087Ê\u0098\u0096 f.vsGO\u0011ZS).?uh", "SÕmçõe³\u0006p\u0088");
			// The context section is added only when contextText holds non-whitespace text, so a
			// thought with no linked names adds nothing.
			string userPrompt = DecodeString("", "b\u0086üê\u0002¶<") + chosen.ThoughtName + DecodeString("\u009E\u000C", "\\J\u0001WkmL\u0094ò<") + DecodeString("EB[w", "ÝÞ§\u0004m=ÀÞ\u009A") + 
				(string.IsNullOrWhiteSpace(contextText) ? "" : (DecodeString("ÁãêüèÊÅßÙÓæ\u008E»µ\u0096\u008C\u0088\u0083Ä&m", "") + contextText + DecodeString("7T", "¼%\u0086î¶×9!ëú"))) + DecodeString("*#8\u0016", "éÈ 4 +H:") + DecodeString("þ¦\u00AD¸¶ÿ\u009F\u0082\u0081\u0089#d~lz\u0006OQW->j", "óÈ\u0082}rîåIÓ¬ß");
			float temperature = chosen.Temperature;
			// OpenAI always uses the fixed Gpt_4o model; any other provider gets its model name
			// from AiClient.
			string model = AiSettings.Preferences.Provider == AiProvider.OpenAI ? OpenAI.ObjectModels.Models.Gpt_4o : AiClient.GetModelName(AiSettings.Preferences.Provider);
			await Task.Run(async delegate
			{
				// The stream is read on a pool thread so the UI thread stays free to handle the
				// posted inserts.
				await foreach (string chunk in AiClient.StreamCompletion(systemPrompt, userPrompt, temperature, model))
				{
					// Cancellation is checked once per received chunk, and the exception it throws
					// ends both the worker task and RunAsync.
					cancellationToken.ThrowIfCancellationRequested();
					// Post queues the insert without waiting. Each iteration's chunk is a fresh
					// variable, so every queued delegate inserts its own text.
					uiContext.Post(delegate
					{
						context.NotesEditor.InsertText(chunk, out _, true);
					}, null);
				}
			});
		}

		private string GetLinkedThoughtNames(Guid thoughtId)
		{
			List<string> list = new List<string>();
			// The lookup must succeed; otherwise an exception whose message includes the thought
			// id stops generation before any prompt is sent.
			ThoughtResult result = App.Brain.GetThought(thoughtId, false, false);
			if (!result.IsSuccess())
			{
				throw new Exception(DecodeString("䆷", "g\u000CÌ[lýô6^") + $"{thoughtId}");
			}
			foreach (ThoughtSummary linked in result.Data.LinkedThoughts)
			{
				list.Add(linked.Name);
			}
			// Returns the linked names as one string with a separator between them; with no linked
			// thoughts it returns an empty string.
			return string.Join(DecodeString("\u008B\u008E", "Ê%îÈr$"), list);
		}

		private static string DecodeString(string text, string key)
		{
			// The seed is the sum of the key's first four characters, so only those characters
			// affect the result.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// Each character is XORed with a mask that grows by 7 per position and wraps below
				// 255. For example, a seed of 400 gives masks 145, 152 and 159, and applying the
				// same key again restores the text.
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
