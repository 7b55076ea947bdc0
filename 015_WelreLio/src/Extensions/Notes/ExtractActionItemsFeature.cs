/*
 * Offers a notes feature that sends either the editor's selected text or the whole note's plain
 * text to a chat model and streams the reply into the editor. IsAvailable, GetTitle and
 * GetDescription decide whether the feature shows and how it is labelled, and the labels change
 * with whether the selection has content. GenerateAnswer picks the text, builds system and user
 * messages around a generated prompt, then inserts a leading string, each streamed chunk and a
 * trailing string at one editor position. Every fixed string passes through the private Decode
 * helper at run time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Util.Code;

namespace WelreLio.Extensions.Notes
{
    [Feature("Notes.ExtractActionItems")]
    public class ExtractActionItemsFeature : GreedyChatGptFeature
    {
        /// <summary>
        /// Requires base availability and a note whose plain text is neither empty nor whitespace
        /// only, so an empty note hides the feature.
        /// </summary>
        public override bool IsAvailable(FeatureContext context)
        {
            return base.IsAvailable(context) &&
                   !string.IsNullOrWhiteSpace(Services.NoteConverter.GetPlainText(App.Workspace.Note));
        }

        public override string GetTitle(FeatureContext context)
        {
            // With no selected content the note-wide text is used; otherwise the
            // selection-specific one.
            if (!App.ActiveEditor.Selection.HasContent)
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decode("EbyvCGT\u0019p*86)O-\u0017\u0002\u000FåèæØÃÓÇÚÒ\u008A¾´µ¬\u00A0\u009F\u009B\u0096Po}}|RD[U", "!\u0088öeL\"ÉÁ\u001B|\u000B"), 0, false);
        }

        public override string GetDescription(FeatureContext context)
        {
            // Follows the same selection test as GetTitle, so title and description always
            // describe the same case.
            if (!App.ActiveEditor.Selection.HasContent)
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("ÙÎÅÂ×Ó\u00A0å\u009C¶\u0094\u0082\u009DÛ¹|\u007F`xCSoVH*%?\u0011+\u0003\0\u0007=ðæýÙñÑÉ", "ºð²<Å2Ñ~"), 1, false);
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decode("ÕòÉÆÓ×¤é\u0080º¨\u0086\u0099ß½xs|t\u007FWkRLV)#\u001D/\u0007\u0004\u00031\u000CêáÀÿÍÍÌÂÔ«¥", "\u0094*\rÊ\u001C9"), 1, false);
        }

        /// <summary>
        /// XORs every character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters; since % binds tighter than ^, the modulus is taken before the XOR.
        /// Example: seed 100 at index 2 gives mask 114. Applying it twice with the same key returns
        /// the input, and key characters past the fourth have no effect.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override string Identifier
        {
            // Recomputed through Decode on every read; nothing is cached.
            get => Decode("ú¯ª£´²\u0087Ä¿\u0097tb};Y[^CY\\2\u000C7/\u000B\u0006\u001E>\nàáàÜÓÇÂøÒ°®", "ñYÄ©0àÉ¯ð*ê");
        }

        public override void ProcessSelectedNoteText(NoteFeatureContext context)
        {
            // Hands off to the base ProcessNoteText, passing null as its second argument and
            // OnFeatureDone as the completion callback.
            ProcessNoteText(context, null, OnFeatureDone);
        }

        protected override async Task GenerateAnswer(NoteFeatureContext _this, string text, CancellationToken cancellationToken,
            SynchronizationContext synchronizationContext, WelreLio.Common.Callback onDone = null)
        {
            Ixlerio.Editing.TextSelection selection = _this.Editor.Selection;
            bool hasSelection = _this.Editor.Selection.HasContent;
            string selectedText = _this.Editor.Document.GetText(selection.Start, selection.End, false);
            string noteText = _this.Converter.GetPlainText(_this.Note);
            // A selection with content wins over the note text, so the model sees only the
            // selected part.
            string userText = hasSelection ? selectedText : noteText;

            string promptContext = await GeneratePrompt(userText);
            Ixlerio.TextModel.TextPosition position;
            // Output goes right after the selection; without one, the selection is cleared first
            // and the active editor's selection end is used.
            if (hasSelection)
            {
                position = selection.End;
            }
            else
            {
                _this.ClearSelection();
                position = App.ActiveEditor.Selection.End;
            }

            var sys =
                Decode("\u0010?\"~\u0004\u001E\u0016Zàæ¯÷î×ÂÁÍ¡©ºõ¨\u008B\u008B\u0085Øhbbeo\u0003_B]M5m1#\u0016\u001B\u0011\u0014\n¥íðîÈÇÁ\u0096Ô°®¿ªÀ\u0081\u009C\u009A\u0091$\u007Fz|IU\u000EX]1!57(\u0008M\u001A\u0014öìã·ÿËÈ\u0093Ù³\u00AD®¢¸Ä\u008AÒ\u008Dn%ky=HBAM`(;!|\u000C\u000CQ\u0011\u000B¨\u00ADÐÔ\u0082çÿã\u009E©©²±Á\u009C\u0087\u0093Ýu~|wQ\\\u000FYOd,'0\u0004\u0002\u0002\u001C\u0012æù±ì÷ÇÙ\u0094Â\u00AD¼÷¡»Å\u008E\u0096\u009Fl)`eqSEW_%h8?)\u000CK\u0006\u0016\u00A0óæð¼ÖÙÔÊ\u0091Ì", "") +
                Decode("S¨¡\u0099", "|[\u007F'\u0081õ8¤·\u0013¶Á ") +
                Decode("\u0090ª¡²ÚÇº\u009D\u0099$~a|R\u0007Y\\P/j!*0\u0010\u0004\u0010\u001E¢ðÿâ¾ÒÅÇÒá»\u00A0»¸Ä\u009F\u0097\u0081u$/ws@\u000BKV5g9<0\u000FJ\u0014\0\u000Bôì÷ï\u0082ÈÓÃ×ª¢ó³\u0095\u008D\u0082\u0085Ýc~|w\u0001\\GS\u001D0.*-@\u0013\u0001U\u001FìçáñóÃ\u008DÝÕ¶¦ð¶þ\u0091\u0083Þ\u009Em)|~mQ\u0002\u0013h$;?93\0K\u0005\u0010ôï®úòÏÓ\u0091Ì×£í\u00A0´Ï\u008D\u009F×\u0092o~`;VAQC\u001E<#&z\u0002\u001A\n\u0017\tá«ðøÓÂÊ\u0095Ó¥¬ñ·¹Æ\u0099\u009C\u009E#\u007Fb}m\u0001^\u0014R,9%#~\u0011\t\u000B\u000E\u00AD¨îàòÍÏÛ×§ç¦°½\u0087\u0083\u009F\u009Fs'ag<BNUQK/\"::\u000EI\u0013\u0018\u0010ñéýî\u008F¢", "X¨vM\u0002Óx") +
                Decode("'<5\u0015", "") +
                Decode("", "") +
                Decode("ý÷\u0087\u008A\u0099Ó\u0097wzd7l@_CU/,o3%\u0007\u0007\u0007\néñëùå\u0083Ãß\u0098Ë®¨ô»", "0\u0085ó'ì$eÃM\u009D%\u009D§Q") +
                promptContext +
                Decode("z\u0001DNXZ1*5<Nm", "ZÒ\u009BQ\u0082[?ü") +
                Decode("êî\u0097¹\u0084\u0083\u009FØefm}<OC_]\u001F1$ 3B\u0008P\u001F\u0007õäöô\u0081ÎÀÚÑ«¼·½À\u0085\u0097Õ\u009D$xbxCB\0\u0015h+#\"x;\u0003\u0003\u001B\u000Fçú°ö¾ÆÄÖÙªª\u00A0®½\u008D\u0085Ò\u0096tz/[|V@VV7)n<1\u0013\u0006\u0014\u0015\u001AèùõïËÆÞ\u0099´", "ô\n¦\"-") +
                Decode("$0Sq\u0005B\\Na=<3}\n\u001E\u001F\u001Båõëñ¼ÏÃÂÌÌæ¢¦û\u0097\u0087\u009F\u0085\u009Ac\u007Fq\u007F\u0002EYDJ6bs\u0003\u000E\u001DO\u001B\u001Cý«ý÷ÌÞ\u008EÀÏ¦ê²°º\u0085\u0086\u0096\u0094{ob8yI_\u0014^#*8w2\u000C\u0002\u0016Zèüêû³®", "\u0018èY®3\u0019L£ùð") +
                Decode("Ð(!\u0019", "");
            // promptContext sits inside the system message, while the user message carries only
            // the chosen text behind a fixed prefix.
            var user = Decode("", "ÝS\u009B¡\u0007") + userText;
            var temp = 0.7f;
            // The OpenAI provider is pinned to GPT-4o; any other provider gets its model from
            // ChatGPT.GetModel.
            var model = AppSettings.Current.AiProvider == WelreLio.Common.AiProvider.OpenAi
                ? OpenAI.ObjectModels.Models.Gpt_4o
                : ChatGPT.GetModel(AppSettings.Current.AiProvider);
            // Collapsing the selection to one point makes the insertions land after the source
            // text instead of replacing it.
            _this.Editor.Select(position, position, false);
            bool inserted;
            _this.Editor.InsertText(Decode("ìçÙÖ.\0\u001B", "7\u0008ÜÊ%\\\u0010"), out inserted, true);
            // The stream is read on a thread-pool thread, and each chunk is posted to the captured
            // synchronization context so the editor edits run there.
            await Task.Run(async () => {
                await foreach (var chunk in ChatGPT
                    .Request(sys, user, temp, model))
                {
                    // Checked after each chunk arrives; cancelling throws out of GenerateAnswer,
                    // so the trailing string below is not inserted.
                    cancellationToken.ThrowIfCancellationRequested();
                    synchronizationContext.Post(_ =>  {
                        _this.Editor.InsertText(chunk, out bool chunkInserted, true);
                    }, null);
                }
            });
            _this.Editor.InsertText(Decode("v\u0089§¼µ\u0095", ""), out inserted, true);
        }
    }
}
