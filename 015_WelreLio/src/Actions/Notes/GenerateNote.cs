/*
 * Lets the user ask an AI model to write new note text for the active thought and streams the
 * answer into the notes editor. Execute hands the current conversation to Start, and RunAsync does
 * the work. RunAsync picks a set of prompt arguments, shows a prompt window near the mouse and
 * waits for the user to accept or cancel it. After acceptance it builds the instruction and
 * request strings, picks a model and inserts each streamed part on the UI thread. It reads and
 * writes the shared AiState.LastArguments and AiState.ReuseArguments, and the IsCancelled flag
 * links the window's event handlers to the code after the await.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Controls;
using Xwt.Drawing;
using WelreLio.Css;
using Ixlerio;
using WelreLio.Actions;
using WelreLio.Helpers;
using WelreLio.Ai;
using WelreLio.Ai.Chat;
using OpenAI.ObjectModels;

namespace WelreLio.Actions.Notes
{
	[ClassName("Notes.Generate")]
	public class GenerateNote : AiAction
	{
		#region Methods
		/// <summary>
		/// Passes no argument and the current conversation to Start.
		/// </summary>
		public override void Execute(ActionContext context)
        {
			Start(context,
                null,
                CurrentConversation);
		}

		protected override async Task RunAsync(ActionContext context, string argument, CancellationToken cancellationToken,
            SynchronizationContext uiContext,
            Conversation? conversation = null)
        {
            PromptArguments arguments;
            // Three cases. With no earlier arguments, a new set targets the active thought. With
            // ReuseArguments set, the last set is used unchanged. Otherwise the last set keeps its
            // other values but is pointed at the active thought, with no source and no related
            // thoughts.
            if (AiState.LastArguments is null)
            {
                arguments = new PromptArguments
                {
                    Topic = App.Brain.ActiveThought.Name,
                    Thought = App.Brain.ActiveThought
                };
            }
            else if (AiState.ReuseArguments)
            {
                arguments = AiState.LastArguments;
            }
            else
            {
                // This is the same object stored in AiState.LastArguments, so the changes below
                // also change the stored set.
                arguments = AiState.LastArguments;
                arguments.Topic = App.Brain.ActiveThought.Name;
                arguments.Thought = App.Brain.ActiveThought;
                arguments.Source = null;
                arguments.IncludeRelated = false;
            }

            // ask the user
            var askUser = new AiPromptWindow(App.MainWindow.Screen,
                App.Styles.PromptWindow,
                App.Commands,
                App.Brain,
                arguments);

            // Centres the window on the pointer, then keeps it on screen. Example: with the mouse
            // at (800, 600) and a 400×300 window, the location is (600, 450).
            var point = Desktop.MouseLocation;
            point.X -= askUser.Width / 2;
            point.Y -= askUser.Height / 2;

            askUser.Location = point;
            askUser.SetAnchor(point);
            askUser.ConstrainToScreen(App.MainWindow.Screen);
            askUser.Show();

            // Turns the window's Accepted and Cancelled events into a task that can be awaited.
            // Either handler completes it with the window's arguments and clears ReuseArguments.
            var completion = new TaskCompletionSource<PromptArguments>();
            askUser.Accepted += (sender, promptArguments) =>
            {
                completion.SetResult(promptArguments);

                AiState.ReuseArguments = false;
            };
            askUser.Cancelled += (sender, promptArguments) =>
            {
                completion.SetResult(promptArguments);

                IsCancelled = true;
                AiState.ReuseArguments = false;
            };
            // Cleared just before the await, so after the await it is true only if this prompt
            // raised Cancelled.
            IsCancelled = false;
            var result = await completion.Task;

            #region Process Input

            // A cancelled prompt sends no request and only clears the editor's busy flag.
            if (IsCancelled)
            {
                context.NotesEditor.IsBusy = false;
                return;
            }

            AiState.Conversations.Remove(conversation);
            string source = null;
            // IncludeRelated takes precedence over Source. It replaces the source with the joined
            // names of the thought's related thoughts, and the Thought value must be a ThoughtInfo
            // to supply the Id.
            if (result.IncludeRelated || result.Source is not null)
            {
                source = result.IncludeRelated ?
                    GetRelatedNames(((ThoughtInfo)result.Thought).Id) :
                     result.Source.Name;
            }

            #endregion

            #region Build request
            // The user's free-form instructions sit between a fixed prefix and a fixed suffix,
            // both produced by Decrypt.
            var instructions = Decrypt("\u000C3\u0016J\u0014\0\u001Cãá´úÖ\u0089ÓÅß£¸º´\u0086È\u009C\u0083\u0090hmasD[\u000FAT0#r\u0014\u0001\u0015\u0005\u0011\u0013ôä±ýçÖÈÆÏ«ºµùþ¼\u0083\u0086Úc{u7qK@J\u001A $#9*\u0001\u000FR\rï§ýåùÂÁ\u0091ÑÑæ¹¼¾Â\u0089", "Ø²\u0011¸\u0001±;6ö")
                + result.Instructions
                + Decrypt("", "\u008BL<»\u0004É");

            // The request is built from decoded fixed pieces around the topic, which appears
            // twice, and the requested length as text. The source piece is added only when source
            // is not blank, so an empty related list leaves it out.
            var request = Decrypt("KI]]Xxi0", "")
                + result.Topic
                + Decrypt("\u0006g", ";èyÈ-úå¤\u0096\u000C¹")
                + Decrypt("¡¾·«", "t³7-\u000F\u0004=T")
                + (string.IsNullOrWhiteSpace(source) ? "" : Decrypt("qV.3+-(YJ\u0011", "") + source + Decrypt("é\u009A", "«\u001DKuû¼YÊ¤Ìi"))
                + Decrypt("óÈÁù", "Z\u009Eµ0õ}uB´")
                + Decrypt("=ôáëóñÍÅ×ÊúÍ", "ü&\u0092ÄÙ{\u0005èi\t¯")
                + Decrypt("\u0019\u001B\u0001&='1\u0016\tS\u001B¡ûúûðÅÙË\u0099¡¥¡\u00A0¨Ã\u009E\u0099\u009D saeu@\nEP^2m=(B", "\u0088,\u0089õCVí>¾`")
                + $"{result.Length}"
                + Decrypt("ê¦·\u00AD\u0082\u009EÔ\u0092m*}}qAY\\\u0015H", "ýBHB\u0003Ñ\u0080Ý")
                + Decrypt("Ý×ºi-ztV\tC^S5 *z\u0013\r\u001F\u0013\u001Cð«æñÅ\u0087ÚÚÌª©ñ¶¾\u008B\u0088Ô\u009B", "\u000B/»ú8±")
                + result.Topic
                + Decrypt("7~\u0004\u001FS\u000Eéí¯ðôÖØÆ\u0099¬®\u00A0°ü\u008A\u0084Ñ\u0081or|5oVG\\YM?ct\u0012\u0016I\u001D\u0002\rñ¬ñÿ\u0081ÌÆÐÛ¡¹··\u0094Éä", "yÅß8(C\u008Df\u0098¸")
                + Decrypt("t@2\u001D\u0010\\ÎëãóûÉÚÚ\u009B¤¦¢º¿\u0091\u0098\u009A\u0094e)d\u007FlJYTR.=;xW", "\u001Crò×ùë\u008Cx¯ÕÜ")
                + Decrypt("×\"O\u007Fe>PB\\H%-=39D\u0007\u001B\nôô¢µéÐÏ\u0091Ì×£í´ñ\u0082É\u0093\u009F\u009FtlwoG[\u0010QQ) <-\u0004\u000CO\u0014\u0004¤ê²êÐÆÍÐ\u0092ã\u008B§·¶\u0082Í\u0081\u0088jdv8kNH\u0014[o)p46\u0004\u001E\u0012\u0019õíý¶ûËÙ\u0092Õ©´º¦òé", "9§©p")
                + Decrypt("ÍÊÃÿ", "Ä\u0019a¡")
                + Decrypt("", "Î<\u001A/·^IÚ");
            #endregion

            // ChatModel.GPT maps to the GPT-3.5 Turbo 16k constant. Any other model is resolved
            // through OpenAiClient.GetModelName.
            float temperature = result.Temperature;
			var model = AiState.Options.Model == ChatModel.GPT ?
                Models.Gpt_3_5_Turbo_16k :
                OpenAiClient.GetModelName(AiState.Options.Model);

            #region stream
            // The stream is read off the UI thread, and each part is posted to uiContext so the
            // editor is only changed there. A cancellation request throws at the next part and
            // leaves the parts already inserted in place.
            await Task.Run(async () =>
            {
                await foreach (var kPart in 
                    OpenAiClient.StreamChatAsync(
                        instructions, request, temperature, model))
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        uiContext.Post(o =>
                        {
                            context.NotesEditor.InsertText(kPart, out var _, true);
                        }, null);
                    }
                });
            #endregion
        }

        /// <summary>
        /// Loads the thought's graph, throws with the thought id on failure, and joins the names of
        /// its Related thoughts with a decoded separator. With no related thoughts the result is an
        /// empty string.
        /// </summary>
        private string GetRelatedNames(Guid thoughtId)
        {
            var names = new List<string>();
            var response = App.Brain.GetThoughtGraph(thoughtId, false, false);
            if (!response.IsSuccess())
            {
                throw new Exception(Decrypt("\u0087¤§µ\u0084Ç\u0080\u009A\u0088$lwm\0SFZI$\"%x8\u0014\u000C\u0004\u0013¢ïÿå¾ÑÄÜÏ¦\u00A0»ö", "ÕJ¡\u0003²«") + $"{thoughtId}");
            }

            foreach (var thought in response.Data.Related)
            {
                names.Add(thought.Name);
            }

            return string.Join(Decrypt("\u0002\u0015", "AÑ^¼=\u009D\u0081-C©"), names);
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters cut to 16 bits, so the key needs
        /// at least four characters. Character i is XORed with (seed + 7·i) % 255, so only its low
        /// eight bits change, and applying the same key again restores the input. Example: seed 300
        /// gives masks 45, 52, 59 for i = 0, 1, 2.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
		#endregion
	}
}
