/*
 * Runs the "Notes.Generate" command by opening a prompt dialog near the mouse, waiting for the
 * user to finish or cancel it, and then streaming generated text into the main view model's note
 * generator. Execute picks or prepares a Model.Prompt, shows a MainWindow for it, and awaits a
 * TaskCompletionSource that the dialog's Done or Cancel events complete. It then builds a note
 * prompt and a topic prompt from the dialog's response and feeds them to Helpers.GetResults.
 * DecodeString rebuilds the fixed prompt text and separators from encoded literals at run time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Xwt;
using WelreLio.Desktop.UserInterface;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.Interfaces;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using WelreLio.Core.KnowledgeNetwork.Repository.Abstractions;
using WelreLio.Data.Sqlite;
using WelreLio.Desktop;
using WelreLio.Desktop.Common;
using WelreLio.Desktop.Common.Repository.Abstractions;
using WelreLio.Desktop.Common.Services;
using WelreLio.Desktop.Common.Stopwatch;
using WelreLio.Desktop.Messages;
using WelreLio.Desktop.Services.Settings;
using WelreLio.Desktop.Services.Settings.Model;
using WelreLio.Desktop.ViewModel;
using WelreLio.Desktop.ViewModels;
using IDispatcher = WelreLio.Desktop.Common.Services.IDispatcher;
using System.Linq;
using System.Net.Http;
using OpenAI;
using OpenAI.ObjectModels;
using WelreLio.Desktop.Behaviors;
using WelreLio.Desktop.ViewModels.Prompts;

namespace WelreLio.Desktop.Behaviors
{
    [TargetCommand("Notes.Generate")]
    public class GenerateNoteBehavior : AbstractCommandRequestBehavior
    {
        /// <summary>
        /// Starts the request with no selected node id and the UI synchronization context, so
        /// streamed chunks can later be posted back to the UI thread.
        /// </summary>
        public override void Handle(MainWindowViewModel mainWindowViewModel)
        {
            ExecuteRequest(mainWindowViewModel, null, UiSynchronizationContext);
        }

        /// <summary>
        /// Completes only after the dialog closes and, unless it was cancelled, after every
        /// streamed chunk has been posted.
        /// </summary>
        protected override async Task Execute(MainWindowViewModel mainWindowViewModel, string selectedNodeId, CancellationToken cancellationToken, SynchronizationContext ?synchronizationContext, PromptContext _prompt = null)
        {
            Model.Prompt? prompt;
            // With no stored prompt, a fresh one is built from the active thought. The stored
            // prompt is reused as is while BoolButtonFlag is set. Otherwise the stored prompt is
            // reset to the active thought, with its entity cleared and Deleted turned off.
            if (OpenAIService.Prompt == null)
            {
                prompt = new Model.Prompt()
                {
                    Model = ((DesktopBrain)Application.KNSingleInstance).ActiveThought.Name,
                    Created = ((DesktopBrain)Application.KNSingleInstance).ActiveThought
                };                
            }
            else if (OpenAIService.BoolButtonFlag)
            {
                prompt = OpenAIService.Prompt;                
            }
            else
            {

                prompt = OpenAIService.Prompt;
                prompt.Model = ((DesktopBrain)Application.KNSingleInstance).ActiveThought.Name;
                prompt.Created = ((DesktopBrain)Application.KNSingleInstance).ActiveThought;
                prompt.Entities = null;
                prompt.Deleted = false;
            }
            // The dialog receives the prompt chosen above and returns its edited result through
            // its button events.
            var mainWindow = new MainWindow(Application.Window.Screen, Application.SettingsService.Settings, Application.RuleManager, Application.KNSingleInstance, prompt);

            // Centres the dialog on the cursor. For example, a cursor at X=900 and a window 400
            // wide gives a left edge at 700.
            var mouse = Xwt.Desktop.MouseLocation;
            mouse.X -= mainWindow.Width / 2;
            mouse.Y -= mainWindow.Height / 2;
            mainWindow.Location = mouse;
            mainWindow.SetMainWindowLocation(mouse);
            mainWindow.SetMainWindowScreen(Application.Window.Screen);
            mainWindow.Show();

            // Bridges the dialog's button events to this async method, so the await below resumes
            // only when one of the buttons is clicked.
            TaskCompletionSource<Model.Prompt> taskCompletionSource = new();

            // Done completes the task with the edited prompt and clears BoolButtonFlag, so the
            // next run takes the reset branch above.
            mainWindow.DonePromptButtonClicked += (_, promptResponse) =>
            {
                taskCompletionSource.SetResult(promptResponse);                
                OpenAIService.BoolButtonFlag = false;
            };
            // Cancel also completes the task, but sets cancelFlag so the code after the await
            // returns early.
            mainWindow.CancelPromptButtonClicked += (_, promptResponse) =>
            {
                taskCompletionSource.SetResult(promptResponse);
                cancelFlag = true;
                OpenAIService.BoolButtonFlag = false;                
            };
            // Clears any cancel state left from an earlier run before waiting on this dialog.
            cancelFlag = false;

            var response = await taskCompletionSource.Task;
            // On cancel, releases the generator's busy state and skips generation entirely.
            if (cancelFlag)
            {
                mainWindowViewModel.NoteGenerator.IsBusy = false;
                return;
            }

            // Records the prompt context that was passed in as a parameter, not the dialog's
            // response.
            OpenAIService.PromptHistory.Add(_prompt);

            string ?requestedNotePrompt = null;

            // A deleted response takes its text from the topics of the note behind Created, which
            // must be a Model.Thought. Otherwise a non-null entity supplies its name. When neither
            // holds, the value stays null and the topic prompt leaves it out.
            if (response.Deleted || response.Entities != null)
            {
                requestedNotePrompt = response.Deleted ? GetPromptNote(((Model.Thought)response.Created).Id) : response.Entities.Name;
                
            }

            // Wraps the response's instructions, prompt text and model between fixed decoded
            // segments to form the content request.
            string notePrompt = DecodeString("\u0011 #}\u0005\u0019\u0017Yáé®ôïÐÃÂÌÞ¨¹ô¯\u008A\u0088\u0084×\u0099ccqiC]UD\u001E(-!1\u0005\u0007\u0018\u0018]êäæüÓ\u0087ÈÚÎã¿¢½\u00AD\u0095Í\u009B\u0095#k1koCN]]+,4w*\n\u001C\u001A\u0019¯¨Öùè\u0084ÊÀÜà¨\u00A0¹¥Ã\u008B\u009D\u0094opkq<WE\u0011KO#,?{\u000B\u0007P\u0003\u0016à¬ó", "\u0085Î>µ¯bÇ4")
                + response.Instructions
                + DecodeString("\u000CS\u0016àæèãüÃÎ\u009C\u0099\u0084\u0088î\u009B\u0093·Ê\u009D\u009Dal.atF\nAJP+= {\r\u001BP\u0010\u000BìèööÈÆÊÅ\u009D°£³\u00ADÀ\u009E\u0081\u0080Ûrn2{EB@\u0015L1%'1;\u0003\tT\u000Cëýø·êÊ\u008CÇÒ¤èº¥¸\u0096Åø", "")
                + DecodeString("\u0013haY", ")½À\u00967zÜßË\"?")
                + DecodeString("JD_X\0a\u000B ;-\u000B\u0018\u0017Yá§àúèÆ\u008AÐÚÐ³¹ô¯\u008A\u008CÐ\u0083\u0091vdw;VAQC\u001E1$6z\u0014\u001B\n\u0004]ôùýïÉÃËÆ\u009C·¥ñ¡°\u0093Ãþ", "²\u0083\u0018ÏÊ\\")
                + DecodeString("ÀÙÖ\t", "u\u0081W\u009FW¯\\")
                + DecodeString("³\u008EjnttvHHG\u0001H", "úw\u0004~NS")
                + ""
                + $"{response.PromptText}"
                + DecodeString("", "t«c\u000F\u0019ºÀÌ")
                + DecodeString("ùû¦\u0086Ð\u0099\u0091r-grOY\\N\u001E7)#?\0\u001CO\u0002\u0015á«æöÐÎÍ\u0095Ò¢§´ø¿", "ð?Äß=\\\u001AÕÔ\u009C")
                + response.Model
                + DecodeString(",s;\u0012H\u001B\u001E\u0018¤íûëÓÓ\u008EÙÕ\u00AD¯ñ±±Æ\u0094\u009B\u008Eq*bmrKLFBli\u0019#~\u0008\u0019\0\u000E¡êê¶ùÍÍÔÜ²¢\u00A0¡òé", "")
                + DecodeString("\u000F\teD[e\u00012(\n\u000C\0\u0001\u0013¤íýëÍÆÚÁÕ\u00AD\u00ADñ¾°\u0094Í\u009C\u009EbnxvxU\r@Tb!5;.E\u001E\u0016\u001BåéíÿñÍßË\u0097Ê", "/Â\u000B%")
                + DecodeString("NG\\r", "\u0001\u0093bl\u00ADó")
                + DecodeString("óÂÍ±£¾ú\u008C\u0089\u009D\u009D\u0099j{}:S]CSN~A", "")
                + DecodeString("\u0001\u0013o2-o\"5\u0001KQYãïïçýÀÞÔÊ\u009F\u00A0¢¸·\u008D\u009E\u0095\u0093Þdt4z\u0002Z@V] l'5A\u000C\n\u0018\u0012ðî²ø\u0080ïËÔØª¤¶ôÿ\u0091\u0085\u0091\u0089f*28hIXX_b;5',\0\u001F\u0016\u0014õ¨îø½\u0098Ã\u0083\u0087ìçíöü\u0094\u0085\u0084\u0094d'|plQOB]Q2m55BU\u0018E@¥íýþ\u0081ÛÀ\u0096ÒªåØ", "½\u0005núÊïì\u0093/")
                + DecodeString("", "Íù¾\u00954bI%à~\u0015")
                + DecodeString("\t\u000BgJ%g:=9CGQ\u001B\u0017çÿõøÖÌÂ\u0097Øª\u00A0¿µ\u0096\u008D\u008BÖ\u009F|,r:RXNUXd-=+@\u0004\u0006\u0010\u001Fèèþà¿ÊÄÇÏ±çÚ", "³AbÌ1\u0010\u0085=")
                + DecodeString("üø\u008A\u0095\u0088Ô\u009A#ddu}C_\u0014]-%<8)\0\u0008S\u0018ø¨î¶îÔÊÑÜà¡¡§ü\u008C\u0098\u0095\u009Drbj5pJYEK\u0011L", "")
                + DecodeString("ëí\u0081¨\u0087É\u0084\u009F\u008Cch4s[YXRP6l~wLH\t\u0019\u000F¤ê²ñÏÕÇÏÓ\u00AD¾°´ÿ\u0094\u0098\u0098\u009E-\0", "«K»\u0014uUÔ¦Î ")
                + DecodeString("Ý×«uh4oJL\u0010\t\u001E&$2(\0\u000B\u001B\u0013\u000F¤íýõÌÈÙÐØã¨¨ø¾Æ\u009E\u0084\u009A`o1~pT\rVW-*;&+\n\u0018\u0016\t¯\u0082", "")
                + DecodeString("\u0097á\u009Bº¤¯\u008B\u009E\u009C\u009D!i/arVO\u0012N)3&u=C\u001A\u0010\u0011\r¦âò»\u0088\u0089Óßß·\u00AD°®\u0084\u009A\u009CÖ\u009Bj~3sUIC_^d?7!\u0014KN\u0006\tàâ±ùì\u0086\u0087ÝÏ£¥¹´ôËæ", "")
                + DecodeString("P¤ØçëÒÈÛÛØã«ñ¯°\u0094\u0089Ô\u008Cj~y8~\u0006]UR0i?1~\u0011\u001B\u001CZ«¨ìþüÖÊÑÍ¥µ½õº\u008C\u0098Ñ\u009Aokj5hFRE\u0014\u001F5873B\u0008\u0003WT¯îüöÅ\u0082\u0085\u0098·", "\u008F!n^\u001CÒOìOp¢Þz\u0008")
                + DecodeString("®ªÂííÔÂÁÕ¦é±÷©\u008A\u009E\u0097Úu`d\u007F>D\u000CC[(:o9;D\u001F\u001A\u000Båâ®¿¼ÀÂÐÊÞ¥¹±©\u0091É\u0096\u0098\u008C&d`zN@S^D (s8\u000E\u0004\u000BV\táóæµ\u0080ÔÛÖÔã«¢øõÌÇ\u009D\u008Fbfx{?GCP\u001B &<3tOF]p", "")
                + DecodeString("¦²ÊÕÕÜÚÉ\u00AD®ñ¹ÿ\u0091\u0082\u0086\u009F#}xlw\u0006L\u0014K# \"w1\u0003L\u0013ZãéìýéÍÈÙ\u0099£¯¯§½\u0080\u009E\u0094\u008As'hzn\u0003C_TV((t8\r\r\u0015[^öùðò\u0081ÉÜ\u0096Ý°£»ªÀ\u008E\u009DÕ\u0095jg{wE\u0007MZX&*\u007FR", "\u000E¹\u0099*Í\u009CðâT`þ`.0")
                + DecodeString("", "");

            // The requested text is added only when it is not blank, wrapped in single quotes and
            // followed by a newline.
            string topicPrompt = DecodeString("", "\"ª:R¾8ß")
                + response.Model
                + DecodeString("å\u0086", "2\u001ArÆÞP\u0082I")
                + DecodeString("", "gPî\u0083ÕÝÙ¨+ï\u0083z")
                + (string.IsNullOrWhiteSpace(requestedNotePrompt) ? string.Empty : ("'" + requestedNotePrompt + "'" + Environment.NewLine))
                + DecodeString("ÆßÔ\u000B", "D;üo\u0011\u0084\u000B§åÊn")
                + DecodeString("", "");

            // The dialog's temperature is passed through unchanged to the content request.
            float noteContentTempValue = response.Temperature;

            // Gpt4o maps straight to the library's Gpt_4o model, and every other kind is resolved
            // by the helper.
            var model = OpenAIService.Settings.ModelKind == ModelKind.Gpt4o ? Models.Gpt_4o : Helpers.CreateModelBasedOnKind(OpenAIService.Settings.ModelKind);

            // Consumes the stream off the UI thread so the window stays responsive while chunks
            // arrive.
            await Task.Run(async () =>
            {
                await foreach (String value in Helpers.GetResults(notePrompt, topicPrompt, noteContentTempValue, model))
                {
                    // Checked once per chunk, so cancelling stops the loop and raises
                    // OperationCanceledException out of Execute.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Each chunk is handed to the note generator on the captured context, in the
                    // order GetResults yields them.
                    synchronizationContext.Post(_ =>
                    {
                        mainWindowViewModel.NoteGenerator.GenerateNote(value, out _, true);
                    }, null);
                }
            });

        }
        /// <summary>
        /// Gathers the names of every topic attached to the note with the given id into one string.
        /// </summary>
        private string GetPromptNote(Guid noteId)
        {
            List<string> notes = new List<string>();
            var noteQuery = ((DesktopBrain)Application.KNSingleInstance).GetNote(noteId, false, false);
            // A failed lookup throws with the note id appended to the message, which aborts
            // Execute before any generation starts.
            if (!noteQuery.IsSuccess())
            {
                throw new Exception(Wordings.ExceptionRequestCouldNotBeExecutedFormat + $"{noteId}");
            }
            foreach (var topic in noteQuery.Data.TopicsList)
            {
                notes.Add(topic.Name);
            }
            // Topic names are joined in list order with a separator decoded at run time.
            return String.Join(DecodeString("\u009B\u009E", "fç\u00AD»p\t$ä"), notes);
        }

        /// <summary>
        /// Reverses a simple XOR encoding, character by character, and returns a new string of the
        /// same length as data.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to 16 bits by the
            // char cast.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The mask is (seed + index × 7) mod 255. For example, with seed 100, index 2 is
                // XORed with 114, and index 23 with (100 + 161) mod 255 = 6.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
} 
