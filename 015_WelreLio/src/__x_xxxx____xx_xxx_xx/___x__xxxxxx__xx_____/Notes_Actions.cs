/*
 * Defines commands bound to "Notes.*" string identifiers through an attribute, most of which hand
 * straight off to methods on the context they receive. The abstract NoteGenerationAction runs a
 * generation in a fixed order. RunGeneration creates the client, calls BeginGeneration to set
 * flags and store the cancellation source and itself in static fields, and posts a progress
 * message. It then awaits the subclass's GenerateAsync and always runs EndGeneration. On success
 * it shows a closing message, and on an exception HandleFailure runs before EndGeneration.
 * EndGeneration compares values captured before and after the run and rewrites four marker strings
 * in the result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OpenAI.ObjectModels;
using WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.__x_xxxxxxxx_xx_x___x__.___x_xx__x_x_x___x_____;
using WelreLio.__xx_xx__xx_x_____x_xx.__xx_x_x___xxxx_x_xx__x;
using WelreLio.__xx_x__x__x__x_xx_x_x.___x_x_xx__x_x_x___x___;
using WelreLio.__xx_x__x__x__x_xx_x_x.__x__xx_____xxxx___x__x;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x._xxxx_xx___xx_x_x___xx__;
using WelreLio._xxx_x_x__xxx___x_xx._x_x_x_x__x____xxxx__x___;
using WelreLio._xxx_xxxx_xx_xxxx___x;
using ValviDex._x_xxx____xx___xx_x_;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____ {
    /// <summary>
    /// The attribute string is the identifier this action is registered and looked up by; the other
    /// actions below follow the same pattern.
    /// </summary>
    [___xx__xxxxx_xxxx_x___xx("Notes.ToggleShowWordCount")]
    public class ToggleShowWordCountAction : __xx_x____x_______x__x_ {
        public override void __x_______x_xxxxxx____xx(_x___xxx_xxxx_xxx_x_x__x context) {
            context._x__xxxxx___xx_x__xx__xx.__x_xx_xxx__xx_x___xxx();
        }

        /// <summary>
        /// The result comes only from a static flag, not from the state argument.
        /// </summary>
        public override bool _______x__xx__xxx__x__xx(____x______x__xx__x__x state) {
            return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x_x___xx__x_x_xx__;
        }
    }

    [___xx__xxxxx_xxxx_x___xx("Notes.OpenInBrowser")]
    public class OpenInBrowserAction : _xxx___x_xxx__xxxxx__x__ {
        public override void __x_______x_xxxxxx____xx(_x___xxx_xxxx_xxx_x_x__x context) {
            // The context call with false comes before the second call, so that call runs after
            // whatever the first one changes.
            context.__x_xx_x_x_x_x_x__x_x_(false);
            context._x_x____xx_xx__xxxxx___x();
        }
    }

    [___xx__xxxxx_xxxx_x___xx("Notes.CreateDocument")]
    public class CreateDocumentAction : __xx_x____x_______x__x_ {
        public override void __x_______x_xxxxxx____xx(_x___xxx_xxxx_xxx_x_x__x context) {
            context.__x_xx_x_x_x_x_x__x_x_(false);
            // The command takes a list, so the single Guid read from the context is wrapped in a
            // one-element list.
            List<Guid> thoughtIds = new List<Guid>();
            thoughtIds.Add(context.___xx_x_x__x__x_____x___);
            _x_x__x_x_xxxxx__x___xx_ documentCommand = new _x_x__x_x_xxxxx__x___xx_(_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx, thoughtIds, _xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x.__xx_x_xx___xxxx__x__x());
            // Building the command has no effect on its own; it runs only when this method is
            // called with the second static value.
            documentCommand._xxxx____xx___xxx_xx__xx(_xxx_xx___xxxx___x_x__x._xx__x_x_xx__xxx_x_xx_);
        }
    }

    [___xx__xxxxx_xxxx_x___xx("Notes.Print")]
    public class PrintAction : __xx_x____x_______x__x_ {
        public override void __x_______x_xxxxxx____xx(_x___xxx_xxxx_xxx_x_x__x context) {
            context._xxxx__x_x_xx__xx__xx_x();
        }
    }

    [___xx__xxxxx_xxxx_x___xx("Notes.MarkdownReference")]
    public class MarkdownReferenceAction : __xx_x____x_______x__x_ {
        public override void __x_______x_xxxxxx____xx(_x___xxx_xxxx_xxx_x_x__x context) {
            // The string is unscrambled on every execution and passed with true to a static
            // method.
            ______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(Unscramble("ÌßÆÉ³ýáú«\u0094\u009Dß\u008Chblg}JD\u001F[P+b04\u0001\u001A_\u001A\u001F÷ç÷õÖÆ\u0082ßÓ¢¤", "©\u0092=+J.F#aEïá"), true);
        }

        /// <summary>
        /// XORs each character with a mask built from a seed, the sum of the first four key
        /// characters. Example: key codes 1, 2, 3 and 4 give seed 10. Character 0 is XORed with 10,
        /// character 1 with 17 and character 2 with 24. The % binds tighter than ^, so each mask is
        /// (seed + 7i) mod 255 and stays within 0..254. Running the same key over the output again
        /// returns the input.
        /// </summary>
        private static string Unscramble(string text, string key) {
            // Only the first four key characters are read. The sum is cast to char, so it wraps at
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    public abstract class NoteGenerationAction : __xx_x____x_______x__x_ {
        /// <summary>
        /// The four markers are computed once, when the type is initialized. EndGeneration passes
        /// them to the comparison call and then replaces each one in its result.
        /// </summary>
        private static readonly string FirstMarker = Unscramble("¶°ññÕÈÆÏ§\u00AD££¿\u0097\u0098ÒÄ", "");

        private static readonly string SecondMarker = Unscramble("_K\u0018\u0016\u000CãÿàþÆÌÞÓ\u009Fû", ".æüQ\u008702áM¾l");

        private static readonly string ThirdMarker = Unscramble("", "");

        private static readonly string FourthMarker = Unscramble("MM6¤¿¤¤¤\u008BG¶ZvV2PriEA%;_HQHR/\u000B\u007F\u0082\u008A\u00A0ÞÜé§\u00ADÚT]cy", "f<þ#M\u00A0");

        /// <summary>
        /// Replaced with a new instance by CreateAiClient at the start of each RunGeneration.
        /// RequestCompletionAsync relies on it, so that method works only after a run has started.
        /// </summary>
        protected WelreLio._xxx_____xx_x_x_xx__x._x____xxxxx__xx_xx____ aiClient;

        /// <summary>
        /// Derived classes can set this to skip the cancelled and success messages and the flag
        /// updates in EndGeneration. Progress messages are still completed either way.
        /// </summary>
        protected bool suppressFeedback;

        /// <summary>
        /// Cleared in BeginGeneration and set only by HandleFailure for errors that are not
        /// cancellations. EndGeneration reads it to skip its success-only updates.
        /// </summary>
        private bool hasFailed;

        protected abstract Task GenerateAsync(_x___xxx_xxxx_xxx_x_x__x context, string input, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ progressMessage = null);

        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x state) {
            // The action is available only when every condition holds. The base check and the
            // first and last flags must be true, and every negated flag and the registry lookup
            // must be false.
            return base.____xx__x_x_xxxxx_xxxx(state) && __xx_x___xx_xxx_x____x.__xxx____x_x__x____x__ && !__xxxx____xx_x__xxx__x__._x__xx__x__x_x__xxxxxxx && !__xxxx____xx_x__xxx__x__.____xx__x_xx_x___xxx__x && !__xxxx____xx_x__xxx__x__.__xxx___x_xxxx___xx_____ && !__xxxx____xx_x__xxx__x__._xxxx_x__x__________xx && !__xxxx____xx_x__xxx__x__.___xxx_xxx_xxx_x_xx_x_x_._xxxxx_xxx_x_x__xx__x__(__xxxx____xx_x__xxx__x__.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x) && !_xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_.____xxx_xxxxxxx_xx___x__ && !_xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_._x_x____xxx___x_x_x__ && __xx_x___xx_xxx_x____x._x__xx_x_xxxx__x_x___xx;
        }

        /// <summary>
        /// The method is async void, so callers cannot await it, and it reports results only
        /// through messages and flags. The order is: client, begin, progress message, then await. A
        /// catch runs before finally, so HandleFailure sets hasFailed before EndGeneration reads
        /// it. The return inside catch still lets finally run, but it skips ShowSuccessMessage.
        /// </summary>
        protected async void RunGeneration(_x___xxx_xxxx_xxx_x_x__x context, string input, string title) {
            CancellationTokenSource cancellationSource = new CancellationTokenSource();
            CancellationToken cancellationToken = cancellationSource.Token;
            // The current synchronization context is captured before any await and passed on, so
            // the subclass can post back to it.
            SynchronizationContext syncContext = SynchronizationContext.Current;
            CreateAiClient();
            BeginGeneration(context, title, cancellationSource);
            WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ progressMessage = ShowProgressMessage(title);
            try {
                await GenerateAsync(context, input, cancellationToken, syncContext, progressMessage);
            } catch (Exception ex) {
                HandleFailure(ex, context, title, progressMessage);
                return;
            }
            finally {
                EndGeneration(context, title);
            }
            ShowSuccessMessage(title, progressMessage);
        }

        /// <summary>
        /// The prompt is three unscrambled pieces joined in order, with the caller's text appended
        /// last. Temperature 0.2 keeps sampling low.
        /// </summary>
        protected async Task<string> RequestCompletionAsync(string text) {
            string textAI = Unscramble("", "\u0084ES\nsH\u0085Óc«d\t\u0091|");
            string prompt = Unscramble("];U@\\[\u001E5><,\u0008\u000C\nV\u0004ëþ²îÉÓÆ\u0095Ï¬§´ø«\u0083\u0095\u0080×#k\u007F|?_BA\u001B5 <;~\u0017\t\0\nîæë¶êÍßÚ\u0099·¯¯¡ü\u008F\u008B\u009F\u009Fufip<WBT\u0018K#5 {\u000B\u001AP\0\u000CìøçÿÏ\u0088ÆØ\u0093", "Óléé°\u00A0+") + Unscramble("Íô×Û\u0090ÅÛ¶¼¼´\u0092\u008DÏ\u009B\u0088vx3iHE_ZDd)7y\u0014\u000F\u000BU\u0012âçô¸ðÀ\u008DÀÓ§é¼¶°\u0082\u0099\u0092\u009Dg)qyz\u0005B\\N)!!1}\u0001\u0007\u0001\u001C\u00A0ª®ü²Æ\u0084\u0091\u009Fø£¿¹º\u008CÎÐ\u0098\u008C&*]xGEQYZ,/ttkb", "cI\u0088_ýÇ¨#wþB8\u0080") + Unscramble("qDV\u001A5-7\"}\u0013\u0003\u001D\nå§âôòÄßÐßÚæ´»®Â\u009E\u0099\u009B\u0092&iqoGJD\u0017W6l2)A\u000E\0\u001A\u0011ëüá£ª\u00AD", "Ç\u001FÁ|V-\u0003") + text;
            float temperature = 0.2f;
            string model = Models.Gpt_4o;
            // The token comes from the static cancellation source stored by BeginGeneration.
            // HandleFailure and EndGeneration set that field to null, so this call needs a run in
            // progress.
            return await aiClient._xxx_xx__xxxx_xx_xxx__x_(textAI, prompt, temperature, model, __xx__xx_xxxxxxx__xxxx__._x_x__x__xxxxxx_x____xx.Token);
        }

        protected NoteGenerationAction() {

        }
        private void CreateAiClient() {
            // A new client is built on each call from a static value and an HttpClient obtained
            // through a resolved IHttpClientFactory.
            aiClient = new WelreLio._xxx_____xx_x_x_xx__x._x____xxxxx__xx_xx____(__xx_x___xx_xxx_x____x._xxx___x_x_x__x_x_xx__x_, __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<WelreLio.___x_xx_xx_xx_xx_x___x__.IHttpClientFactory>()._x___xx__x_xxx__x_xxx__x());
        }

        private void BeginGeneration(_x___xxx_xxxx_xxx_x_x__x context, string title, CancellationTokenSource cancellationSource) {
            // Registers the title under the same key that EndGeneration later uses to remove it.
            context.___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x.______x__x_xx__xx__xx_(_xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_._x_x__xx_x__xxxx_xxx___x, title, false);
            context.___xxx_xxx_xxx_x_xx_x_x_.____xxx_xxxxxxx_xx___x__ = true;
            // Stored in a static field so that RequestCompletionAsync and other code can reach the
            // same token without a parameter.
            __xx__xx_xxxxxxx__xxxx__._x_x__x__xxxxxx_x____xx = cancellationSource;
            // Captures a value before generation. EndGeneration captures the same call's value
            // afterwards and compares the two.
            context.__x_x_______xxx_xx___xx_ = context._x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(context.________________xx_x_x_);
            context.______x_xx_xxxx_xxxxxxx = context.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x;
            __xx__xx_xxxxxxx__xxxx__.__x____x_xxxx____x___x_x = this;
            hasFailed = false;
        }
        private WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ ShowProgressMessage(string title) {
            // The message starts in the InProgress state with Progress kind, and the next two
            // lines set its value to 0.
            WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ o = WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_.___xxxxxx__xx_x_____xx__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble(">ïÃûïÇîÕÙÛ·\u00AD§³\u008E\u0086¡\u0099\u0089ljzy@\\FYS7e", "") + title + Unscramble("×®\u00A0\u0083\u0099\u008D\u0097õº£¢´\u0087\u008D¦º5»Ê·¼ÍÔÚØ~¸«ÂÄ¶½¹\u0087Á½Ç°bhv{qoy", "w\u0008Ñü}"), 0, false), WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.InProgress, WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____.Progress);
            o._xxx_xxxx_x_xxx__xxxx = 0;
            o.____xx__x_xx_xxxxxxx__x_ = WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____.Progress;
            // The message is posted only when the title differs from one particular string. It is
            // returned either way, so later code can still complete it.
            if (title != Unscramble("t.<*%s#\u000E\u001C\u001Còæúð", "Þ\u0092UseÏèí\u009E")) {
                __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(o);
            }
            return o;
        }

        /// <summary>
        /// The progress message is completed and posted again first, whatever the exception. A
        /// cancellation only shows a message, unless feedback is suppressed, and leaves hasFailed
        /// and the flags alone.
        /// </summary>
        private void HandleFailure(Exception exception, _x___xxx_xxxx_xxx_x_x__x context, string title, WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ progressMessage) {
            progressMessage.__x_xx_x___x__xxx_x_x___ = WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Completed;
            __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progressMessage);
            if (exception is OperationCanceledException) {
                if (suppressFeedback) {
                    return;
                }
                ShowCancelledMessage(title);
                return;
            }
            // Only real errors reach this point. They clear the running flag and the static
            // cancellation source and append the exception's Message to the error text.
            hasFailed = true;
            context.___xxx_xxx_xxx_x_xx_x_x_.____xxx_xxxxxxx_xx___x__ = false;
            __xx__xx_xxxxxxx__xxxx__._x_x__x__xxxxxx_x____xx = null;
            ShowErrorMessage(title, exception.Message);
        }

        private void ShowSuccessMessage(string title, WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ progressMessage) {
            // The progress message is completed before the feedback check, so suppressing feedback
            // still closes it.
            progressMessage.__x_xx_x___x__xxx_x_x___ = WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Completed;
            __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progressMessage);
            if (suppressFeedback) {
                return;
            }
            // The follow-up is a closable Text message with its value set to 100.
            WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ o = WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_.___xxxxxx__xx_x_____xx__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("", "") + title + Unscramble("»\u0081¼ö®õìÀ¦¯¡¤¼", ";vý/\u009B\u008Ep"), 0, false), WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Closable, WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____.Progress);
            o._xxx_xxxx_x_xxx__xxxx = 100;
            o.____xx__x_xx_xxxxxxx__x_ = WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____.Text;
            __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(o);
        }

        private void ShowCancelledMessage(string title) {
            WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ o = WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_.___xxxxxx__xx_x_____xx__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("ßÌâÜÎ¤\u008Fª¸¸\u0096\u008A\u0086\u0090nfAyiMM[Z!3':2\u0010D", "") + title + Unscramble("½gcw~NEUS", "úº\r<Oü~³<È\u0015"), 0, false), WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Closable, WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____.Text);
            __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(o);
        }

        private void ShowErrorMessage(string title, string detail) {
            // The separator and detail are concatenated after the localized part, so the exception
            // text is never passed through GetText.
            WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ o = WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_.___xxxxxx__xx_x_____xx__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("6\u0017ËãçÿæÍÁÓÏ¥¿»¶\u008E©\u0081\u0081\u0095bbqxTNA[Om", "!¬j?N±Ö\"") + title + Unscramble("JrsMMK", "\\â\u0012ºeeÂ½"), 0, false) + Unscramble("F\u0089", "e7%ºó\u0086UÍëT®") + detail, WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Closable, WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____.Text);
            __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(o);
        }

        /// <summary>
        /// Same XOR scheme as in MarkdownReferenceAction: each character is XORed with (seed + 7i)
        /// mod 255, where the seed is the sum of the first four key characters.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs from finally on success, cancellation and failure alike. The registry entry is
        /// always removed, but the block of flag updates runs only when feedback is not suppressed
        /// and no error occurred. A cancellation leaves hasFailed false, so it still reaches that
        /// block.
        /// </summary>
        private void EndGeneration(_x___xxx_xxxx_xxx_x_x__x context, string title) {
            context.___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x.__xx____xxx___x_xx_x_x(_xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_._x_x__xx_x__xxxx_xxx___x, title);
            if (!suppressFeedback && !hasFailed) {
                context._x__xxxxx___xx_x__xx__xx.__x_xx__xxx__x____xxxxxx = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx___x__xx___x_x__xx_;
                context._x__xxxxx___xx_x__xx__xx._xx___x_x____xxx__x_x_xx = true;
                context.___xxx_xxx_xxx_x_xx_x_x_.____xxx_xxxxxxx_xx___x__ = false;
                __xx__xx_xxxxxxx__xxxx__._x_x__x__xxxxxx_x____xx = null;
                // This flag is set after the running flag and cancellation source are cleared,
                // which marks the result as awaiting confirmation.
                __xx__xx_xxxxxxx__xxxx__.IsNoteGenerationPendingConfirmation = true;
                context.___xxx_xxx_xxx_x_xx_x_x_._x_x____xxx___x_x_x__ = true;
                context._x__xxxxx___xx_x__xx__xx.___xx___xxxx_xx__x();
            }
            // Captures the after-value with the same call used in BeginGeneration, so both values
            // can be passed together.
            context._x__xx__xx_x____x_xxx_xx = context._x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(context.________________xx_x_x_);
            context._x_x_________x__x_xxx_x = context.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x;
            // The static call receives the before and after values plus all four markers. Each
            // marker is then replaced in turn, starting with the first.
            string text = Ixlerio._x_xxxx___x____x__xx_x__.__xx_x_xxxx_x___xxxx_xxx.___xx_xxx_____xx_xx_____(context.__x_x_______xxx_xx___xx_, context._x__xx__xx_x____x_xxx_xx, FirstMarker, SecondMarker, ThirdMarker, FourthMarker).Replace(FirstMarker, Unscramble("\u007F7", "ð\u0087\u0011»¾"));
            text = text.Replace(ThirdMarker, Unscramble("²ô»æ", "@ðär©\u008E\t"));
            text = text.Replace(SecondMarker, Unscramble("", "]tçow J©(\u0010D\u0015á"));
            text = text.Replace(FourthMarker, Unscramble("\u000BP¾£áíÙËË\u0088\u009E¡«²³¸\u0094\u0082\u0081\u0095g'rwsI_\u000E\u0018$/2g<U\n\u0015X¨²ò¬", "¨R«Ï\\\u009Bæ§¬°"));
            // The rewritten text is stored on the context, where the final result of the run is
            // kept.
            context.__x__xxx_x_x_xx__xxx = text;
        }
    }

    [___xx__xxxxx_xxxx_x___xx("Notes.UpgradeToPro")]
    public class UpgradeToProAction : NoteGenerationAction {
        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x state) {
            // Available only while the flag that the base class requires to be true is false. This
            // override does not call the base check, so none of the base conditions apply.
            return !__xx_x___xx_xxx_x____x.__xxx____x_x__x____x__;
        }

        public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x state) {
            return !__xx_x___xx_xxx_x____x.__xxx____x_x__x____x__;
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x state) {
            // Passes two localized strings, fetched with second arguments 0 and 1, to a static
            // method.
            __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("", "\u0014Ük|7\u0007^\u000FôË<,Æ"), 0, false), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("lYP)*<=N)\u0001\u0001\u0019ð¤ÄèøÔÌÐÞ\u0096¦\u0080¥±", "ÙÉùèË"), 1, false));
        }

        /// <summary>
        /// The body is empty, so the task completes at once.
        /// </summary>
        protected override async Task GenerateAsync(_x___xxx_xxxx_xxx_x_x__x context, string input, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ progressMessage = null) {
        }

        /// <summary>
        /// Uses the same XOR scheme as the other two Unscramble methods.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
