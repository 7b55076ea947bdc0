/*
 * Runs the AI note-generation command by showing an options dialog at the mouse, waiting for its
 * result, then streaming model output into the notes editor. GenerateAsync picks starting options
 * from AiState, turns the dialog's Confirmed and Canceled events into an awaitable result, and
 * stops early on cancel. Otherwise it builds the prompts from the chosen options and streams
 * chunks on a background task. Each chunk is posted back through the captured UI context before it
 * reaches the editor. Prompt text and separators come from the XOR-based Decode helper.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Ai;
using WelreLio.Ai.Models;
using WelreLio.Ai.Results;
using Xwt;

namespace WelreLio.Desktop.Commands;

	[Command("Notes.Generate")]
	public class NotesGenerateCommand : AiCommandBase
	{
		public override void Execute(CommandContext context)
		{
			// Hands off to the base class with no input text, passing the current request info
			// along.
			RunGeneration(context,null,CurrentRequestInfo);
		}

		protected override async Task GenerateAsync(CommandContext context, string input, CancellationToken cancellationToken, SynchronizationContext uiContext, AiRequestInfo requestInfo = null)
		{
			NotesGenerateOptions options;
			// There are three cases. With no stored options, fresh ones are built for the active
			// thought. With KeepLastOptions set, the stored object is reused unchanged. Otherwise
			// the stored object is reused but retargeted.
			if (AiState.LastNotesOptions == null)
			{
				options = new NotesGenerateOptions
				{
					Title = App.Brain.ActiveThought.Name,
					Thought = App.Brain.ActiveThought
				};
			}
			else if (AiState.KeepLastOptions)
			{
				options = AiState.LastNotesOptions;
			}
			else
			{
				// This is the same object held in AiState.LastNotesOptions, so these assignments
				// also change the stored options. Context choices are cleared so they don't carry
				// over to a different thought.
				options = AiState.LastNotesOptions;
				options.Title = App.Brain.ActiveThought.Name;
				options.Thought = App.Brain.ActiveThought;
				options.ContextThought = null;
				options.IncludeChildren = false;
			}
			NotesGenerateDialog dialog = new NotesGenerateDialog(App.MainWindow.Screen, App.Appearance.Palette,App.Client,App.Brain,options);
			_ = App.Appearance.Palette;
			// Centres the dialog on the pointer before fitting it to the screen. For example, a
			// dialog 400 wide with the mouse at X 1000 starts at X 800.
			Xwt.Point location = Xwt.Desktop.MouseLocation;
			location.X -= dialog.Width / 2.0;
			location.Y -= dialog.Height / 2.0;
			dialog.Location = location;
			dialog.SetAnchor(location);
			dialog.FitToScreen(App.MainWindow.Screen);
			dialog.Show();
			// Bridges the dialog's events to an await. Both handlers complete the task, and only
			// Canceled marks the run as cancelled.
			TaskCompletionSource<NotesGenerateOptions> completion = new TaskCompletionSource<NotesGenerateOptions>();
			dialog.Confirmed += delegate(object sender,NotesGenerateOptions args)
			{
				completion.SetResult(args);
				AiState.KeepLastOptions = false;
			};
			dialog.Canceled += delegate(object sender,NotesGenerateOptions args)
			{
				completion.SetResult(args);
				WasCancelled = true;
				AiState.KeepLastOptions = false;
			};
			// Reset here so a flag left over from an earlier run can't end this one. The Canceled
			// handler sets it again if the user cancels.
			WasCancelled = false;
			NotesGenerateOptions result = await completion.Task;
			if (WasCancelled)
			{
				// On cancel, no session is begun and no prompt is sent. The editor is only taken
				// out of its generating state.
				context.NotesEditor.IsGenerating = false;
				return;
			}
			AiState.Session.Begin(requestInfo);
			string contextText = null;
			// When IncludeChildren is set, the child names win over ContextThought even if both
			// are present.
			if (result.IncludeChildren || result.ContextThought != null)
			{
				contextText = (result.IncludeChildren ? GetChildNames(result.Thought.Id) : result.ContextThought.Name);
			}
			string systemPrompt = Decode("\u00A0n}/woA\u000BSW`&=&5\u0010\u001E\u0010\u0016\u000B¦ùüúÖ\u0089×ÒÐ\u00A0¾²®\u0084\u009BÏ\u009B\u009CwgwuVF\u000FXR0.!y\u0006\u0008\u001CU\tðïãë¿ÉÃ\u0094Úâº\u00A0²½\u008C\u008A\u009A\u009Ff)dxnLO\u001D\u001A\u0018':v<\u0016\u000ER\u0016îë÷µýÏÆÞÏÚ¢í\u00A0´Â\u009A\u0080\u0092\u009Fm-}u\u0002]XR\u001E%", "")
				+ result.Language
				+ Decode("", "£'ÏS\u0094\u0083ëÁ")
				+ Decode("§¼µ\u0095", "`\u0088a@Z\u0086\u000C")
				+ Decode("", "")
				+ Decode("\u0093èáÙ", "Ö\u0011miàÍiuDa+")
				+ Decode("", "ß\u0083\u007Fvõ,´")
				+ Decode("", "")
				+ $"{result.NoteLength}"
				+ Decode("", "\u0006q37\u0094*T\u0001¿'¹;(.")
				+ Decode("", "")
				+ result.Title
				+ Decode("\u0085Ì\u0092\u0089\"}xr>CEAI5h#?3\u0001K\u001B\u0017\u00A0þáàî\u0083ÙÄÕÒ§¿\u00ADõÂ\u00A0\u0084×\u0093s~`;@L\u0010SW#*6(\u0004\u0006\u001BXw", "\u0005Uj!t½fÒäî=")
				+ Decode("", "$uéQ|6»ïRß¥\u008E")
				+ Decode("\u001A\u0013hF", "\u0008¹®Æ\u0085_ÙÂ©o©")
				+ Decode("iDKK) t6\u0003\u001B\u001B\u0013\u0011òâ³èÔÄÊÅ\u0087Î", "\rÕ\u0088¾`j\u0012")
				+ Decode("ÁÓ¯ql0cv@\u000C\u0010\u001A\" .$<\u0007\u001F\u0017\u000B\u00A0ááùðÌÝÔÜ\u009F¤´ôºÂ\u009A\u0080\u0096\u009Dc-`t\u0002MUYQ1)s;A \n\u0017\u0019íåõµ\u0080ÐÆÐÎ¦êòø¨\u0089\u0098\u0098\u009F#xthmC^QU6i19~Y\u0004BD\u00AD¨¬µ½ÓÄÇÕ¤ç¼°¬\u0091\u008F\u0082\u009Dns.tr\u0003\u0016Y\n\u0001f,:?B\u001A\u001FW\u0011ë¢\u0099", "H¬\u008Eiy*\u0004ü¡\u0004¨Èfã")
				+ Decode("9;wZU\u0017J-)spA\u000B\u0007\u0017\u000FåèæüÒ\u0087ÈÚÐ¯¥¦½»Æ\u008F\u008DÛb*bh~EH\u0014]-;p\"0\n\u001E\u0017\u001Fóíë¶ñÍØÆÊîÍ", "O¨«p¹\u0093É±")
				+ Decode("\u0085\u008FãÎ¡ë¦±\u0085ÇÃÕ\u009Flj`xCSKG\u001C%%=40\u0011\u0008\u0010[àð°ö¾ÖÜÒÙ¤è©¹¯Ä\u0088\u009A\u009Cbcmye\u0004G[J44`_", "")
				+ Decode("\n\u000E`O&j0x1\u0013\0\u0016\u001Eð©öøòÉÃÄß¥è\u00AD¯ý\u0085Ë\u0081\u0089`kj6{KY\u0012V2#+'9\u0007J\u001D\u0011\u000Còþº\u0091", "")
				+ Decode("Ð%Y`\u007F\u0001\\GDX!k: \u0010\u000F\u000B\u001B\u000F£§¼µ¿ÀÂÆ\u009B£é¸¸¬\u008C\u0096\u009C\u0094vh|7lP@V\u0014K", "")
				+ Decode("Õ R}p<WBT\u0018\u0001f.<:\u0010\u0008\u0013\u0003\u001B÷¬õõÍÄÀÁØ\u00A0ë°\u00A0À\u0086Î\u0086\u008Cehw9FH\\\u0015^/%23.\u0013\u0002\0\u001Eñ§\u009A", "o\u0004§ÝtÃ5")
				+ Decode("¶\u0082úÅÅÌª¹½¾Á\u0089Ï\u0081\u0092wh3mH\\G\u0016\\d;30\u0012G\u0001\u0013\\©ªòðþÔÌ×Ï§»£÷¸\u008A\u009EÓ\u0093vh|~}\u0005XVB5do%(\u0007\u0003R\u0018ó§¤üèÂÆØÛ\u0095èÇ", "\u001Bh\u0087\u0090ks")
				+ Decode("", "äÍ'aY>Z¥×=Ve")
				+ Decode("", "l\u009BÄùðl")
				+ Decode("T\u00A0ÔûçîÌßßÜ\u009F§í£´\u0090\u008DÐ\u0080\u0097re4z\u0002YQ^Le#5z\u0001H\r\u0017\u001EïÿûúË\u0087ÍÝÝ±«²¬º\u0094\u009EÔ\u009Dlx1qqJDZ^b*?3;IL\0\u000Fâà¯÷î\u0084ËÆÑ©´î¼¯Ã\u0083\u009F\u0094iik5\u007FLNTX\u0011L", "")
				+ Decode("", "âñ£5õ}\u0010\u009BV");
			// The context section is added only when contextText has non-whitespace content.
			string userPrompt = Decode("\u00048.\u000C\u000FIZá", "¦Õ\u0096=^É9S>\u0082´«\u00ADj") + result.Title + Decode("\u0083à", "<xz´jûÀ(P»2\u009E") + Decode("¦¿´ª", "AªÀÞ\u001B=,<üî&ê)WS") + (string.IsNullOrWhiteSpace(contextText) ? "" : Decode("9\u001BâäàòÍÇÑÛ\u009E\u0086£½®\u0084\u0090\u009BÌÝe", "") + contextText + Decode("1R", "\u000F*~\u0099!#")) + Decode("øñÎà", "ÍÙ\u0011\u001D\u008A\u00A0LU9QÕÒM") + Decode("åËÒÕ\u00ADê¨·ª\u0094Í\u009A\u0094wo1zzJBC\u0001", "Æ¯OáÞ\u0006\u000C");
			float temperature = result.Temperature;
			string model = ((AiState.Preferences.Model == AiModelKind.Gpt4o) ? OpenAI.ObjectModels.Models.Gpt_4o : AiService.GetModelName(AiState.Preferences.Model));
			// Streaming runs on the thread pool. Cancellation is checked after each chunk arrives
			// and throws out of GenerateAsync. The finally block still disposes the enumerator.
			await Task.Run(async delegate
			{
				IAsyncEnumerator<string> enumerator = AiService.StreamChat(systemPrompt, userPrompt, temperature, model).GetAsyncEnumerator();
				try
				{
					while (await enumerator.MoveNextAsync())
					{
						string chunk = enumerator.Current;
						cancellationToken.ThrowIfCancellationRequested();
						// Editor updates are posted to the captured UI context rather than made
						// from the worker thread.
						uiContext.Post(delegate
						{
							context.NotesEditor.AppendText(chunk, out _, true);
						}, null);
					}
				}
				finally
				{
					if (enumerator != null)
					{
						await enumerator.DisposeAsync();
					}
				}
			});
		}

		/// <summary>
		/// Lists the direct children of the thought as one string joined by a decoded separator. If
		/// the lookup fails, an exception carrying the id is thrown instead.
		/// </summary>
		private string GetChildNames(Guid thoughtId)
		{
			List<string> list = new List<string>();
			ChildThoughtsResult childResult = App.Brain.GetChildThoughts(thoughtId,false,false);
			if (!childResult.IsSuccess())
			{
				throw new Exception(Decode("", "") + $"{thoughtId}");
			}
			foreach (ThoughtInfo child in childResult.Data.Thoughts)
			{
				list.Add(child.Name);
			}
			return string.Join(Decode("åð", "D;\n@\u0093"), list);
		}

		/// <summary>
		/// Applies a symmetric XOR, so encoding and decoding are the same call. The seed is the sum
		/// of the first four key characters, and each character i is XORed with (seed + 7i) % 255.
		/// For example, with seed 10, index 2 uses mask 24.
		/// </summary>
		private static string Decode(string text,string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}
	}
