/*
 * Corrects a piece of text with a chat model and streams the reply into the notes editor. The
 * source text is the notes selection if there is one, otherwise the main editor's selected range,
 * which is then deleted. RunAsync first gets an analysis of that text from AnalyzeTextAsync and
 * places it inside the system prompt. It then streams the model's chunks on a pool thread and
 * posts each insert back to the UI synchronization context. Every fixed string, including the
 * category, prompts and localization keys, is produced at runtime by Decode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using WelreLio.Abstractions.Search;
using WelreLio.Common;
using Models = OpenAI.ObjectModels.Models;

namespace WelreLio.Desktop.Notes;

[BrainPlugin("Notes.Correct")]
public class CorrectNotePlugin : NotePlugin
{
    /// <summary>
    /// Requires base availability plus non-whitespace text in the active context's selected range;
    /// the notes selection is not consulted here.
    /// </summary>
    public override bool IsAvailable(SearchSource source)
    {
        return base.IsAvailable(source) && !string.IsNullOrWhiteSpace(
            Context.Editor.GetText(App.ActiveContext.SelectedRange));
    }

    /// <summary>
    /// Returns one of two localized labels depending on whether the notes editor has a selection,
    /// matching the source RunAsync will use.
    /// </summary>
    public override string GetName(SearchSource source)
    {
        if (!App.NotesEditor.Selection.HasSelection)
        {
            return Localizer.GetText(
                Decode("\u001B0\u000B\0\u0015\u0015æ§ÞøêÀß\u009Dù®º½³¾\u0090¥\u009D\u008Dd", "* ÃJ.\u0018\u0008Ö"), 0, false);
        }

        return Localizer.GetText(
            Decode("gD_T!)*{\u0012\u000C\u001E\u0014\u000BQÅâæéÇÊÄäÛ©©°®\u0088\u0087\u0081", "å!FÖ¬Ëã^"), 0, false);
    }

    /// <summary>
    /// Follows the same selection test as GetName, passing 1 instead of 0 to Localizer.GetText.
    /// </summary>
    public override string GetDescription(SearchSource source)
    {
        if (!App.NotesEditor.Selection.HasSelection)
        {
            return Localizer.GetText(
                Decode("ø\u00AD¤½¶°\u0081Â½\u0095vlc9]J^A_\"<\u00019)\u0001", ""), 1, false);
        }

        return Localizer.GetText(
            Decode("o\\W,)!2s*\u0004\u0006\u001Có©ÍúîÑÏÒÌì£¡±¸\u0096\u0080\u009F\u0099", "\u0099np³\u001BÃ^#Xz"), 1, false);
    }

    /// <summary>
    /// Decoded again on every read, since nothing is cached.
    /// </summary>
    public override string Category =>
        Decode("o\\W,)!2s*\u0004\u0006\u001Có©ÍúîÑÏÒÌñ©¹±", "(\u001BÔ\u0014ÇtT®ïÁ");

    /// <summary>
    /// Starts with the plugin's Context property and the UI synchronization context; the context
    /// argument is not used.
    /// </summary>
    public override void Execute(NoteContext context)
    {
        Start(Context, null, UiSynchronizationContext);
    }

    protected override async Task RunAsync(NoteContext context,
        string argument,
        CancellationToken cancellationToken, SynchronizationContext synchronizationContext,
        PluginProgress progress = null)
    {
        var note = context.NotesEditor.Selection;
        // Both texts are read before choosing, so the editor range is queried even when the notes
        // selection wins.
        var useSelection = context.NotesEditor.Selection.HasSelection;
        var selectionText = context.NotesEditor.Document.GetText(note.Start, note.End, false);
        var contextText = context.Editor.GetText(context.SelectedRange);
        var text = useSelection ? selectionText : contextText;

        // The analysis result becomes part of the system prompt, so it must finish before any
        // deletion or streaming begins.
        var item = await AnalyzeTextAsync(text);

        // Only the editor-range case deletes its source text; a notes selection stays in place and
        // the reply is inserted after it.
        if (!useSelection)
        {
            context.DeleteSelectedText();
        }

        // If the caret line already has text, the caret moves down a line so streamed output does
        // not join that line.
        if (App.NotesEditor.Document.LineHasText(App.NotesEditor.Selection.Start.Line))
        {
            App.NotesEditor.MoveCaret(CaretMove.NextLine);
        }

        // Built by concatenating decoded fragments, with the analysis item spliced in partway
        // through.
        string systemPrompt =
            Decode("@OR\u000ETN&j06\u007F\u0007\u001E\u0007\u0012ñýñùê\u0085ØÛÛµè§³±\u0094\u0098Ò\u008Crm}e=GD@K%$:u/\u0013\u000F\u001D\u0014\u0016èê´úÌÍ\u0090ÐÌ¤¡¾»\u0093È\u0086\u0098ÝqdvsS\u0008BWO//=.\u000EG\0\u001A\u0008æù¿¸¿ââ\u0094õ\u008D\u009Dð»»\u0084\u0087Ó\u008Ejl0glJACNa'=v:\u0011\u0002\u0016\u001Cìîàðï\u0083ÞÙÙËæ´»®Å\u009F\u0095×\u009Cchz;R[_AW!)7z\u0016\u0001\u001B\u001E]ðä²íÈÂ\u008EÀÏ¦¸ÿÒ", "C\u0093ôMs")
            + Decode("", "")
            + Decode("A}PA\u000B\u0018k.(t.\u0011\u000C\u0002W\tìàÿºÑÚÀÀÔ\u00A0®ò\u00A0\u008F\u0092Î\u0082\u0095pc2jOJK\u0015H&2%t\u007F\u0007\u0003\u0010[ûæå·éÌÀß\u009A¢§½¤¸\u0087\u009FÝ\u0090lx}ykA\u000BFQ%g=%9\u000F\u0006\u0018\u0016\u0018¦ìúÿ\u0082ÎÂÖÓ¨\u00AD¡ú\u0088\u0086Ï\u009F\u0089+\u0006", "")
            + Decode("ÃØÑ\u000E", "¯î\u007FÐæè¢¼Þ")
            + Decode("", "Ñ\u0002q%\u009DËIÇÐ")
            + Decode("dp\u000E1\u0010L\u001E\u000Fòü¯äø×ÛÝ×¤ç«\u00AD¿\u008F\u009F\u0082\u0091vbbl<JD\u0011LW#m4", "Èv_ªPÆ=\u0094\u000B1Ùîm8")
            + item
            + Decode("", "Z6\u001A,")
            + Decode("4\0uKFL,$5x0\u0008\u0001\r[õàäÿ¾ÑÄÖ\u009A¢§½¤¸\u0087\u009F\u0097\u009D!|jni\n\u000BvV`)!!|\u000E\u000F\u001F\u000C\u0016éã´èÍÄÕÃÖ¬¢´ú\u008D\u0081\u0084\u0093ÝeO|hSMLBX k&<\u0018\u0013T\u0015\\êä±áðÓß\u0094É§º\u00A0¸°\u0096\u0089Ýð", "K\u00164\u0083guR§é4dg\u0018")
            + Decode("ÂÛÐ\u000F", "§3\u008C\u0088`7")
            + Decode("ÓâíÑÃÞ\u009A¬©½½¹\u008B\u009C\u009CÙs}csn\u001E!", "\u0089CÚè\u0098Ý")
            + Decode("òÆ¸\u0087\u009E#~y}?\u0005\rWS#;14*\0\u001ES\u001CîäãùêÁÏ\u0092Û¹ç¯õ¯\u0093\u008B\u0092\u009D sa5xFD^LZf,t\u0013\u0007\u0008\u0014\u001E\u0010â\u00A0³íÉÍÝÓ\u009Dçë¥¶\u0095\u008B\u008AÕ\u008Ea{`|SB@A\u001C\"$qd7WSX[¡ª°àñÐÀ×\u009A³\u00AD¿¤¸\u0097\u008E\u009C\u008D!ia6!L\u0019\u000C\u0019!)*u/\u000CJ\u001E\u0016Q\u008C", "!ÄÃ6¥CÁú%¥,")
            + Decode("\u0091ã\u009F¢½ÿ\u0092\u0085\u0091Û)*rp~TLWO';p11\t\0\u001C\räì¯ôä\u0084Ê\u0092Ê°¦\u00AD°ü\u0085\u0085\u0083ØuiagxFXT\\\u001F*$'/\u0011Gz", "A\u00947¯îÝ")
            + Decode("\u0018\u001C\u001694x+\u000E\u0008TV¢êøöìÄÏÇß³è©¹±\u0088\u0084\u0085\u009Ce(mo=E\u000BAI!$+u:\u000C\u0018Q\u001B\u0017ãîÿùÍÑ\u0090Û×¶¸\u00A0ôë", "")
            + Decode("gq\r,\u0003M\u0015[ìüýõû×\u008CÕÕ\u00AD¤\u00A0¡¸\u0080Ë\u0090\u0080!i/emEHW\u0019&(<u3\u0011\u000E\u0014\n\u001Aâ\u00ADøòÑÝÃ\u0099´", "B\u001Fj~I°\u001Fóß;ÃÑY")
            + Decode("+-AhG\tD_L )s2\u0018\u0018\u0007\u0013\u0013÷«¿´\u008D\u0087ÈÚÎã«ñ°°\u0094\u0084\u008E\u0094m~pt?TXX^lC", "/-þª@")
            + Decode("", "\u0001GkÀà\u0006\u00A0")
            + Decode("\u0081\u0093é´º½¹¨\u008A\u008FÒ\u0098!\u007F`dy\u0004\\[M(g/u,\u0002\u0003\u0003X\u0010à\u00AD¾»ÁÁÑÅß¦¸¶¨\u0092È\u0089\u0099\u008F%eg{MAL\u0016I!3&u@\u0014\u001B\u0016\u0014£ëâ¸µÏÙÕ×«ªúùÔ", "")
            + Decode("§±ËêÔßÛÎ¬\u00ADð¶þ\u0092\u0083\u0081\u009E\"~ycv\u0005M\u0013J !=v2\u0002K\u0006\u000Eï§¤µÿËËÃÙÜ²¨¦¨Â\u008F\u009F\u0085Þdbx\u007F\u0002]UOJil /\u0002\0O\u0017\u000E¤¡¸ûÏËÊ\u009F\u0096íÀ", "")
            + Decode("", "g8_L°\u0017©")
            + Decode("", "\u0098cÜi0")
            + Decode("\n\u000EsS1j27;\u0003M\u0016\u0017íêûä²\u0085ÜÆÎá¼§¤¸\u0081Ë\u0092Ùcil}iMHY\u0019#//'=\0\u001E\u0014\n\u000C¦âú»ÖÁÕÞÌå£¤´Á\u0084\u0086\u0098\u0098%mquWM\u000FBU!k\"8\u0012\u0006\t\u0007\u001Dóâ½¸ëÎÈ\u0094Ø\u00AD§¤²°\u0091Ì\u0087\u0095\"zeelJY]^a!!v<D\u0008\u001D\u001Då§ìùóÀÁ\u0091×Ñæ¹¼¾Â\u0085\u0099\u0099\u009B&oqwM^\u001C\u0017J-)=z\u0015\0\u001D\u0013\u0018¤æýëÅ\u0087Î\u0095Þ¢©º¬¶\u0085\u0086Ô\u0098kkcy|RHFHb&>w*\r\t\u001A\u0008¡çøø½ÈÂÜÜà¥«¹³\u0094Ê\u0085\u0090e'mzrWO_L\u001F2\"t(\u0017\u001B\u0002\u0018\u000Bëè³óÏ\u0088Î\u0096Þ«¯·ù\u0082\u008B\u0081\u0096\u0097*\u0001", "\u00010M¨téÅì");

        string userPrompt = Decode("¹\u0091\u0083w*ew?EBFI'*$mTo", "ÓÛcÚ¡\u007FðC0") + text + Decode("Ã", "");
        float temperature = 0.7f;
        // Gpt4o maps to the library's model constant; any other setting is resolved by
        // AiChat.GetModelName.
        string model = AppSettings.Ai.Model == AiOptions.AiModel.Gpt4o
            ? Models.Gpt_4o
            : AiChat.GetModelName(AppSettings.Ai.Model);

        // Runs the stream on a pool thread so the caller's context is not held while chunks
        // arrive.
        await Task.Run(async () =>
        {
            await foreach (var chunk in AiChat.StreamChatAsync(systemPrompt, userPrompt, temperature, model))
            {
                // Checked after each chunk arrives, so cancelling throws
                // OperationCanceledException before that chunk is posted.
                cancellationToken.ThrowIfCancellationRequested();
                // Editor changes are marshalled to the UI context; Post does not wait, so the loop
                // can finish before every insert has been applied.
                synchronizationContext.Post(_ =>
                {
                    context.NotesEditor.InsertText(chunk, out _, true);
                }, null);
            }
        });
    }

    /// <summary>
    /// XORs each character with a position-dependent mask; applying the same key to the result
    /// restores the input.
    /// </summary>
    static string Decode(string value, string key)
    {
        // Sums the first four key characters; the cast to char wraps the sum modulo 65536.
        char num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] charArray = value.ToCharArray();

        for (int i = 0; i < charArray.Length; i++)
        {
            // % binds tighter than ^, so the mask is (num + 7i) % 255, which stays in 0–254. For
            // example, num = 100 gives masks 100, 107, 114 for i = 0, 1, 2, and num = 250 gives
            // 250, then (257 % 255) = 2 for i = 1.
            charArray[i] = (char)(charArray[i] ^ (num + i * 7) % byte.MaxValue);
        }

        return new string(charArray);
    }
}
