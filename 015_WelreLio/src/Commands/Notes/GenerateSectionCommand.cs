/*
 * Base class for commands that have an OpenAI chat model generate a section of text in the text
 * assistant. A derived class calls ProcessPrompt(parent, prompt, input). That method builds a
 * fresh chat client, marks the editor as generating, publishes its cancellation source and itself
 * on TbClient, and registers a progress operation before it awaits the derived GenerateSection.
 * ProcessPrompt(prompt) sends a query built from a fixed role text followed by the prompt. The
 * finally step then removes the prompt mark and stores a merged diff of the scope text from before
 * and after. Unless a failure occurred or alreadyProcessed is set, it also moves the editor into
 * pending confirmation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.CoreUi;

namespace WelreLio.Commands.Notes
{
    public abstract class GenerateSectionCommand : TextAssistantCommandBase
    {
        /// <summary>
        /// Created anew by SetOpenAiChatApi at the start of each ProcessPrompt(parent, prompt,
        /// input) run and null before the first one, so ProcessPrompt(prompt) must be called within
        /// such a run.
        /// </summary>
        protected OpenAiChatApi? openAiChatApi;
        /// <summary>
        /// Never assigned in this class. When true, it suppresses the cancel message, the editor
        /// state changes in cleanup and the completion message.
        /// </summary>
        protected bool alreadyProcessed;
        /// <summary>
        /// Reset in PrepareUiForAiGeneration and set by HandleException for failures other than
        /// cancellation. The catch block runs before finally, so cleanup sees the flag and leaves
        /// the editor state alone.
        /// </summary>
        private bool exceptionOccurred;

        protected abstract Task GenerateSection(TextAssistant parent, string prompt, CancellationToken cancellationToken, SynchronizationContext ui, OpenOperation? operation = null);

        /// <summary>
        /// Requires Pro and AI to be enabled, and an idle assistant: no selection, not computing,
        /// thinking or locked, and no prompt mark in its text. The current editable must also be
        /// neither generating a section nor pending confirmation.
        /// </summary>
        public override bool IsAvailable(MenuWindow window)
        {
            return base.IsAvailable(window)
            && AssemblyState.IsPro
            && !ActiveAssistant.IsTextSelected
            && !ActiveAssistant.IsComputing
            && !ActiveAssistant.IsThinking
            && !ActiveAssistant.IsLocked
            && !ActiveAssistant.Editable.ContainsPromptMark(ActiveAssistant.Editable.Text)
            && !Tb.CurrentEditable.IsGeneratingSection
            && !Tb.CurrentEditable.IsPendingConfirmation
            && AssemblyState.IsAiEnabled;
        }

        /// <summary>
        /// Because this method is async void, the caller cannot await it, and exceptions from
        /// GenerateSection are handled here. The client and UI state are set up before
        /// GenerateSection runs. CompleteOperation runs only when nothing was thrown, because the
        /// catch block returns; the finally cleanup runs in every case.
        /// </summary>
        protected async void ProcessPrompt(TextAssistant parent, string prompt, string input)
        {
            var cts = new CancellationTokenSource();
            CancellationToken cancellationToken = cts.Token;
            // Captured on the calling thread and handed to GenerateSection along with the token.
            SynchronizationContext synchronizationContext = SynchronizationContext.Current;

            SetOpenAiChatApi();
            PrepareUiForAiGeneration(parent, input, cts);
            var operation = CreateOperation(input);

            try
            {
                await GenerateSection(parent, prompt, cancellationToken, synchronizationContext, operation);
            }
            catch (Exception exception)
            {
                HandleException(exception, parent, input, operation);
                return;
            }
            finally
            {
                CleanUpUiAfterAiGeneration(parent, input);
            }

            CompleteOperation(input, operation);
        }

        protected async Task<string> ProcessPrompt(string prompt)
        {
            // The key-type text and the role text are both decoded at run time by Unscramble. The
            // role text is three decoded pieces followed by the caller's prompt.
            string ApiKeyType = Unscramble("%ìÿ±ùíÃ\u008DÕÕâ¬¨§»\u0097\u0098Ó\u0096cgwb\u007FBI\u0013S/<*$-\u0016\u000E\u0006\u001Cò§ïûø\u0083ÞÃÙÑµ¡µ¯\u008D\u009BÞ", "[\u0012\u0096xÐ");
            string role = Unscramble(":Zöáãú½ÔÙÝÏ©£«õ¥\u008C\u009FÑ\u008Fisf5oLGT\u0018K#5 wB\u0008\u001E\u0013^üãæºÖÁÃÚ\u009D¶®¡©\u008F\u0089\u008AÕ\u008Bm\u007Fz9WOOA\u001C/+??*\u0007\n\u0011[öáõ·êÀÔÇ\u009A¨»ï¡¯\u008D\u009F\u0086\u009Co(fx3",
                "Æï\u0012ªÍ·¥\u0090Ï¹°") + Unscramble("1\0\u0003\u000F¤ù÷êÐÈÀÆÙã§¤««Æ\u009E\u009D\u0096sfh8}C\r@S'i>63\0L\u001C\u001C¡üçó½ÈÊÜÞµ¦©°ü\u0082\u0084\u0095Ønhz}uMM\u0011]S5(tvB\0^\u0012P¥«ÔÿÓÅÎØ\u009Aä¤\u00A0ùÇ®\u008D\u0090\u0090eevpC\0\0?6",
                "A§\u0088öÔ´") + Unscramble("°\u0083\u0097Ùumwb=SC]J%g\"42\u0004\u001F\u0010\u001F\u001A¦ôûî\u0082ÞÙÛÒå¨¶®\u0084\u008B\u009BÖ\u0094v,ri\u0001N@ZQ+<!cjm", "\u009B\u00A0x0ºª¥\u0012") + prompt;

            // A low temperature keeps the model's output close to deterministic.
            float temperature = 0.2f;
            string model = OpenAI.ObjectModels.Models.Gpt_4o;
            // Takes the token from the source published on TbClient rather than a caller's token.
            // That source is set in PrepareUiForAiGeneration and cleared during cleanup or failure
            // handling.
            return await openAiChatApi.RunQueryAsync(ApiKeyType, role, temperature, model, TbClient.OpenAiCancellationTokenSource!.Token);
        }

        /// <summary>
        /// Sums the key's first four characters into a char, where unchecked wraps the value past
        /// 65535, and then XORs character i with (sum + 7·i) mod 255. For example, a sum of 300
        /// gives masks of 45, 52 and 59 for indices 0, 1 and 2. Running the result through again
        /// with the same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char num = unchecked((char)(key[0] + key[1] + key[2] + key[3]));
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num) + i * 7) % 255);
            }
            return new string(array);
        }

        private void SetOpenAiChatApi()
        {
            // Each run gets a new HTTP client from the factory resolved through
            // AssemblyState.Services.
            this.openAiChatApi = new OpenAiChatApi(AssemblyState.OpenAiSettings, AssemblyState.Services.Resolve<WelreLio.Net.IHttpClientFactory>().CreateClient());
        }

        private void PrepareUiForAiGeneration(TextAssistant parent, string input, CancellationTokenSource cts)
        {
            // The mark is removed in CleanUpUiAfterAiGeneration using the same current text and
            // input.
            parent.Editable.PromptMarks.Add(Tb.CurrentEditable.Text, input, false);
            parent.Editable.IsGeneratingSection = true;
            TbClient.OpenAiCancellationTokenSource = cts;
            // The snapshots are taken before generation. Cleanup compares OriginalScopeText with
            // the new scope text to build ReplacedScopeText.
            parent.OriginalScopeText = parent.ScopeReader.GetScopeText(parent.ScopeType);
            parent.EditableTextBefore = parent.Editable.Text;
            TbClient.CurrentGenerateSectionCommand = this;
            exceptionOccurred = false;
        }

        private OpenOperation CreateOperation(string input)
        {
            // Created in progress and hidden, with a label made of a localized decoded prefix
            // followed by the input.
            OpenOperation operation = OpenOperation.Create(Localizer.GetText(Unscramble("mZt.<*\u00118\n\u000E\0\u0018ôîáûÒÌÞØÞÖ¥¬\u00A0²\u008D\u0087\u0083Ù", "") + input + Unscramble("", ""), 0, false), OpenOperation.OperationState.InProgress, OperationVisibility.Hidden);
            operation.Progress = 0;
            operation.Visibility = OperationVisibility.Hidden;
            // For one particular input value, the operation is not performed at the start, but it
            // is still returned and is later completed and performed.
            if (input != Unscramble("ß÷ëÃÞ\u009Aü§§µ¥¿\u0091\u0089", "B\u001FâM"))
            {
                AssemblyState.Nb.PerformCommand(operation);
            }
            return operation;
        }

        private void HandleException(Exception exception, TextAssistant parent, string input, OpenOperation operation)
        {
            // The running operation is closed first in every case, including cancellation.
            operation.State = OpenOperation.OperationState.Completed;
            AssemblyState.Nb.PerformCommand(operation);
            // Unlike other failures, cancellation does not clear IsGeneratingSection or the token
            // source here. The finally cleanup clears them instead, because exceptionOccurred
            // stays false.
            if (exception is OperationCanceledException)
            {
                if (alreadyProcessed) return;
                EndCanceledGenerating(input);
                return;
            }
            exceptionOccurred = true;
            parent.Editable.IsGeneratingSection = false;
            TbClient.OpenAiCancellationTokenSource = null;
            ShowExceptionMessages(input, exception.Message);
        }

        private void CleanUpUiAfterAiGeneration(TextAssistant parent, string input)
        {
            parent.Editable.PromptMarks.Remove(Tb.CurrentEditable.Text, input);
            // When this block runs, the editor returns to the default edit mode and is flagged as
            // pending confirmation, both on TbClient and on the editable.
            if (!alreadyProcessed && !exceptionOccurred)
            {
                parent.textBuffer.EditMode = AssemblyState.Preferences.DefaultEditMode;
                parent.textBuffer.IsThinking = true;
                parent.Editable.IsGeneratingSection = false;
                TbClient.OpenAiCancellationTokenSource = null;
                TbClient.IsNoteGenerationPendingConfirmation = true;
                parent.Editable.IsPendingConfirmation = true;
                parent.textBuffer.ClosePrompt();
            }
            // These steps run even after a failure or cancellation.
            parent.AdjustedScopeText = parent.ScopeReader.GetScopeText(parent.ScopeType);
            parent.EditableTextAfter = parent.Editable.Text;
            // Merge receives the four placeholder strings. Each placeholder's occurrences in the
            // result are then replaced with that placeholder's own decoded text.
            string newText = Ixlerio.Text.TextDiff.Merge(parent.OriginalScopeText, parent.AdjustedScopeText, Placeholder1, Placeholder2, Placeholder3, Placeholder4).Replace(Placeholder1, Unscramble("£Û", ""));
            newText = newText.Replace(Placeholder3, Unscramble("h\"M\u001C", ""));
            newText = newText.Replace(Placeholder2, Unscramble("QZ\nôþâð¡\u0081ÈÐÛÔ¡¿»®\u008C\u008DÝ\u0094\u0091jbf!\u0001H\0QX$|5<CAU\u000BG", ""));
            newText = newText.Replace(Placeholder4, Unscramble("", "ÛÕä×¶%Y\u0098<\u009E\u00A0§^"));
            parent.ReplacedScopeText = newText;
        }

        /// <summary>
        /// After closing the running operation, this shows a visible message at progress 100 that
        /// names the text, unless alreadyProcessed is set.
        /// </summary>
        private void CompleteOperation(string text, OpenOperation runningOperation)
        {
            runningOperation.State = OpenOperation.OperationState.Completed;
            AssemblyState.Nb.PerformCommand(runningOperation);
            if (alreadyProcessed)
            {
                return;
            }
            OpenOperation operation = OpenOperation.Create(Localizer.GetText(Unscramble("hYyQ1)\u0014?\u000F\r\u001D\u0017\tíäü×ÏÓÇÓÕ\u00A0«¥±°\u0088\u009EÚ", "") + text + Unscramble("", "û§³ú\u00ADMïÊò\u000E0«Æ\\H"), 0, false), OpenOperation.OperationState.Message, OperationVisibility.Hidden);
            operation.Progress = 100;
            operation.Visibility = OperationVisibility.Visible;
            AssemblyState.Nb.PerformCommand(operation);
        }

        private void EndCanceledGenerating(string input)
        {
            OpenOperation operation = OpenOperation.Create(Localizer.GetText(Unscramble("ÄåÝõÕÍèÓÓ¡¹³\u00AD\u0089\u0088\u0080»\u0093pbtpCFZ\\S-9\u007F", "èF\u0092Ã{Tà\u0088Q") + input + Unscramble("ÀëÿûúÊÁÑß", "n\u009A\u0017c0<\\ðÍ"), 0, false), OpenOperation.OperationState.Message, OperationVisibility.Visible);
            AssemblyState.Nb.PerformCommand(operation);
        }

        private void ShowExceptionMessages(string text, string exceptionMessage)
        {
            // The message is localized decoded text around the input, followed by a decoded
            // separator and the exception's message.
            OpenOperation operation = OpenOperation.Create(Localizer.GetText(Unscramble("åÂüÖ´¢\u0089°²\u0086\u0098\u0090\u008Cih`[sWCWQ\\'9=4\u000C\u001A^", "\u0083cUhs»`>{\u0097") + text + Unscramble("ÏñþòÀÈ", "\u009Añ)Ó\u0087Ã"), 0, false) + Unscramble("\u0018#", "¡£K\u0091«") + exceptionMessage, OpenOperation.OperationState.Message, OperationVisibility.Visible);
            AssemblyState.Nb.PerformCommand(operation);
        }

        /// <summary>
        /// Decoded once during type initialization and used only as markers for TextDiff.Merge and
        /// the replacements that follow it.
        /// </summary>
        private static readonly string Placeholder1 = Unscramble("", "y´s\u008DgÁá");
        private static readonly string Placeholder2 = Unscramble("", "\u0004F¯VkÎØèÝ`&");
        private static readonly string Placeholder3 = Unscramble("", "bèìª²\u0005a\t@");
        private static readonly string Placeholder4 = Unscramble("O[åíãóéÁÏ××¤æð", "ÀeeçL&Õe");
    }
}
