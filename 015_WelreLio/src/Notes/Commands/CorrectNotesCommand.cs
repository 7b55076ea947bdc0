/*
 * Corrects note text through a streamed AI chat request and writes the model's reply back into the
 * editor. The command is enabled only when the document holds non-whitespace text, and its title
 * and tooltip change with whether text is selected. When run, RunAsync takes the selection or,
 * lacking one, the whole document. It builds system and user prompts around that text, picks a
 * model, and streams the reply on a worker thread, posting each chunk to the UI context for
 * insertion. Decode turns the stored literals into their runtime text with a key-derived XOR.
 */
namespace WelreLio.Notes.Commands;

using System.Threading;
using System.Threading.Tasks;
using WelreLio.Common;

[CommandId("Notes.Correct")]
public class CorrectNotesCommand : AiNotesCommand
{
    /// <summary>
    /// Both base enablement and some non-whitespace text are required, so an empty or blank
    /// document disables the command.
    /// </summary>
    public override bool IsEnabled(CommandContext context) => base.IsEnabled(context) && !string.IsNullOrWhiteSpace(Editor.Document.GetText(NotesView.Editor.FullRange));
    /// <summary>
    /// Chooses between two localized titles depending on whether the active text area currently has
    /// a selection.
    /// </summary>
    public override string GetTitle(CommandContext context) => !NotesView.ActiveTextArea.Selection.HasText
        ? WelreLio.Common.Strings.Localize(Decode("", "Üs¸Kñ¿\u0083Vì7Î\u0008"), 0, false)
        : WelreLio.Common.Strings.Localize(Decode("", "h/Öá}Ã\rp"), 0, false);
    /// <summary>
    /// Uses the same selection test as the title, so tooltip and title always describe the same
    /// target.
    /// </summary>
    public override string GetToolTip(CommandContext context) => !NotesView.ActiveTextArea.Selection.HasText
        ? WelreLio.Common.Strings.Localize(Decode("Gd\u007FtAIJ\u001Br,>4+q%\u0002\u0006\tçêäÙñÑÉ", "\u0088÷9J@5"), 1, false)
        : WelreLio.Common.Strings.Localize(Decode("(\u001D\u0014íæàñ²íÅÅÝÌè\u008E»©\u0090\u008C\u0093\u0083\u00ADcaqxV@_Y", ""), 1, false);
    public override string IconName => Decode("ØÍÄÝÖÐ¡â\u009Dµ\u0095\u008D\u009CØ¾j~a\u007FB\\aYI!", "\fbn¾ÈÔ>;Ë\u0011w¢ÃY");
    /// <summary>
    /// Hands the command's Editor property, not the editor argument, to StartRequest, with
    /// OnCompleted passed as the callback.
    /// </summary>
    public override void Execute(NotesEditor editor) => StartRequest(Editor, null, OnCompleted);
    /// <summary>
    /// The selection and texts are read before the select-all below changes the selection, so the
    /// prompt reflects what the user had chosen.
    /// </summary>
    protected override async Task RunAsync(NotesEditor editor, string input, CancellationToken cancellationToken, SynchronizationContext uiContext, WelreLio.Common.RequestProgress progress = null)
    {
        Ixlerio.TextEditing.TextSelection selection = editor
        .TextArea
        .Selection;
        bool hasSelection = editor
        .TextArea
        .Selection
        .HasText;
        string selectedText = editor
        .TextArea
        .Buffer
        .GetText(selection.Start, selection
        .End, false);
        string fullText = editor.Document.GetText(editor
        .FullRange);
        // With a selection only that range is corrected; otherwise the whole document is.
        string sourceText = hasSelection
        ? selectedText
        : fullText;
        // preparedText goes into the system prompt, while the user prompt below carries the
        // unprepared sourceText.
        string preparedText = await PrepareInputAsync(sourceText);
        if (!hasSelection)
        {
            // Puts the whole-document case into the same selected state as the selection case
            // before any output arrives.
            editor.SelectAll();
        }
        // If the selection starts on a folded line, the caret is scrolled to the centre of the
        // view.
        if (NotesView.ActiveTextArea.Buffer.IsLineFolded(NotesView.ActiveTextArea.Selection.Start.Line))
        {
            NotesView.ActiveTextArea.ScrollToCaret(Ixlerio.ScrollMode
            .Center);
        }
        string systemPrompt = Decode("ýÄÇ\u0099¡µ«õ½\u008DÊ\u0090\u008Bsn}a}M^\u0011LW'9t3\u0007\u0005\0\u0004^ðÿöèÒ\u0088ÌÙÏ¶®±\u00ADÀ\u0094\u009E\u0090\u0090hb|~\0F@Q\u001C$8052\u0007\u001FT\u0012ì©äÿûÌÞ\u0093×\u00A0º¤²²\u0093\u0085Ò\u0097n|je3\u0004\u000Bvv`\t\u0001\u0001|\u000F\u000F\u0010\u0013_òåñ»ÒÛßÚÎ±ì¼¨Á\u008F\u009A\u009F\u0099``ztD[\u000FBU%?r \u000F\u0012I\u0003\u0019£èôýñ\u0086ÝÆÔ´\u00A0´²ºÅ\u009B\u009A\u008Ej)dx>QDV\u001A4;*$sn", "")
        + Decode("", ")u\u009Cô")
        + Decode("ÉÅØÙ\u0083à\u0093¦°ü\u0096\u0099\u0094\u008A pgyp\u0003ZCWI/)1{\u001B\u0006\u0005W\tìøûºÒÇÂÓ\u009D°®ª\u00ADÌÇ\u008F\u009B\u0098$r}l\0PGYPc)>*-\u0003\u000E\0TëäàåñÓÉ\u0093Î©\u00ADï¥\u00AD\u0081\u0087\u009E\u0090oo/ws@\u000BUK!*#4.C\u0003\u001FX\u0016ò£\u009E", "XÙØ\u0092a@ûõ¹ä")
        + Decode("\u0096ïäÚ", "")
        + Decode("", "Á3â\u0003\u0002µf§ø\u009Aj;¯à")
        + Decode("u\u007F?\u0002\u0001[ïüãã¾×ÉÀÊ®¦«ö¸\u009C\u0088\u009E\u008Craysq]\u000B[W`3&0|\u0003", "\u0095Õ\u009AR%W")
        + preparedText
        + Decode("", "mF\u001B\u0010Ç\nq")
        + Decode("ÍÇ¼\u0090\u008Ftd|}\0H@YEc=8,7F\u0019\u001C\u001E¢êÿåìÀÏÇß¥è»³¥\u0090ÅÒ½n(ayi\u0004FWW4.!;|\u0010\u0005\u001C\u001D\u000Bîäúü\u0082ÅÙÜÛå¬\u0090µ\u0093\u009A\u008A\u0095\u0089`h3nDP[\u000C]d\"<y\u0019\u0008\u001B\u0007\\ñïâèðÈÞÑ\u0095È", "ÅeLiF¡0ø\u009A")
        + Decode("\\UR\u008C", ">«DCnT\u001C©\u009C%")
        + Decode("jEDJ*!s7\0\u001A\u0004\u0012\u0012óå²ëÕËËÆ\u0086É", "_\n\u001D¢CJ¡\u000EX")
        + Decode("\u0091ã\u009F¢½ÿ\u0092\u0085\u0091Û *rp~TLWO';p11\t\0\u001C\räì¯ôä\u0084Ê\u0092Ê°¦\u00AD°ü\u0097\u0085Ñ\u009Ceiaay\u0003K\u0011pZ')=5\u0005EP\0\u0016àþöº\u0082\u0088ØÙÈ¨¯ò«\u0085\u0097\u009C\u0090\u008Faef9AI\u000E\tTrt}x|EM\u0003\u0014÷åô·ìÀÜÁß²\u00AD¡¢ý\u0085\u0085ÒÅi:16|JO\u0012J/g!;ri", "Í¥\u009F©Êí/R6ZïQ")
        + Decode("_YÕôëµèËÏ\u0091\u0092\u009F¥¥µ©\u0083\u008A\u0084\u0092\u008C&k{wNFGRZe.*z\0H\u001C\u0006\u001Cçî²ÿÏÕ\u008EÀÒ¬¸µ½\u00AD\u0083\u0089Ô\u0097jyek1,", "")
        + Decode("\u0088\u008CæÉ¤è»¾¸ÄÆÒ\u009Aii}w~PN@\u0019&(\"93\u0014\u000F\u0015X\u001Dÿ\u00ADõ»ÑÙÑÔÛåª¼¨Á\u008B\u0087\u0093\u009Enn|b\u0001DFEI7eX", "\u0012¦8´b&Ç\u0017")
        + Decode("\u0019\u001B\u0017:5w?E\u0002\u0006\u0017ãíý¶ûËÇÞÖ·¢ªõ¾\u009AÊ\u0090Øswovy\u0003L^J\u001F)?0>\u0010\u000C\u0014W\u0012ìÿçé\u008F¢", "Xppú")
        + Decode("U_Óþñ»ÖÁÂÒÛå¤ªª\u0089\u008D\u0081\u0085Ý(!>:GG]\u0016\\d#=+\t\u001D\u0001\u001B\u0008âæ±êêÊÈ\u009A±", "áù£øÏ$ä³Q")
        + Decode("", "ï\u0007CM\u00ADÂO\u0097-")
        + Decode("\u000E\nbMM4\"!5\u0006I\u0011W\têþ÷ºÖÁÛÞ\u009D¥ë¢¸\u0089\u0095Î\u009A\u009A$!2zHF\\T_7/#+\u007F\0\u0002\u0006[ëýñû÷Æ\u008CÇß¹¼ãö®\u0091\u0088\u009AÙ`{/<tPJ^P#m`_", "ûøBë\u0096²ê't\u00ADJ\u0098")
        + Decode("¢¶ÎÑÙÀÖµ©ªõ½Ã\u009D\u009E\u008Ad'y|hK\nP\u0018O'$&{\r\u000FP\u0003\tê¬¹ºÂÀÎÄÜ§¿·«\u0093Ç\u0088\u009A\u008E$i}uD\u0007ZPD7fq+*\u0005\u0005T\u001Añ©º½üÊÀ×\u0090ëæÅ", "ÝÃ$ÉýL\u0007ü")
        + Decode("5?uXFI-<>3~\u0004L\u0004\u0015óì¯áôÐÃ\u0092Øà·¯¼®Ã\u0085\u0097Øto|py\u0003\0\u0011[W'?58\u0016\u000C\u0002\u0004^ããáºÈÜÎÚÔ§¢¨¼\u0084Ç\u008C\u009A\u0090`+f|XS\u0002\u0015O6)9x>\u0015M^Q¨àäöòÌÏ\u0093Û¯¬ï´²\u0088\u008FØÓ+&\u0005", "¨âØ³\u00ADDì")
        + Decode("", "Þ':\u0082\tãÇô")
        + Decode("@T=íû°ôñÁÉ\u0093Ø\u00AD§¬½®ÈË\u0082\u008Cu({~oAN\u0012Y`%/67\u0017\u0003\u0012\u0013_ååõéÃÊÄÒÌ¶ì¼´Á\u009C\u0087\u0093\u0094w,|mO\u0008C_S!k3;\u000F\u0011\u000BU\u0008ëï±èþÔÌÓÉ£¹¸ûþ\u0091\u0084\u0096Úaf~c{KX\u0013N.h<#/\u0016\u0004\u0007\u0017ä§çû¼Â\u008AÒ×Û£í¶·\u008D\u008A\u009B×\u0091h-`sG\t\\^P l1?\r\u0007\u0018Z]ðã÷÷\u0080ÓÆÇÙ¦ê¼·\u00AD\u0083Í\u0094ÛakrskON_\u001B!!1%?\u0006\u0018\u0016\u0008ò¨àø½ÐÃ×Ð²ç¡¢²Ã\u0086\u0098\u0096e'lppL]\u0011LW#m74\u000C\u001D\u0015\u0019\n¥øüºÒÝÝÄÒ±¥¶ù\u0089\u0089Î\u0094Ügdv|\0EBZ_(d[", "E\f@Û\u0096Rj\nt\u0095");
        string userPrompt = Decode(".äðû¶éË\u008BÑÖ²µ«¶¨Ùàû", "") + sourceText
        + Decode("\u0085", "â×Ñ\u0003í\u000F^åD§");
        // A fixed temperature of 0.7 is used for every correction request.
        float temperature = 0.7f;
        // The Default model setting maps to the library's GPT-4o constant; any other setting is
        // turned into a name by AiClient.
        string model = AiSettings.
        Current.Model == WelreLio.Common.AiOptions
        .ModelKind.Default
            ? OpenAI.ObjectModels.Models.Gpt_4o
            : AiClient.GetModelName(AiSettings.Current
            .Model);
        // Streaming runs on a thread-pool thread, and each chunk is marshalled back through
        // uiContext before the text area is touched.
        await Task.Run(async () =>
        {
            await foreach (var data in AiClient.StreamChatAsync(systemPrompt, userPrompt, temperature,
            model))
            {
                // Cancellation is checked once per chunk, so a cancel stops further posts, but
                // chunks already posted may still be inserted.
                cancellationToken.ThrowIfCancellationRequested();
                uiContext.Post(_ =>
                {
                    editor
                    .TextArea
                    .InsertText(data, out _, true);
                }, null);
            }
        });
    }
    /// <summary>
    /// XORs each character with a mask derived from the key. The first four key characters are
    /// summed into seed, which is cast to char and so wraps modulo 65536. Character i then uses
    /// (seed + 7i) mod 255, because % binds tighter than ^. For a key summing to 300, character 0
    /// uses 45 and character 1 uses 52. The mask stays in 0–254, so only the low byte changes, and
    /// running Decode again with the same key gives back the input.
    /// </summary>
    static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = data.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
