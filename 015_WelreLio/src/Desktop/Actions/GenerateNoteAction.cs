/*
 * Shows an options window near the mouse pointer and waits for the user to generate or cancel. On
 * generate, it builds a prompt from fixed text pieces plus the chosen note type, length and title,
 * and optionally the names of child notes. It then streams an OpenAI completion into the chord
 * action's note editor. Static state in GenerateNoteSettings carries options between runs:
 * LastOptions, KeepLastOptions, Usage and AiOptions. The window's events complete a
 * TaskCompletionSource that the action awaits, so both handlers must be attached before that
 * await.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OpenAI.ObjectModels;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Results;
using Xwt;

namespace WelreLio.Desktop.Actions
{
    [RegisteredAction("Notes.Generate")]
    public class GenerateNoteAction : AsyncActionBase
    {
        /// <summary>
        /// Hands off to StartExecution with no screen and the cancellation token inherited from
        /// AsyncActionBase.
        /// </summary>
        public override void Execute(ChordAction chordAction)
        {
            StartExecution(chordAction, null, ActionCancellationToken);
        }

        /// <summary>
        /// The actionArgs value is used only to register usage after the user confirms.
        /// </summary>
        protected override async Task ExecuteAsync(ChordAction chordAction, string screen,
            CancellationToken cancellationToken,
            SynchronizationContext synchronizationContext, ActionArgs actionArgs = null)
        {
            GenerateNoteOptions options;

            // There are three cases. With no saved options, fresh ones point at the active
            // thought. With KeepLastOptions set, the saved options are reused unchanged. Otherwise
            // the saved options are retargeted to the active thought, and any child selection is
            // cleared so it cannot point into another thought.
            if (GenerateNoteSettings.LastOptions == null)
            {
                options = new GenerateNoteOptions
                {
                    Title = ((BrainSession)ApplicationExe.Brain).ActiveThought.Name,
                    Thought = ((BrainSession)ApplicationExe.Brain).ActiveThought
                };
            }
            else if (GenerateNoteSettings.KeepLastOptions)
            {
                options = GenerateNoteSettings.LastOptions;
            }
            else
            {
                options = GenerateNoteSettings.LastOptions;
                options.Title = ((BrainSession)ApplicationExe.Brain).ActiveThought.Name;
                options.Thought = ((BrainSession)ApplicationExe.Brain).ActiveThought;
                options.SelectedChild = null;
                options.IncludeSelectedChildren = false;
            }

            GenerateNoteWindow window = new(((WindowFrame)ApplicationExe.MainWindow).Screen, ApplicationExe.Settings.Theme,
                ApplicationExe.Resources, ApplicationExe.Brain, options);

            // Centres the window on the pointer, then lets FitToScreen pull it back inside the
            // screen. For example, a pointer at (800, 600) and a 400x300 window give a location of
            // (600, 450).
            Point location = Xwt.Desktop.MouseLocation;
            location.X -= window.Width / 2d;
            location.Y -= window.Height / 2d;
            window.Location = location;
            window.SetAnchor(location);
            window.FitToScreen(((WindowFrame)ApplicationExe.MainWindow).Screen);
            window.Show();

            // Either window event completes this source, which turns the event-driven dialog into
            // a single awaitable result.
            TaskCompletionSource<GenerateNoteOptions> selection = new();

            window.Generate += (sender, selected) =>
            {
                selection.SetResult(selected);
                // Clearing KeepLastOptions after either outcome means the next run takes the
                // retargeting branch unless something sets the flag again.
                GenerateNoteSettings.KeepLastOptions = false;
            };

            window.Cancelled += (sender, selected) =>
            {
                selection.SetResult(selected);
                Canceled = true;
                GenerateNoteSettings.KeepLastOptions = false;
            };

            // Reset before awaiting, so a cancel from an earlier run cannot carry over. Only the
            // Cancelled handler sets the flag back to true.
            Canceled = false;

            GenerateNoteOptions selectedOptions = await selection.Task;

            // On cancel, the editor's generating flag is cleared, and usage is not registered.
            if (Canceled)
            {
                chordAction.NoteEditor.IsGenerating = false;
                return;
            }

            GenerateNoteSettings.Usage.Register(actionArgs);

            string childrenContent = null;

            // IncludeSelectedChildren takes precedence. It sends the names of every child of the
            // thought, while otherwise only the one selected child's name is sent.
            if (selectedOptions.IncludeSelectedChildren || selectedOptions.SelectedChild != null)
            {
                childrenContent = selectedOptions.IncludeSelectedChildren
                    ? GetChildrenText(((Thought)selectedOptions.Thought).Id)
                    : selectedOptions.SelectedChild.Name;
            }

            // The instruction text is the decoded fixed pieces joined in order, with NoteType,
            // Length and Title placed between them. Length is turned into text through string
            // interpolation.
            string instructions = string.Concat(new[]
            {
                Decode("ÜãæºÀÚÊ\u0096Üªë³ª\u0093\u008E\u009D\u0081\u009Dj\u007F2mHFZ\u0015[&$4*>\u0012\u0008\u0007[ïèâüúÊÛÝ\u009A¯§»³®Ä\u008D\u009D\u008B!}|soW\u000B]W`&n&,\u0006\t\u0018\u001E\u0016ãé´ïÍÙÙÔ\u0090å\u0095¼¯Á\u0089\u009D\u0093Ýjb\u007Fc\u0001ICZR3.6y\u0014\u0008N\u0006\u000Cæëú¸öÈ\u008DÀÓ§é°", "S\u0095ÓÈN\u0017YØ"),
                selectedOptions.NoteType,
                Decode("\u008BÒ\u0095`fhc|CN\u001C\u0019\u0004\u0008n\u001B\u00137J\u001D\u001D\u001Eí\u00ADàóÇ\u0089ÀÅÑ¨¼§ú\u008E\u009AÏ\u0091\u0088lhvvHFJE\u001D0#3-@\u001E\u0001\0[õï±úúÃÃ\u0094Ë°¦¦¾º\u0080\u0088Ó\u008Dk}x7jJ\u000CGR$h:%8\u0016Ex", ""),
                Decode("JCXv", ""),
                Decode("®cz{->fC^J.;*v<D\u0005\u001D\rå§ï÷óÖÞ\u0091Ì×£í\u00A0´\u0092\u0080\u0093×\u008Anl`;VAU\u0017K6)!z\u0011\u001A\0\0\u0014àîá¹ÔÈ\u008EÌÓ¶äÛ", "[GîiåÎÎ\u000F"),
                Decode("\u0099\u0096ïÃ", "ÞÄ\u0082\u008E\u001BX\u0014|ÓC\\@¹"),
                Decode("", ""),
                Decode("", "ä/\u001Cv¤\u007F"),
                $"{selectedOptions.Length}",
                Decode("Ñ\u008Foujf<JD\u0011TZ(* 3Lc", "L.á\u0095´\u001E/ÊæÊ\u000B"),
                Decode("", "AÉ¿K'Â1"),
                selectedOptions.Title,
                Decode("µü\u0082\u0099Ñ\u008Chb.suQYE\u0018S/#1{\u000B\u0007P\u000E\u0011ðþ³éÔÅÂ×Ï½åò\u0090\u0094Ç\u0083\u0080\u008Fp+p|\0CGSZ&846+Hg", "u.UÜÝ"),
                Decode("", "h7ë\u0017\u0084¬\u008B¯+ÙÈç×\""),
                Decode("¦¿´ª", "lKêè\u001BXd\u0013\u0010Î\u001B"),
                Decode("ôË¶¸¼·Á\u0085\u008E\u0084\u0096acdt\u0001ZZZX7qX", " Þ\u001E\u009Aõ¼Õ÷¨ùD@"),
                Decode("òÆ¸\u0087\u009E#~y}?\u0005\rWS#;14*\0\u001ES\u001CîäãùêÁÏ\u0092Û¹ç¯õ¯\u0093\u008B\u0092\u009D sa5xFD^LZf,t\u0013\u0007\u0008\u0014\u001E\u0010â\u00A0³íÉÍÝÓ\u009Dçë¥¶\u0095\u008B\u008AÕ\u008Ea{`|SB@A\u001C\"$qd7WSX[¡ª°àñÐÀ×\u009A³\u00AD¿¤¸\u0097\u008E\u009C\u008D!ia6!L\u0019\u000C\u0019!)*u/\u000CJ\u001E\u0016Q\u008C", "\u0002R+`HªOHÞî\u0012"),
                Decode("", ""),
                Decode("ÂÖ¨vi3nIM\u000F\u001B\u001D'#3+\u0001\u0004\u001A\u0010\u000E£ìþôóÉÚÑßâ«©÷¿Å\u009F\u0083\u009Bal0qqW\u000CPR$+$42\u001CK\u001E\u0010óóý»\u0096", ""),
                Decode("", "nG1å\u00A0a\u0089uîís"),
                Decode("", "\u000CeYÙ"),
                Decode("\u0005\u000FcN!k&1\u0005GPU\u001FëëãùüÒÈÆ\u009B¤¦¼»±\u0092\u0089\u0097Ú`p0v>V\\RY$h)9/D\t\u001E\u0016ãìÿàó×ÏÂ\u0096µ", "j\u0089?ô&Ì"),
                Decode("\u009E\u009A\u0092½½¤²\u0091\u0085\u0096Ù`(xyo@\u000BEP4/n4|\u0013\u000B\u0018\n_éë´±\u0082ÊØÖÌ¤¯§¿\u0093\u009BÏ\u0090\u0092w,zn@DFU\u001D0.*-LG\u001D\0\u001Fëªðë¿\u008CÄÀÚ®\u00A0³ýðï", ""),
                Decode("", "Ó¬\nÅ+](\u001A"),
                Decode("'1KjT_[N,-p6~\u0012\u0003\u0001\u001E¡ÿæâõ\u0084Ê\u0092É¡®¼õ³\u0085Ê\u0085\u0090rbk56\u0003IYYM'. >\u0010\u001AP\u0011\u0011÷¬úîÀÄÆÕÔ¾®¶ù\u0082\u0088\u0082\u0091Üpnjm\u000C\u0007]@_+j0+\u007FLG^\u0012öèüþý\u0085ÍÝÞáª\u00A0º¹ÎÁØ×\u000B", ""),
                Decode("", ""),
                Decode("\u0094à\u0081¡§ü\u0080\u0085\u0095\u009D ebz\u007FHY\u001D\u0018O39t/\n\u001B\u0015\u0012^å¬ñûÂÃÛßÞ¯ë±±\u0081\u0095\u008F\u0096\u0088aya9OI\u000EAT&##x0\u0011\u0003T\u0017ëçõ·ÿÇÃÅßá¼§³ý\u0094\u008A\u0080\u0098fznfu\u0008\u000BFQ%g-:2\u0017\u000F\u001F\u000C_òâ´è×ÛÂØË«¨ó³\u008FÈ\u008EÖ\u009Ejhv:CD@UVd$<y\u0014\u000F\u000BU\u0010êäô¸ýÃÁÛÌîé¤¿»\u008BÌ\u0087\u0092plu7sJ^V\u001A!h-7>\u000F\u001F\u001B\u001Aë§íýýÑËÒÌÚ´¾ô´\u008CÉ\u0084\u009F\u009Bo\u007F4tUG\u0010[W+)s8\u0004\u0004\0\u0001]ðã÷¹ÃÈÀÁÙ\u00AD¾ñ¬°Æ\u009E\u0081\u0089qedv{\u0006DZ\u001B#i38:\0L\u0011\u0016îëä¸\u0097", "SI\u009F}\u0017óâ")
            });

            // The extra context always carries the title. The children block and its surrounding
            // pieces are added only when childrenContent has visible text, so an empty child list
            // adds nothing.
            string addInfo = Decode("", "\u0084\u001EEâSb") + selectedOptions.Title + Decode("J;", "") +
                             Decode("©¦¿\u0093", "Ú\n\u0084\u001BÜ\u0098ìá¯ùµp") +
                             (string.IsNullOrWhiteSpace(childrenContent)
                                 ? ""
                                 : Decode("òÞ¥¡»¿²\u008A\u008A\u009EÙBgabx\\_\u0008\u0019 ", "3 9'3¾\u0012Ê\u0019¶") + childrenContent +
                                   Decode("ç\u0084", "_Q\u009E8P®?Cï")) +
                             Decode("Ñ)&\u0018", "æy©òÏº") +
                             Decode("wY$#?x&\t\u0018\u0006[ìæäò¾ÇÉßÕ¶ò", "¥½^sÝµw?");

            float temperature = selectedOptions.Temperature;

            // Gpt4o maps straight to the library's model constant, and every other request model
            // goes through GetOpenAIApiModel.
            string apiModel = GenerateNoteSettings.AiOptions.RequestModel == AskType.Gpt4o
                ? Models.Gpt_4o
                : OpenAIService.GetOpenAIApiModel(GenerateNoteSettings.AiOptions.RequestModel);

            // Task.Run keeps the streaming loop off the calling context. Each chunk is posted back
            // to synchronizationContext, so the editor is only touched there.
            await Task.Run(async () =>
            {
                await foreach (string response in OpenAIService.GetStreamedDataFrom(
                                   instructions, addInfo, temperature, apiModel))
                {
                    // The check runs only after a chunk arrives. Cancelling throws out of the
                    // loop, and text already posted stays in the editor.
                    cancellationToken.ThrowIfCancellationRequested();

                    synchronizationContext.Post(_ => { chordAction.NoteEditor.InsertStreamedText(response, out _, true); }, null);
                }
            });
        }

        /// <summary>
        /// Returns the names of the thought's child notes, one per line, or an empty string when
        /// there are none. A failed lookup throws, with the thought id appended to the message,
        /// instead of returning partial text.
        /// </summary>
        private string GetChildrenText(Guid thoughtId)
        {
            List<string> result = new();

            NotesResult resultData =
                ((BrainSession)ApplicationExe.Brain).GetChildNotes(thoughtId, false, false);

            if (!resultData.IsSuccess())
            {
                throw new Exception(string.Concat(
                    Decode("x-<<3~\u000B\u0003\u0007Zæíû¶éÌÄÇÞ¨³î²®\u0082\u009A\u0099Øfh|5hKED_W2m", "d.PX\u0007\u00915V5ö²®<«"),
                    $"{thoughtId}"));
            }

            foreach (NoteData oneNodeData in resultData.Data.NodesData)
            {
                result.Add(oneNodeData.Name);
            }

            return string.Join('\n', result);
        }

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters. It then XORs each data
        /// character with (seed + 7 × index) mod 0xff. For example, with a seed of 100, index 2 is
        /// XORed with 114. Because XOR undoes itself, running the output through again with the
        /// same key restores the input. The data length sets the output length, so empty data
        /// yields an empty string.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 0xff));
            }

            return new string(chars);
        }
    }
}
