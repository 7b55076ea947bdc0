/*
 * Opens a chat window for the active thought, waits for the user to close or apply it, then builds
 * a prompt and system message and streams a model's answer into the note editor. Start picks a
 * definition from the static NoteGenerationState, shows the window centred on the mouse and awaits
 * a TaskCompletionSource that the window's Closed and Applied events complete. The prompt is
 * assembled from fixed fragments decoded by Unscramble plus the window's request, length and
 * title. Earlier context comes from a stored chat through GetChatText or from the chosen note.
 * Each streamed chunk is posted to the caller's synchronization context so the editor is only
 * touched there.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.Chat;
using WelreLio.Data;
using WelreLio.EventSystem.EventObjects.Item.Note;
using WelreLio.UI.Components.Directors;
using WelreLio.XwtUi.Windows._Package.ChatGPT;
using Xwt;

namespace WelreLio.Desktop.NoteOperations
{
	[Operation("Notes.Generate")]
	public class NoteChatGPTCreation : TextCreationOperation
	{
		/// <summary>
		/// Starts the operation with no command and the operation's own context, so addContext
		/// reaches Start as its default.
		/// </summary>
		public override void Run(ItemOperationEventItem e)
		{
			StartOperation(e, null, OperationContext);
		}

		/// <summary>
		/// Returns without generating when the window is applied, and otherwise finishes only after
		/// the whole answer has streamed or the token cancels it.
		/// </summary>
		protected override async Task Start(ItemOperationEventItem eventItem, string command, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, RawContext addContext = null)
		{
			ChatGPT.Definition definition;
			// Three cases: with no stored definition a new one is built from the active thought;
			// in reply mode the stored one is used as is; otherwise the stored one is kept but
			// retargeted to the active thought with its note and reply flag cleared.
			if (NoteGenerationState.Definition == null)
			{
				definition = new ChatGPT.Definition
				{
					Title = ((BrainFile)DirectorsSet.ActiveBrain).ActiveThought.Content,
					Source = ((BrainFile)DirectorsSet.ActiveBrain).ActiveThought
				};
			}
			else if (NoteGenerationState.Reply)
			{
				definition = NoteGenerationState.Definition;
			}
			else
			{
				definition = NoteGenerationState.Definition;
				definition.Title = ((BrainFile)DirectorsSet.ActiveBrain).ActiveThought.Content;
				definition.Source = ((BrainFile)DirectorsSet.ActiveBrain).ActiveThought;
				definition.Note = null;
				definition.IsReply = false;
			}
			ChatWindow window = new ChatWindow(((WindowFrame)DirectorsSet.MainWindow).Screen, DirectorsSet.WindowState.LastPosition, DirectorsSet.MouseHook, DirectorsSet.ActiveBrain, definition);
			_ = DirectorsSet.WindowState.LastPosition;
			Point point = Desktop.MouseLocation;
			// Centres the window on the mouse: with the mouse at (500, 400) and a 300 by 200
			// window, the location becomes (350, 300).
			point.X -= (double)((WindowFrame)window).Width / 2.0;
			point.Y -= (double)((WindowFrame)window).Height / 2.0;
			((WindowFrame)window).Location = point;
			window.SetAnchor(point);
			// Runs after the anchor is set, so a window partly off screen is moved onto the main
			// window's screen.
			window.FitToScreen(((WindowFrame)DirectorsSet.MainWindow).Screen);
			((WindowFrame)window).Show();
			TaskCompletionSource<ChatGPT.Definition> tcs = new TaskCompletionSource<ChatGPT.Definition>();
			// Both handlers complete the same task and clear the reply flag, so the next run
			// builds or retargets a definition instead of replying again.
			window.Closed += delegate(object? _, ChatGPT.Definition r)
			{
				tcs.SetResult(r);
				NoteGenerationState.Reply = false;
			};
			window.Applied += delegate(object? _, ChatGPT.Definition r)
			{
				tcs.SetResult(r);
				shouldBeSaved = true;
				NoteGenerationState.Reply = false;
			};
			// Reset before awaiting so a value left from an earlier run cannot decide this run's
			// branch.
			shouldBeSaved = false;
			ChatGPT.Definition chatWindowResult = await tcs.Task;
			// Only an Applied event sets the flag, so applying marks the editor as not needing a
			// save and skips generation entirely.
			if (shouldBeSaved)
			{
				eventItem.Editor.ShouldBeSaved = false;
				return;
			}
			NoteGenerationState.Context.Append(addContext);
			string? text = null;
			// A reply takes its prior text from the stored chat whose id is in the ReplyResult
			// source; otherwise a chosen note's content is used; with neither, text stays null.
			if (chatWindowResult.IsReply || chatWindowResult.Note != null)
			{
				text = (chatWindowResult.IsReply ? GetChatText(((ChatGPT.ReplyResult)chatWindowResult.Source).Id) : chatWindowResult.Note.Content);
			}
			// The user prompt joins decoded fixed fragments with the window's Request, Length and
			// Title, in this order.
			string text2 = Unscramble("å¬¿ñ¹\u00AD\u0083Í\u0095\u0095#kbkvUYUU6i$??\u0011L\u0014\u001Fïíý÷éÁØ\u0092Ô¡µ¥±³\u0094\u0084Ñ\u0096oskf<EEC\u0018J5(&(B\u0006\u001EW\u001F¥ÿãÿÂÁÉßØ\u00A0ë¦¶\u0090\u008E\u008DÛÜ]dg9AUK\u0015S-&(x>\n\u0001\u001B\u000Cçí°ãñ\u0085ßÃß\u00A0£ï¿³Ä\u009F\u009A\u009C!h", "00}Þ")
				+ chatWindowResult.Request
				+ Unscramble("", "Mü¸W\u0003n\u0018,")
				+ Unscramble("ha~P", "×Íë³")
				+ Unscramble("\u0017+\"3eF.\u001B\u0016òæãò¾Ä\u008CÝÕµ\u00ADï·¿\u008B\u009E\u0086Ùu`j6iK[[Z`3&4(C\u001E\u0019\u001D_óþñé\u0082ÙÂØÈ¬¨¶©Á\u009C\u0080Ö\u0084jy=\u0010", "")
				+ Unscramble("-*#\u001F", "¼ö\u0003I\u009B¸tæ#")
				+ Unscramble("", "")
				+ Unscramble("×\"]xr>KCG_a<'7)D\u0012\u001D\u000C\u00A0àëûùÑËÅÝ\u009F«¸§¯Â\u008B\u0095×\u009Fv}ftZ@]VJ  *z", "âË ,èÐ@")
				+ $"{chatWindowResult.Length}"
				+ Unscramble("ô¬\u008D\u009B\u0094\u0084Þoc4wGGWCVkF", "\u007FjG£Sç")
				+ Unscramble(">:eG\u000FXR0k!0\r\u0017\u0002\u000C\\ñïáýþÒ\u008DÀÓ§é¤¸®\u008C\u008FÓ\u0094cdu7~", "")
				+ chatWindowResult.Title
				+ Unscramble("\u0017^äÿ³îÉÍ\u008FÐÔ¶¸¦ù\u008C\u008E\u0080\u0090Üme2`OR\\\u0015O6'<9-\u001FCT2ö©ýâíÑ\u008CÑßá¬¦°»\u0081\u0099\u0097\u0097u&\u0005", "")
				+ Unscramble("", "3\u0087]¼½")
				+ Unscramble("äýúÔ", "\"ñ\"\u0093ß¹¯<")
				+ Unscramble("\u007F69%72F\0\u0015\téíÿàð\u0085ÞÆÖ¤»õÜ", "É\u0093X\u0086MÞçH")
				+ Unscramble("", "")
				+ Unscramble("3\u0005y@_a<'3}NK\u0011\u0011áõïöèÆØ\u0091ÞÐª¡»¬\u0087\u008DÐ\u0095\u0087&l4hRHSR\u001E##!z\u0014\u0006\0\u0004\u0019áù÷ý\u0080ËÇÆÈ°äÛ", "p\u008Cã=àÞ")
				+ Unscramble("\u001B\u001D\u001187y\u0014\u000F\u000BUQ£éùùíÇÎÀÞ°é¶¸²\u0089\u0083\u0084\u009Ff)rn>D\u000C@J +*v;\u000B\u0019R\u001AèâíþþÌÒ\u0091ÔÖµ¹§õè", "")
				+ Unscramble("ÿùµ\u0094\u008BÕ\u009D$egtBB\\\u0015Z,&=7(\u0003\tT\u0019û©ñ·íÕÍÐßá®\u00A0¤ý\u008B\u0099\u0096\u009Csmk6qMXFJnM", "")
				+ Unscramble("", "æ=D;þ_2\u0094G¬\u0014")
				+ Unscramble("", "&ðq¾G»m\u0008s°")
				+ Unscramble("ÃÕ¯qy`vUIJ\u0015]c=>*;F\u001A\u001D\u000Fê©ñ·îÄÅÁ\u009A®®ïüý\u0087\u0083\u0093\u008B`k{soW\u000BTV2g'!=\u000F\u0003\u0012X\u000Bãõà·\u0082ÚÅÔÖå\u00AD\u00A0úË\u0081\u009B\u0097\u0091lo94+", "")
				+ Unscramble("ÅÏ¥\u0088w~|oOL\u000FW\u001D3$ =@\u0010\u0007\u0001\u0014£ë±èþÏß\u0094Ô¤é¤\u00A0±ÅÆÓ\u0099jhbv}QIAIa. $}\u0006\u0004\u001E\u001D\u00A0óëíè\u008F\u008AÂÍÜ®íµ¨ÂÃÚ\u0095\u0091ji>1\u000C#", "")
				+ Unscramble("-']`nQEDV[f,t,\r\u001B\u0014W\tìøûºÀ\u0088ß×Ô¶ë½¿À\u0093\u0086\u0087\u0099a+89COOG] >4*,F\u000B\u001B\t¢àäöòÌÏÚÀ¤¬ï´²\u0088\u008FÒ\u008Ddp{:=W^QQ`&=uvI@\u0018\u000C\u001Eêä÷»ÃÇÔ\u0097Üª\u00A0·ðËÂÁü", "åð\u001C\rß")
				+ Unscramble("\\X,óÿæô×ÇÔ\u0097ßå»¼¨\u0085È\u0098\u009F\u0089m,r:QIFD\u001D+-r9@\u0005\u000F\u0016\u0017÷ãòó¿ÅÅÕÉ£ª¤²¬\u0096Ì\u0095\u0095p)yyrLBV\u001A\"'+3qD\u0018\u0007\u001Aè§ïæ¼ÃÞÙÑÌæ¤§û\u008B\u0087\u009C\u009E\u0090c-wtFLP\u00194", "")
				+ Unscramble("U_Àâæ»ÁÆÔÒ\u009E§\u00A0¼¹\u008A\u009BÃÖ\u008Dpx3nIZJS\u001D$k08\u0003\u000C\u001A\u001C\u001FèªòðþÔÌ×Ï§»£÷±\u008BÌ\u0087\u0092g`b7qRB\u0013V(&*v<\u0006\u0004\u0004\u001C\u00A0óæð¼ÓËÃÙØ´¬¤³ÎÉ\u0084\u009F\u009B&n{uVL^C\u001E1#s)\u0014\u001A\u001D\u0019\u0008êï²ðÎ\u0087Ï\u0095ß¬®´ø½\u008A\u0082\u0097\u0090#e\u007F8kNH\u0014W+'5w<\0\0\u001C\r\u00AD¨ûþøÊ\u008BÆÑ²¢«õ±\u008C\u0098\u0094Ø`'lt\u007FH^X[Tf.<:\u0010\u0008\u0013\u0003\u001B÷ÿ³õÏ\u0088ÛÞØ\u00AD¹ò¶\u0097\u0089Î\u0099\u0095jn2{EKAB\u001C7\"4x<\t\u0003\0\u001Eìý°ãñ\u0085ßÆÈ³§º¸¹Ä\u0082\u009CÙ`(lyyA\u000BPU/$%{V", "®\u001D6vÉÁ¢L");
			// The note text and the two fragments around it are added only when the text is not
			// null or blank.
			string systemMessage = Unscramble("ÆöÐÎÍ\u008F\u009C£", "°<\u0006\u009F") + chatWindowResult.Title + Unscramble("þ¯", "L±:fä\u0096ð<©¹") + Unscramble("\u0012k`^", "\u0093CÎ\u0099h«") + (string.IsNullOrWhiteSpace(text) ? "" : Unscramble("óÝ¤®º¼³\u008D\u008B\u009DØCh`ay[^\u000B\u0018_", "Ý\u0097êRa") + text + Unscramble("\u009E\u000C", "")) + Unscramble("«\u00A0¹\u0091", "") + Unscramble("x$/&8}\u001D\u0004\u0007\u000B\u00A0éááù\u0083ÈÔÔÐ±÷", ":g7aÇê2%");
			float Aggressivity = chatWindowResult.Temperature;
			// The Fast type maps straight to the library's GPT-4o model name; every other type is
			// resolved by GPTService.
			string model = (NoteGenerationState.ModelSettings.Type == ChatGPT.ModelType.Fast) ? OpenAI.ObjectModels.Models.Gpt_4o : GPTService.GetModelName(NoteGenerationState.ModelSettings.Type);
			await Task.Run(async delegate
			{
				// Streaming runs on a thread-pool task so the awaiting caller is not blocked while
				// chunks arrive.
				await foreach (string answer in GPTService.StreamAnswer(text2, systemMessage, Aggressivity, model))
				{
					// Checked once per chunk, so cancelling stops at the next chunk by throwing
					// out of Start.
					cancellationToken.ThrowIfCancellationRequested();
					// Each chunk is handed to the editor through the captured context, because
					// AnalyseAnswer is not called on the streaming thread.
					synchronizationContext.Post(delegate
					{
						eventItem.Editor.AnalyseAnswer(answer, out var _, singleChunk: true);
					}, null);
				}
			});
		}

		/// <summary>
		/// XORs each character with a mask derived from the key, so applying it again with the same
		/// key restores the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			// Sums the first four key characters into one char, truncating the integer sum to 16
			// bits.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// The mask grows by 7 per position modulo 255: if c were 100, the first three
				// masks would be 100, 107 and 114.
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// Collects the content of every node in the chat with this id, in node order, and joins it
		/// with a decoded separator.
		/// </summary>
		private string? GetChatText(Guid guid)
		{
			List<string> list = new List<string>();
			ChatGraphs.GPTChat gPTChat = ((BrainFile)DirectorsSet.ActiveBrain).GetChat(guid, isAction: false, isChat: false);
			// Throws, with the id appended to the message, when the fetched chat fails this check,
			// so callers get no partial text.
			if (!((ChatGraphs.Graph<ChatGraphs.GPTChat>)gPTChat).ContainsGuid())
			{
				throw new Exception(Unscramble("\u000C9(\u0008\u000FR\u0017ïó®òù×\u008AÅÐÐ³ª¼¯Â\u008E\u0082\u0096\u008En-rtP\tD_Q0+;.A", "") + $"{guid}");
			}
			foreach (ChatGPT.GPTChatNode node in gPTChat.Data.Nodes)
			{
				list.Add(node.Content);
			}
			return string.Join(Unscramble("\u00AD¨", ""), list);
		}
	}
}
