/*
 * Defines an action registered under the key "Notes.ExtractActionItems" that sends text to a
 * language model and streams the reply into an element. Availability depends on whether a text
 * lookup returns non-blank content. The display name and description are picked by a selection
 * flag. Execution takes the selected text, or the whole text when nothing is selected, and
 * converts it. It then builds a prompt around the converted text, places the caret and writes a
 * leading string. Each streamed chunk is posted to the synchronization context as an insertion,
 * and a trailing string is written after the stream ends.
 */
using Ixlerio;
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x;
using WelreLio.__x_x_xxxx_xx_xxx_x___x___;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x
{
    [___x_x_x__x_xxx__xxxxxx_("Notes.ExtractActionItems")]
    public class ExtractActionItemsAction : _x__xx___x__x_x_xxx_____
    {
        /// <summary>
        /// Indicates whether the action item can be performed.
        /// </summary>
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ thought)
        {
            // The base check must pass, and the text returned by the lookup below must not be
            // null, empty or whitespace-only; otherwise the action is reported as unavailable.
            return base.______x_xx____xx__x__xx_(thought) &&
                !string.IsNullOrWhiteSpace(_xxxxx_xx_x___x__x__xxx_.
                _x_x__xx__xxxxxxx_xx_xx._x_____xxx_xx_xx__xx_x
                (__x_xx__xx_x_xx_x_x__xx.
                __x__xxxxx___x_xxxxx__.___xx_x___xx__xxxxxx____));
        }

        /// <summary>
        /// Gets a display name for the specified thought.
        /// </summary>
        public override string ___xx_x__xx_xxxx_xx_(______x____x___xxx_x_ thought)
        {
            // The branch depends on the same selection flag that the execute method reads from its
            // element, so the name shown when that flag is false differs from the one shown when
            // it is true.
            if (!__x_xx__xx_x_xx_x_x__xx.
                _x__x___x_______x_x_xxx.
                _x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x)
            {
                return __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(DecodeString("mZQ.+?<q(\u0002\0\u001Eñ§Õïê×ÍÐÎ\u0080«»¿²\u008A¢\u0086\u009Cl{IdrIe]M%", ""), 0, false);
            }
            return __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x
                    (DecodeString("ù®¥¢·³\u0080Å¼\u0096um|8X\\_@X#3\u000F6(\n\u0005\u001F1\u000BãàçÝÐÆÝäÛ©©°®\u0088\u0087\u0081", ""), 0, false);
        }

        /// <summary>
        /// Gets a description for the specified thought.
        /// </summary>
        public override string ___x__x_____xxx_x___x__x(______x____x___xxx_x_ thought)
        {
            // Like the display name, the description has two variants chosen by the selection
            // flag; both calls pass 1 and false where the display name passes 0 and false.
            if (!__x_xx__xx_x_xx_x_x__xx.
                _x__x___x_______x_x_xxx.
                _x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x)
            {
                return __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(DecodeString("ÁæýúÿËÈ\u009Dô®¼ª¥ó¡\u0093\u0086\u008B`k{W~PB]W\t3+8/%\u0018\u001E\u00151éùñ", "ï·\u008DM"), 1, false);
            }
            return __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(DecodeString("¸·#±", "y#Lì>IO6s¼°"), 1, false);
        }

        /// <summary>
        /// Gets a short name for the action to use in natural language.
        /// </summary>
        public override string _x__xx_x_x_x__xxxx___x
        {
            get
            {
                return DecodeString("", "ÓS£\u001D\u0080");
            }
        }

        /// <summary>
        /// Executes the specified action on the given element.
        /// </summary>
        public override void _x__xx___x_xx_x_xxxx_xxx(_x_xx_xx____x_xxx_xx_xxx element)
        {
            // Hands the element to the inherited execution helper, passing null as the second
            // argument and an inherited member as the third.
            _x_xxxx__xxxx__x_xxx_x_(
                element,
                null, 
                __x__xxx_x___xx_xxx_xx);
        }
        /// <summary>
        /// XORs each character with a mask derived from the key, so applying it twice with the same
        /// key restores the input. The key must have at least four characters because its first
        /// four are summed into the seed. For example, if they sum to 300, character 0 is XORed
        /// with (300 + 0) % 255 = 45 and character 2 with (300 + 14) % 255 = 59, so every mask
        /// falls between 0 and 254.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] +
                key[1] + key[2] +
                key[3]);
            char[] chars = text.ToCharArray();
            for(int i=0; i< chars.Length; i++)
            {
                // Because % binds tighter than ^, the mask is ((seed + i * 7) % 255) and is
                // computed before the XOR.
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs the whole extraction: it reads and converts the source text, composes the prompts
        /// and picks a model, then writes the model's streamed output at a fixed insert position.
        /// </summary>
        protected override async Task ____x_x_x__x___xxx_xx__(_x_xx_xx____x_xxx_xx_xxx element,
            string text, CancellationToken cancellationToken,
            SynchronizationContext syncContext,
            WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx progress = null)
        {
                // Gets the notes content.

            Ixlerio.____x_xx____xxxxxx___x.__x____x_x__x__x_xxx_x__ selection = element.____x__x_xxxx______x_xxx.
                _x_x_xx__x_x_x_xxxx____;
            bool hasSelection = element.____x__x_xxxx______x_xxx.
                _x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x;
            string selectedText = element.____x__x_xxxx______x_xxx.
                ___xxx__xx_xx_x__xx_xx._xxxxx_xxxxx_xx___xx_xx_(selection.
                _xx__xx____x_x__x__x___,
                selection.__xx__xx___x_x_xx__xx_x_, false);
            // The full text is read even when a selection exists, although only one of the two
            // texts is used below.
            string noteText = element.
                _x_x__xx__xxxxxxx_xx_xx._x_____xxx_xx_xx__xx_x
                (element.
                ___xx_x___xx__xxxxxx____);
            string sourceText = hasSelection ?
                selectedText : noteText;
            // Only this converted copy goes into the user prompt; the system prompt further down
            // appends the unconverted source text.
            string convertedText = 
                await _xxxxxxxxx_xxxxx_____x__
                  (sourceText);
            Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ insertPosition;
            if (hasSelection)
            {
                // With a selection, output starts at the same selection position that bounds the
                // text read above.
                insertPosition = selection.__xx__xx___x_x_xx__xx_x_;
            }
            else
            {
                // This call runs before the position is read from the static selection, so the
                // insert point reflects the state after it.
                element._x_x___x_x__xxx_xx___xxx();
                insertPosition = __x_xx__xx_x_xx_x_x__xx.
                    _x__x___x_______x_x_xxx.
                    _x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_;
            }
            // The converted text sits between decoded prefix and suffix fragments, and the
            // concatenation keeps those fragments in a fixed order around it.
            string prompt =
                DecodeString("\u0018':v<\u0016\u000ER\u0018î§ïæïÊÙÅÙÑ²í\u00A0³\u0083\u009DÐ\u009F\u009Bj}g;WZUEMe)+.\u0013\t\u000C\u0002]åèæðÏÉ\u008EÜÈ¦§¢ø¹\u0094\u0082\u0099Ûwbtqm\u0006@UI)-? 0E\u0002\u001C\u000Eäû¯÷óÀ\u008BÑË¥¦º°ü\u0082Ê\u0085\u0097-ca5pJYE\u0018P39t4\u0004I\u0019\u0003P¥ÈÜºïçû\u0096Ñ¡ª¹ù\u0094\u008F\u008BÕ\u008Cvd\u007FiT\u0007AG\u001C$?8<:\n\u0004\u001A\u001Eñ©äÿÿÑ\u008CÊÕ´ï¹³ý\u0086\u008E\u0097\u0097!x}ykMOW]`0'!4C\u001E\u001EX\u000Bîè´îÑÌÂ\u0099´", "-va<¢eÀ¥\u0007'ºÓõî") +
                DecodeString("\u0005\u0002\u001B7", "") +
                DecodeString("\u0091\u00AD\u00A0±ÛÈ»\u009E\u0098%y`\u007FS\u0008X_Q(k\"+\u000F\u0011\u0007\u0011\u0019£óþí¿ÑÄÀÓâº¿º»Å\u0098\u0096\u0082v%0vpA\u000CJU4h8?1\u0008K\u0017\u0001ôõïöè\u0083ËÒÌÖ©£ô²\u0096\u008C\u009D\u0084Þ`\u007F{v\u0002]XR\u001E1)+.A\u001C\0V\u001EëæâðÌÂ\u008EÜÒ·¥ñ¹ÿ\u0092\u0082Ù\u009Fl*}qlR\u0003\u0014i': 80\u0001L\u0004\u0013õà¯ùóÈÒ\u0092Í¨¢î¡³Î\u008E\u009EØln}a<WBPL\u001F?\"!{\u0001\u001B\u0015\u0016\nà¬ñûÒÍË\u0096Ò¢\u00ADò¶\u0086Ç\u009A\u009D\u0099$~a|R\0]\u0015U-:$,\u007F\u0012\u0008\u000C\u000F®©ñáñÌÈÚÔ¦è§³¼\u0080\u0082\u009C\u009Er(`d=EOVP4.!;=\u000FJ\u0012\u0017\u0011òèúï\u008C£", "p¬`H\u001F") +
                DecodeString("(!>\u0010", "") +
                DecodeString("SnKMU[W+) `k", "úfüµ5l\u0016") +
                DecodeString("JN,\u0013öªüíìÒ\u008DÆÞ±¹¿¹ºÅ\u0089\u008B\u0099n|c~h@@J\u001A(&o\"5\u0001K\u0012", ")ÝE\u001BÁ³") +
                convertedText +
                DecodeString("", "\u0018áãÛ$\u009B") +
                DecodeString("4\0eKRU-j49<\u000EM\u0018\u0012ìì°à÷ÑÄ\u0093Ûá\u00A0¶¦µ\u0081\u0085Ò\u009FndcyjAO\u0012[9g/u/\u0013\u000B\u0012\u001DQ¦ÙüòÑ\u0089ÔÒÐª¸¶©Á\u0089Ï\u0095\u0095`oxxNPO_Sd$'+@*\u000F\u0007\u0017çåæö¿ÏÀÄ×§¤µ¹ª\u0084\u0098\u009A\u0095l'\u001A", "") +
                DecodeString("", "eCD\u0016ýL\u0080") +
                DecodeString("ng|R", "í\u007F\u0080UàÀ");
            string systemPrompt = DecodeString("\u0014\"6!|\u0005\u0005\u0003X:þùæúÁÝÙØÐÿÆÙ", "ùâ=&©&") +
                sourceText;
            float temperature = 0.7f;
            // The provider setting is compared with OpenAI; a match selects Gpt_4o, and any other
            // provider gets its model from the lookup method, which receives the same setting.
            string model = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_______xxxx_x_xxx___x ==
                __xx___x_x_xx_xxx_______.___xxxx__x__xx_xx___x_x_.OpenAI ?
                global::OpenAI.ObjectModels.Models.Gpt_4o :
                ___x__x_x_x_x_xxx_xxxx_x.__xxx___x_xx_xx_xxx__x__(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_______xxxx_x_xxx___x);
            // Both ends are the insert position, so the range is collapsed to a caret before
            // anything is written.
            element.
                ____x__x_xxxx______x_xxx.
                _x__x__x___x___xxx_xx__x(insertPosition, insertPosition, false);
            bool inserted;
            element.
                ____x__x_xxxx______x_xxx.
                __x__x_xxx___x_xx___x_xx(DecodeString("\u0008\u0003=:3/&", ""), out inserted, true);

            // The stream is consumed off the calling thread. Each chunk is checked for
            // cancellation and then posted to syncContext, which queues the element edits in the
            // order the chunks arrive.
            await Task.Run(async () =>
            {
                await foreach (string chunk in ___x__x_x_x_x_xxx_xxxx_x.__x__________x_xxxx__x_
                    (prompt, systemPrompt,
                    temperature,
                    model))
                {
                    // A cancellation throws OperationCanceledException out of the awaited task, so
                    // the trailing insertion after the loop does not run.
                    cancellationToken.ThrowIfCancellationRequested();
                    syncContext.Post(_ =>
                    {
                        bool chunkInserted;
                        element.
                           ____x__x_xxxx______x_xxx.
                           __x__x_xxx___x_xx___x_xx(chunk, out chunkInserted, true);
                    }, null);
                }
            });
            // Runs only after the streaming loop has finished without an exception, and reuses the
            // inserted variable from the leading insertion.
            element.____x__x_xxxx______x_xxx.
                            __x__x_xxx___x_xx___x_xx(DecodeString("ÿö)&?\u0013", ""), out inserted, true);
        }
    }
}
