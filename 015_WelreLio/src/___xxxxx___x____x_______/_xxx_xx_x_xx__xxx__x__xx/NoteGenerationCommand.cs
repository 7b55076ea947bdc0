/*
 * Provides the shared run sequence for commands that fill a Notes document through an AI
 * generation service, and leaves the generation itself to the abstract GenerateNoteAsync.
 * StartGeneration creates a fresh cancellation source and service, prepares the document and
 * shared slots, registers a running progress task, and then awaits the subclass. FinishGeneration
 * always runs from a finally block. It rebuilds the document content from four marker strings, and
 * it raises the confirmation state only when neither _isCancelled nor _hasFailed is set. Errors
 * and cancellations are reported as notice tasks rather than rethrown. OptimizeContentAsync gives
 * subclasses a low-temperature rewrite of text through the same service.
 */
using Ixlerio.Windows;
using System;
using System.Buffers.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.Data;
using WelreLio.Data.Enumerations;
using WelreLio.Data.Objects;
using WelreLio.Input;
using WelreLio.Processors.GoalProcessors;
using WelreLio.Processors.Search;
using WelreLio.Screens;
using WelreLio.Screens.Dialogs;
using WelreLio.Tasks;
using Xwt;
using Ixlerio;
using WelreLio.Controls.Search;
using System.Net.Http;
using System.Security.Cryptography;
using WelreLio.Search;
using WelreLio.Helpers;
using WelreLio.Client;
using CalsaVia._xxx_xxxxx_x_______x_.______xx_xx___xxxxx_xx;
using OpenAI;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
    /// <summary>
    /// Base command for note generation features.
    /// </summary>
    public abstract class NoteGenerationCommand : __x__xx_xx___x___xxx_x__
    {
        /// <summary>
        /// The AI service for generating note content.
        /// </summary>
        protected WelreLio._x_xx__xx_____xxx___x__x._xx_xxxx___x_xxx____x__x _generationService;

        /// <summary>
        /// Whether the current note generation has been cancelled.
        /// </summary>
        protected bool _isCancelled;
        
        /// <summary>
        /// Whether the note generation was cancelled due to an error.
        /// </summary>
        private bool _hasFailed;
        
        /// <summary>
        /// Performs the note generation process.
        /// </summary>
        /// <param name="document">The Notes document.</param>
        /// <param name="prompt">The prompt for note generation.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="uiContext">UI synchronization context.</param>
        /// <param name="progressTask">The progress task of the generation.</param>
        protected abstract System.Threading.Tasks.Task GenerateNoteAsync(____x_xx__xx____x__xxxx_ document, string prompt, CancellationToken cancellationToken, SynchronizationContext uiContext, WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x progressTask = null);
        
        /// <summary>
        /// Determines whether note generation is available in the given context.
        /// </summary>
        /// <param name="context">The command context.</param>
        public override bool __x__xxxx__x_xx__xxxx_x(_x___xx____xxx_x___xxx__ context)
        {
            return base.__x__xxxx__x_xx__xxxx_x(context) &&
                   _xx__xx__x_x_xxx_xx_x_x_._____x__xx_x_xxxx___xxx_ &&
                   !_xx___xxxxxxx__xx_xx_xx_._x_xxx__xx_x_x_xx_xx_x &&
                   !_xx___xxxxxxx__xx_xx_xx_.___xxxxxx_xx_xxxxx_xxxx_ &&
                   !_xx___xxxxxxx__xx_xx_xx_.__x_x____xxxxx__xx_x__x &&
                   !_xx___xxxxxxx__xx_xx_xx_._xx_x__xx__xx_x___xx_xx &&
                   !_xx___xxxxxxx__xx_xx_xx_.__x____x____xx__x_xxx__.___x__xx_x___xx___xx(_xx___xxxxxxx__xx_xx_xx_.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x) &&
                   !__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x.___x__x_x__xxxxx_xxxxx_ &&
                   !__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x._xx_xxx_xxx_xx___x_xx_xx
                   && _xx__xx__x_x_xxx_xx_x_x_._xxxxx_x_x__xx____xxx_;
        }

        /// <summary>
        /// Called once this command has been approved to complete.
        /// </summary>
        /// <param name="document">The notes document this command will modify.</param>
        /// <param name="prompt">The prompt for note generation.</param>
        /// <param name="title">The title shown during generation.</param>
        protected async void StartGeneration(____x_xx__xx____x__xxxx_ document, string prompt, string title)
        {
            // A new source is made for every run and handed to PrepareController, which stores it
            // in a shared slot so the run can be cancelled from outside this method.
            var cancellationSource = new CancellationTokenSource();
            var cancellationToken = cancellationSource.Token;
            // The context is captured before the first await, so it belongs to the caller. The !
            // operator only suppresses the compiler warning and does not check for null at run
            // time.
            var uiContext = SynchronizationContext.Current!;
            // The service must exist before GenerateNoteAsync runs, because subclasses and
            // OptimizeContentAsync call it through _generationService.
            InitializeService();
            // PrepareController also resets _hasFailed, so a failure from an earlier run cannot
            // block confirmation in this run.
            PrepareController(document, title, cancellationSource);

            var progressTask = CreateProgressTask(title);

            try
            {
                // Any exception from the subclass, including OperationCanceledException, is caught
                // below. Because the method is async void, nothing is rethrown to the caller.
                await GenerateNoteAsync(document, prompt, cancellationToken, uiContext, progressTask);
            }
            catch (Exception exception)
            {
                // The finally block still runs after this handler. FinishGeneration therefore sees
                // the _hasFailed value set here, and the return skips CompleteProgressTask.
                HandleGenerationError(exception, document, title, progressTask);
                return;
            }
            finally
            {
                // Runs on success, failure and cancellation alike, so the title update and the
                // content rebuild always happen.
                FinishGeneration(document, title);
            }

            // Reached only when GenerateNoteAsync completed without throwing, after
            // FinishGeneration has already run.
            CompleteProgressTask(title, progressTask);
        }
        
        /// <summary>
        /// Optimizes the note content using AI.
        /// </summary>
        /// <param name="content">The note content to optimize.</param>
        /// <returns>The optimized content.</returns>
        protected async System.Threading.Tasks.Task<string> OptimizeContentAsync(string content)
        {
            // Both prompts are built from XOR-decoded fragments. The caller's content is appended
            // unchanged at the end of the user prompt.
            string systemPrompt = DecodeString("ú×Ö\u009DþÈÇÉíþö÷ÿ\u000EBKYA!W05;31C%&\u001DE¦ó\u008Eè\u00AD×ñÓª", "x3\u009E>W\u009F");
            string userPrompt = DecodeString("æ\u0096Ê\u00AD§¾ù\u0090\u0095\u0081\u0083\u0095`n2`OR\u000EBU7\"q+0\u000B\u0008T\u000Fçñä»¾ÄÂ×\u009A¸§ºöª\u008D\u0087\u009EÙsm|frJO\u0012N)3&u+\u000B\u000B\u0005X\u0013çãóîÃÎÕ\u0097Ê\u00AD©ó®\u0084\u0090\u009BÖ\u0094v,dhH\\[SSd\"<w", "Ã\u0083Ó\u0094nl÷ét\u0013ÛõV®\u000B") + DecodeString("þò¼áüõÙÓÍ", "¸.èÖ¿uS*¶ª\u0017") + DecodeString("%>\"*3qv\0\u0019\u0011\u000B¦¤£¯¥©\tJXAR(.2TVZP*\u000B\u000E\u001B¥¾£©°¦ðäÙÇÙ²¥¿è¯»ª", "¬Ó½ÖíN\u0017\u0096") + content;
            // A temperature of 0.2 keeps the model output close to deterministic. The model id is
            // a constant from the OpenAI library.
            float temperature = 0.2f;
            string model = OpenAI.ObjectModels.Models.Gpt_4o;

            // The token comes from the shared cancellation source that PrepareController stored.
            // Call this only while that slot is set, because HandleGenerationError and
            // FinishGeneration set it to null.
            return await _generationService.__xx_x_xx___xxx____x(
                systemPrompt,
                userPrompt,
                temperature,
                model,
                ___x_xx_xxx_x_x____x_x_x.___xx____x_xxxx_____x__.Token);
        }

        /// <summary>
        /// Initializes common functionality for note generation.
        /// </summary>
        private void InitializeService()
        {
            // Create the generation service
            _generationService = new WelreLio._x_xx__xx_____xxx___x__x._xx_xxxx___x_xxx____x__x(
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x__x_x___x_xxx,
                _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<WelreLio.__xxx_x__xxx_x____x_x___.IHttpClientFactory>().___x____xx____xxx_xxxx_x());
        }

        /// <summary>
        /// Sets up the controller for note generation.
        /// </summary>
        private void PrepareController(____x_xx__xx____x__xxxx_ document, string title, System.Threading.CancellationTokenSource cancellationSource)
        {
            // Uses the same value and title that FinishGeneration later passes to the controller's
            // title update, with false as the extra argument.
            document.__x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x.__x____xxxx_xxx_x_x_xx(__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x._xx____xxxxx__xx__x_x, title, false);
            // This flag is set back to false both on the error path and on the confirming path in
            // FinishGeneration.
            document.__x____x____xx__x_xxx__.___x__x_x__xxxxx_xxxxx_ = true;
            ___x_xx_xxx_x_x____x_x_x.___xx____x_xxxx_____x__ = cancellationSource;
            // Computed at the start of the run. FinishGeneration computes a second value with the
            // same method and argument, and the content builder receives both.
            document._x_xx__x_xx_x_x__x_xx_ = document._x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(document.__x__xx__x____x_xx___x_x);
            document._xxx____x___x____xxx_xxx = document.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x;
            // Records this command instance in the same shared holder that receives the
            // cancellation source.
            ___x_xx_xxx_x_x____x_x_x._xx___xxxxx_xxxxx_x_xxxx = this;
            _hasFailed = false;
        }

        /// <summary>
        /// Creates a Running, Background task with progress 0. The caller keeps it even when it is
        /// not registered, so the error and completion paths can always mark it Finished.
        /// </summary>
        private WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x CreateProgressTask(string title)
        {
            // The localized text is the title wrapped between two decoded fragments and passed
            // through GetText with 0 and false.
            var progressTask = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x._xxxxxxxx_xxxx______x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("O|RL^T\u007FZ((&:\u0016\0\u001F\u00190êøúüÈËÎÂÔ«¥¡÷", "TÏ=¬Ø:w®×À\u008E`/æ") + title + DecodeString("ÓóïçèÊÄÖ", "B\u009C½ã.ª¶\u0087*"), 0, false), 
                    WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Running, 
                    WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.Background);
            progressTask.___xx_xx_x_xx_xxxx_xx_x_ = 0;
            
            progressTask._x_xx____x_xxx___x_xx_x = WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.Background;
            
            // The task is registered only when the title passes this comparison, but it is
            // returned in every case.
            if (title != DecodeString("", ""))
            {
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(progressTask);
            }
            
            
            return progressTask;
        }

        /// <summary>
        /// Handles exceptions during note generation.
        /// </summary>
        private void HandleGenerationError(System.Exception exception, ____x_xx__xx____x__xxxx_ document, string title, WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x progressTask)
        {
            // End the progress task
            progressTask.___x_xxxxx_x_x___xx___x_ = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Finished;
            // Sets the status to Finished and passes the task to the same registration method used
            // at creation, whichever exception occurred.
            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(progressTask);
            
            // Cancelled
            if (exception is System.OperationCanceledException)
            {
                // An OperationCanceledException with _isCancelled already set produces no message.
                if (_isCancelled) return;
                // Shown when the token-based cancellation fires without _isCancelled being set.
                // This path does not set _hasFailed.
                ShowCancelledMessage(title);
                return;
            }
            
            // Handle other errors
            _hasFailed = true;
            document.__x____x____xx__x_xxx__.___x__x_x__xxxxx_xxxxx_ = false;
            ___x_xx_xxx_x_x____x_x_x.___xx____x_xxxx_____x__ = null;
            // Only the exception's Message reaches the user. The stack trace and inner exceptions
            // are dropped.
            ShowError(title, exception.Message);
        }

        /// <summary>
        /// Finalizes note generation and applies returned document.
        /// </summary>
        private void FinishGeneration(____x_xx__xx____x__xxxx_ document, string title)
        {
            // Update title
            document.__x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x.___xx___x___xxx_xx____x_(__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x._xx____xxxxx__xx__x_x, title);
            
            // Both flags must be clear. After an ordinary failure HandleGenerationError has
            // already set _hasFailed, so this block is skipped.
            if (!_isCancelled && !_hasFailed)
            {
                // Create pending operation for confirmation
                document._x_x__x_xxx_xxx_x_xxx___.__x_xxxx___xx_xxx__xx_x_ = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx____xxxx__x_xxx___;
                document._x_x__x_xxx_xxx_x_xxx___._xx__x_xx_x___xx__x_xx_ = true;
                document.__x____x____xx__x_xxx__.___x__x_x__xxxxx_xxxxx_ = false;
                // Clearing the source here means OptimizeContentAsync can no longer read its token
                // after a successful run.
                ___x_xx_xxx_x_x____x_x_x.___xx____x_xxxx_____x__ = null;
                
                ___x_xx_xxx_x_x____x_x_x.IsNoteGenerationPendingConfirmation = true;
                
                // Show confirmation prompt
                document.__x____x____xx__x_xxx__._xx_xxx_xxx_xx___x_xx_xx = true;
                // Called last, after every flag has been set, so the prompt sees the confirming
                // state.
                document._x_x__x_xxx_xxx_x_xxx___.___x___x__xx_x___x_____();
            }

            document._xx__xx_xx__xxx___xx__xx = document._x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(document.__x__xx__x____x_xx___x_x);
            document._xxx_x___x___x___x_xxxx = document.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x;
            
            // Update document content
            var content = Ixlerio._xx_xxxxxxxx__xxxx___xx.__xx_x_x__x____xxx_x_.____xx_xxx_____x_xxx_xx(document._x_xx__x_xx_x_x__x_xx_, document._xx__xx_xx__xxx___xx__xx, _firstPlaceholder, _secondPlaceholder, _thirdPlaceholder, _fourthPlaceholder);
            content = content.Replace(_firstPlaceholder, DecodeString("0j", "Jrð\\É\u009B{"));
            
            content = content.Replace(_thirdPlaceholder, DecodeString("\u0096È\u0097º", ""));
            content = content.Replace(_secondPlaceholder, DecodeString("þã¡\u00AD\u0099\u008B\u008BÈÞfjqrGUA@R'g273\t\u001FNXã¹öñÿ\u0095ÊÕ\u0098èò²ì", "fpïýU\u0086«U*ý«¢"));
            content = content.Replace(_fourthPlaceholder, DecodeString("ü¥µ¾îÐÒÞÜýå¬´¿\u0088\u008D\u0083\u0097uij8\u007FLF^J\u0005e+29R\u000B@\u0011\u0018§¥©ç\u009B", "²íÍåÓß\u008C8™ÞUUouZ.,7\u0010\r\u001E\u0004\t?>\u0010.A>DF?IääËö"));

            // The rebuilt content is written on every path, including after a failure or a
            // cancellation.
            document.__x_xxx__xxxxx_x___x_ = content;
        }

        /// <summary>
        /// Ends the progress task and reports the completed generation.
        /// </summary>
        private void CompleteProgressTask(string title, WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x progressTask)
        {
            // Marks the running task Finished before the cancel check, so the task is closed even
            // when no completion notice follows.
            progressTask.___x_xxxxx_x_x___xx___x_ = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Finished;
            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(progressTask);

            if (_isCancelled) return;

            // A separate Notice task is created for the completion message. Its text is GetText
            // applied to a decoded prefix, the title and a decoded suffix.
            var completedTask = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x._xxxxxxxx_xxxx______x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("J{WOSKrY-/#9+\u000F\u0002\u001A5íýùñ÷ÆÍÇÓ®¦¼ø", "\u00190ôÌ%NF\u00186ð") + title + DecodeString("", ""), 0, false),
                WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Notice,
                WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.Background);
            // Completion is shown at 100 progress. The priority set at creation is replaced with
            // Normal on the next line.
            completedTask.___xx_xx_x_xx_xxxx_xx_x_ = 100;
            completedTask._x_xx____x_xxx___x_xx_x = WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.Normal;

            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(completedTask);
        }

        /// <summary>
        /// Reports a cancelled generation.
        /// </summary>
        private void ShowCancelledMessage(string title)
        {
            // Builds a Notice at Normal priority with no progress value. It is the only feedback
            // given on the cancelled path.
            var cancelledTask = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x._xxxxxxxx_xxxx______x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("8éÉááùäÏßÝÍ§¹½´\u008C§\u009F\u0083\u0097`dwzV@_YMk", "ssë¦O¦\u0017÷v\u000C\u0092¹/") + title + DecodeString("", ""), 0, false),
                WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Notice,
                WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.Normal);

            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(cancelledTask);
        }

        /// <summary>
        /// Shows an error with dialog.
        /// </summary>
        private void ShowError(string title, string message)
        {
            // The exception message is appended after GetText returns, so it is shown as is and
            // never passed through the text lookup.
            var errorTask = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x._xxxxxxxx_xxxx______x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("xpbrqskr½°çÃ±···ñá|}ÕÚîðèÊÄÖ«©¯¡¿", "_=ú´OÐ×«øª")+title+DecodeString("RzKEUS", "Ù°\u0093õ©EÂ"), 0, false)+DecodeString(",\u0017", "Y`_gUj")
                +message, WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Notice,
                WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.Normal);
            
            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(errorTask);
        }

        #region Static Methods

        /// <summary>
        /// XOR string decryption method.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The key needs at least four characters, and only the first four contribute to the
            // seed. The char cast wraps the sum modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            
            for (int index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, the mask is (seed + 7*index) mod 255, which is
                // always below 255. Only the low eight bits of each character can change.
                chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
            }

            return new string(chars);
        }

        #endregion

        /// <summary>
        /// The four markers are decoded once, when the type is initialized, and are shared by every
        /// instance. They are used only by FinishGeneration.
        /// </summary>
        private static readonly string _firstPlaceholder = DecodeString("", "$#á\u009Bb");
        private static readonly string _secondPlaceholder = DecodeString("Ó×\u0094k\u007FvhUMKSS jl", "");
        private static readonly string _thirdPlaceholder = DecodeString(")=GO]]K#)'/\u0003\u001B\u0004V@", "«ºZT¡Ã");
        private static readonly string _fourthPlaceholder = DecodeString("-9{CAQO'-59:DR", ";¶å9À\u0007®·þ\u008E}");
    }
}
