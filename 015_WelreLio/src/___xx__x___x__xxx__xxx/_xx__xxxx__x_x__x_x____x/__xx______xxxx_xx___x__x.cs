/*
 * Abstract base for commands that generate a note in the background and show the outcome in the
 * notes panel. _x__x_xxxxx__x______xx_ drives one run: it builds a fresh client, stores run state
 * on the panel and in static fields, posts a start status message, and then awaits the subclass's
 * _xxx_x_x__xxx__xxxx__x. If that throws, HandleFailure runs before the finally block, so
 * FinishGeneration already sees generationFailed. ShowCompletedMessage runs only when the await
 * completes normally. FinishGeneration turns the panel snapshots taken before and after the run
 * into markdown.
 */
namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
	public abstract class __xx______xxxx_xx___x__x : __x____xxxxx_xxx__xx__xx
    {
        /// <summary>
        /// Decoded once when the class is first used. FinishGeneration passes all four markers to
        /// the markdown helper and then replaces each one with its own text.
        /// </summary>
        private static readonly string FirstMarker = Decode("sw4\n\u0018\u0017\u000BôâêæèÂØÅ\u0099\u0081", "¶ÞâÖia\u009D²(");
        private static readonly string SecondMarker = Decode("ÕÑ\u009E\u0090uhfoGMUYZdr", "½\u0001µu\u0006Ä\u0080§ËÏ(@Ë");
        private static readonly string ThirdMarker = Decode("", "tãØ\u0093Bv");
        private static readonly string FourthMarker = Decode("", "\u00816/hÛ©'[");

        /// <summary>
        /// Replaced by CreateClient at the start of each run and read by __xx__x_xx_x_xx_x__xxxx_.
        /// </summary>
        protected WelreLio._x_x___xxx_xx___xxx__x_.__x_x_xx__xxxxx_x_x_x__x _______x_x_x__x__xxx__;
        /// <summary>
        /// Not assigned in this class. When it is true, it suppresses the cancelled message, the
        /// opening of the result and the completion message.
        /// </summary>
        protected bool _x__xxxx_____xx_x_xxx__; /* Flag used to determine if cancellation was requested. */

        /* Flag used to determine if an exception occurred and the result should not be opened. */
        private bool generationFailed;

        /// <summary>
        /// Subclass hook that does the actual work. It gets the run's token, the context captured
        /// on the starting thread and the start status message. Any exception it throws,
        /// OperationCanceledException included, ends up in HandleFailure.
        /// </summary>
        protected abstract System.Threading.Tasks.Task _xxx_x_x__xxx__xxxx__x(_______x_xxx__xx_xxxx_x notesPanel, string prompt, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext synchronizationContext, WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ statusMessage = null);

        /* Informs if the command can be executed at the moment. */
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            // True only if the base check passes, both settings flags tested here are true, and
            // none of the seven negated conditions holds.
            return base._xx_x_xx_____xx_x__xxx_x(context)
                    && _xx_____xx_xxxx_xx__xxx_.___xx_x_xx____xx_xxx_x_x
                    && !_xxx__x___x_xx_xxxx._x__x__xx__xxx_x_x_x_xx
                    && !_xxx__x___x_xx_xxxx._xxx____x_xxxx__x_xx_xxx
                    && !_xxx__x___x_xx_xxxx._____x_x_____xxx__
                    && !_xxx__x___x_xx_xxxx.__x_x__x_xxx____xx_xx_x_
                    && !_xxx__x___x_xx_xxxx.__xxx_____xx__x_x___x.__xxxx_x___xxx___xxx_xx(_xxx__x___x_xx_xxxx.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x)
                    && !_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._xxxxx_x__x_x___x_xxxxxx
                    && !_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._xxxxx__xx___x__x_x_x_xx
                    && _xx_____xx_xxxx_xx__xxx_._x____x_xxxx___xx_____x;
        }

        /* Generate note via AI, the default way. */
        protected async void _x__x_xxxxx__x______xx_(_______x_xxx__xx_xxxx_x notesPanel, string prompt, string title)
        {
            /* Needed for communication between threads. */
            System.Threading.CancellationTokenSource cancellationTokenSource = new System.Threading.CancellationTokenSource();
            System.Threading.CancellationToken cancellationToken = cancellationTokenSource.Token;
            // Captured on the thread that started the command so the worker can post back to it.
            // It is null if that thread has no context.
            System.Threading.SynchronizationContext synchronizationContext = System.Threading.SynchronizationContext.Current;

            // Must come before the worker runs, because __xx__x_xx_x_xx_x__xxxx_ reads the client
            // field.
            CreateClient();

            // Publishes the cancellation source and takes the before snapshot, which
            // FinishGeneration relies on.
            PrepareGeneration(notesPanel, title, cancellationTokenSource);
            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ statusMessage = ShowStartMessage(title);

            try
            {
                await _xxx_x_x__xxx__xxxx__x(notesPanel, prompt, cancellationToken, synchronizationContext, statusMessage);
            }
            catch(System.Exception exception)
            {
                // The catch body runs before the finally block, so any flags HandleFailure sets
                // are visible to FinishGeneration. The return then skips the completion message.
                HandleFailure(exception, notesPanel, title, statusMessage);
                return;
            }
            finally
            {
                // Runs on both the success and the failure path, so the panel operation is ended
                // and the markdown is rebuilt either way.
                FinishGeneration(notesPanel, title);
            }

            // Reached only when the worker finished without throwing.
            ShowCompletedMessage(title, statusMessage);
        }

        /// <summary>
        /// The token comes from the static cancellation source, so this must be called while a run
        /// is active: after PrepareGeneration and before HandleFailure or FinishGeneration sets
        /// that field back to null.
        /// </summary>
        protected async System.Threading.Tasks.Task<string> __xx__x_xx_x_xx_x__xxxx_(string prompt)
        {
            string systemPrompt = Decode("hWJf,&>B\u0008\u001EW\u001BýüöèÕ\u0088Ã×Ó£¾³¾\u0085Ç\u0087\u009B\u0088aybkESKG\u001C\"$5x+\u0014\u000C\u001A\u0008îèäøì\u008B", "íH©Q'Q[\u009D");
            // Three fixed prefixes followed by the caller's prompt text.
            string userPrompt =
                Decode("\u00ADË\u0085\u0090md/foK][]%g7:)C\u001D\u0018\u000C\u0017¦þûöÇ\u0089ÄÒÆ±àó»\u008F\u008CÏ\u008F\u0092p,dsMD\u000FDX7;=7\u0004G\u0019\u001C\u0008ëªæðþÒ\u008DØÚ¬®¥¶¹\u0080Ì\u0087\u0092g)drfQ\u000CZIa?=?)\u0010\u000E\u001CYéé\u00A0", ",®Ì=\u0081<") +
                Decode("Q`co\u0004YWJ0( &9C\u0007\u0004\u000B\u000B¦þýöÒÅÉ\u0097Ü\u00A0ì§²\u0084È\u0081\u0097\u0090`,||\u0001\\GS\u001D(*<>\u0015\u0006\t\u0010\\âäõ¸ñÉÙÜÒ¬®ð²²\u0096\u0089Ó×\"`>r0\u0005\u000Bt_3%.8zD\u0004\0Y§ÎíððÂÄÕÑÜáãÞÑ", "d\u001F\u0090óæ´j") +
                Decode("", "òæôÀË«\\bÊç") +
                prompt;

            // A low temperature of 0.2 with a fixed model name from the OpenAI library's model
            // list.
            float temperature = 0.2f;
            string model = OpenAI.ObjectModels.Models.Gpt_4; 
            return await _______x_x_x__x__xxx__.__xxx_x__xxx_x__x_(systemPrompt, userPrompt, temperature, model, __x_xxxxxxxx___x_x_xx_xx._x_x___x___xxxxxx_x__x__.Token);
        }

        private void CreateClient()
        {
            // Each run gets a new client, built from a settings value and a client taken from the
            // registered IHttpClientFactory. It overwrites the previous run's client.
            _______x_x_x__x__xxx__ = new WelreLio._x_x___xxx_xx___xxx__x_.__x_x_xx__xxxxx_x_x_x__x(_xx_____xx_xxxx_xx__xxx_._xx__xxxx___x_x_x__xxx__, _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<WelreLio.___x__xx_xxx__x__xx_xx_.IHttpClientFactory>()._____x__xx_____xx_x_xx());
        }

        private void PrepareGeneration(_______x_xxx__xx_xxxx_x notesPanel, string title, System.Threading.CancellationTokenSource cancellationTokenSource)
        {
            notesPanel.__xxx_____xx__x_x___x._x_x__x_xxx___x____xxxx._xx__xx_xxx__x_x____xxx(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x, title, false);
            notesPanel.__xxx_____xx__x_x___x._xxxxx_x__x_x___x_xxxxxx = true;
            // Published statically so other code can cancel this run. HandleFailure or
            // FinishGeneration clears it again.
            __x_xxxxxxxx___x_x_xx_xx._x_x___x___xxxxxx_x__x__ = cancellationTokenSource;
            // The before snapshot. FinishGeneration takes the matching after snapshot the same way
            // and compares the two.
            notesPanel._x__x___x__x_____x_x_x = notesPanel._x_x_xxx___x_x__.___x_x_x__x__xx_xxx_x(notesPanel._x_xx__x_xx__x_xx_xx_);
            notesPanel._x_x__x__xx_xxx_x_x__x_x = notesPanel.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x;
            __x_xxxxxxxx___x_x_xx_xx.___x_xx_xx_xxxxxx___x__x = this;
            // Reset so that a failure in an earlier run on this instance cannot stop this run's
            // result from opening.
            generationFailed = false;
        }

        /// <summary>
        /// XORs each character with a value derived from the key. The seed is the sum of the first
        /// four key characters, cut to 16 bits by the char cast. Character i is XORed with (seed +
        /// 7*i) % 255, because % binds tighter than ^. For example, with a seed of 300, index 0
        /// uses 45 and index 1 uses 52. Since XOR undoes itself, applying it twice with the same
        /// key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] privateCode = text.ToCharArray();
            for (int by = 0; by < privateCode.Length; by++)
            {
                privateCode[by] = (char)(privateCode[by] ^ (seed + by * 7) % 255);
            }
            return new string(privateCode);
        }

        private WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ ShowStartMessage(string title)
        {
            // The status message starts at progress 0.
            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ statusMessage = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_._x_x____x_xx___x___x___x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("åÂüÖ´¢\u0089°²\u0086\u0098\u0090\u008Cih`[sWCWQ\\'9=4\u000C\u001A^", "\u00815ªCq") + title + Decode("eI%9&0\u000E\0", ""), 0, false), (WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_)0, (WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_)2);
            statusMessage.__x____xx_xx_xx_____x_xx = 0;
            statusMessage.__xxxx_x__x_x_x____x_x_ = (WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_)2;
            // Posting is skipped when the title equals one fixed string. The message is still
            // returned so later steps can update it.
            if (title != Decode("\u00A0\u009A\u0088ax<^EIKG]7/", ""))
            {
                _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(statusMessage);
            }

            return statusMessage;
        }

        private void HandleFailure(System.Exception exception, _______x_xxx__xx_xxxx_x notesPanel, string title, WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ statusMessage)
        {
            // Sets the start message's state to 1 and reposts it before deciding what else to
            // show.
            statusMessage.____xxxxxxx_xxx__x__x___ = (WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_)1;
            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(statusMessage);

            /* Cancellation is not treated as a failure. */
            if (exception is System.OperationCanceledException)
            {
                // Cancellation with the flag set ends silently; otherwise a cancelled message is
                // shown. Neither branch sets generationFailed.
                if (_x__xxxx_____xx_x_xxx__)
                {
                    return;
                }

                ShowCancelledMessage(title);
                return;
            }

            // Set only for real errors. FinishGeneration, which runs next in the finally block,
            // then skips opening the result.
            generationFailed = true;

            // The same two resets FinishGeneration does on success, done here because that branch
            // is skipped.
            notesPanel.__xxx_____xx__x_x___x._xxxxx_x__x_x___x_xxxxxx = false;
            __x_xxxxxxxx___x_x_xx_xx._x_x___x___xxxxxx_x__x__ = null;
            ShowErrorMessage(title, exception.Message);
        }

        private void FinishGeneration(_______x_xxx__xx_xxxx_x notesPanel, string title)
        {
            // Ends the operation begun in PrepareGeneration, using the same key and title.
            notesPanel.__xxx_____xx__x_x___x._x_x__x_xxx___x____xxxx.__xxx_x___xx_xxxx_______(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x, title);

            /* Open link only at the end. */
            if (!_x__xxxx_____xx_x_xxx__ && !generationFailed)
            {
                // Runs only when there was neither cancellation nor failure. It sets the browser
                // target, clears the static source, marks the note as pending confirmation and
                // loads it.
                notesPanel.__xx_xx_x____x___x____x_.____x___x__xxxx__x_xx__ =_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x____x___xxx_x_xx;
                notesPanel.__xx_xx_x____x___x____x_.___x_xx__x_x_x_x_xx__xx_ = true;//Display the results
                notesPanel.__xxx_____xx__x_x___x._xxxxx_x__x_x___x_xxxxxx = false;//No need to show this message on widget
                __x_xxxxxxxx___x_x_xx_xx._x_x___x___xxxxxx_x__x__ = null;

                __x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationPendingConfirmation = true;
                notesPanel.__xxx_____xx__x_x___x._xxxxx__xx___x__x_x_x_xx = true;
                notesPanel.__xx_xx_x____x___x____x_._xx_x_x_x_xx_____xxx__x_();//Load in browser
            }

            notesPanel._xxx_x_x__xx__xxx__xx___ = notesPanel._x_x_xxx___x_x__.___x_x_x__x__xx_xxx_x(notesPanel._x_xx__x_xx__x_xx_xx_);
            notesPanel.__xx_xx__xx_____xxx_x_x = notesPanel.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x;

            // The helper builds markdown from the before and after snapshots using the four
            // markers. Each marker is then swapped for its own replacement text, in the order
            // first, third, second, fourth. This also runs after a failure.
            string markdown = Ixlerio.__xxxx__xx__x_xxxxxx___.____xxxxx__x_xx_xx__xxx._xx_xxx______x__xxxx_x__( notesPanel._x__x___x__x_____x_x_x
                    , notesPanel._xxx_x_x__xx__xxx__xx___
                    , FirstMarker
                    , SecondMarker
                    , ThirdMarker
                    , FourthMarker)

                .Replace(FirstMarker, Decode("\u0087¿", ")(öu\u0082]êi"))

                .Replace(ThirdMarker, Decode("å\u009DÀ\u008F", ""))

                .Replace(SecondMarker, Decode("èñ\u0093\u0093\u0097\u0099\u00999)pxCLIGS6$5u<\t\u0001\u001B\t¸ªñ§øÃÍ\u0083Ü§êæì\u00A0Þ", "àþ\u007Fsø¨\u008B\""))

                .Replace(FourthMarker, Decode("%r\\E\u0007\u000Fûåõª¼ÇÍÐÑ¦º\u00A0£³\u0080Æ\u0091\u0096mg},>BMP\t\"w(3~JP\u000CB", ""));
            
            notesPanel._____xx_xxx_x_xxxxx_x = markdown;
        }

        private void ShowCompletedMessage(string title, WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ startMessage)
        {
            // Closes out the start message the same way HandleFailure does.
            startMessage.____xxxxxxx_xxx__x__x___ = (WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_)1;
            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(startMessage);

            // When the cancellation flag is set, no completion message follows.
            if (_x__xxxx_____xx_x_xxx__)
            {
                return;
            }

            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ statusMessage = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_._x_x____x_xx___x___x___x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("Âãß÷ëÃêÑÕ§»±£·\u008A\u0082½\u0095v`v~}DXZU/;a", "ÕÅox×2\u009EE") + title + Decode(">\u0016èäçóÇÍ", "\u008E\u0008¦;ç\u0091¥=m¼áâÁ+Ý"), 0, false), (WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_)4, (WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_)2);
            // The completion message shows progress 100.
            statusMessage.__x____xx_xx_xx_____x_xx = 100;
            statusMessage.__xxxx_x__x_x_x____x_x_ = (WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_)0;

            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(statusMessage);
        }

        private void ShowCancelledMessage(string title)
        {
            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ statusMessage = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_._x_x____x_xx___x___x___x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "TðNÖÇ\u00065(#±") + title + Decode("ëÎØÞ¡§¾¼\u0084", "Ù\u00845\u0015(²"), 0, false), (WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_)4, (WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_)0);
            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(statusMessage);
        }

        /// <summary>
        /// The exception text is added after a separator outside the GetText call, so it is shown
        /// exactly as thrown.
        /// </summary>
        private void ShowErrorMessage(string title, string errorText)
        {
            /* Display an error. */
            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ statusMessage = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_._x_x____x_xx___x___x___x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("TumEE]x##1)\u0003\u001D\u0019\u0018\u0010ËãçóÇÁÌ×É\u00AD¤¼ªÎ", "") + title + Decode("", "ÓÅ$!÷\u0089Ä\u0085y"), 0, false) + Decode("\u0003J", "") + errorText, (WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_)4, (WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_)0);
            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(statusMessage);
        }
    }
}
