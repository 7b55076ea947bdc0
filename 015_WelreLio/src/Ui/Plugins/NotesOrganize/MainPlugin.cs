/*
 * Sends a note, or only its selected text, to a chat-completion model and streams the reply back
 * into the editor. Run leads through StartGeneration to Generate, which picks the text, detects
 * its language and clears the note when nothing is selected. Generate then builds the prompts and
 * posts each streamed chunk to the captured synchronization context for insertion. Title,
 * description, category and prompt text are produced at run time by Decode.
 */
namespace WelreLio.UI.Plugins.NotesOrganize;

using System;
using System.Threading;
using System.Threading.Tasks;

[Plugin("Notes.Organize")]
public class MainPlugin : NoteAIPlugin
{
    public override bool CanRun(PluginContext context)
    {
        // Whitespace-only content counts as empty, so a note of blank lines cannot run the plugin.
        return base.CanRun(context)
            && !string.IsNullOrWhiteSpace(PluginServices.NoteConverter.ToPlainText(App.CurrentNote.NoteContent));
    }

    public override string GetTitle(PluginContext context)
    {
        // Without a selection the whole note is the target, so a different string is looked up
        // than for a selected range.
        if (!App.ActiveEditor.Selection.HasRange)
            return WelreLio.Common.Strings.Get(Decode("", "\u001D\u001DLÜ"), 0, false);
        return WelreLio.Common.Strings.Get(Decode("¿kf\u007FxNC\0{S7/\"v\u0010\u0014\n\u0015\u0015ëóõÄûÉÉÐÎ¨§¡", "½7\u0012õÕ-"), 0, false);
    }

    public override string GetDescription(PluginContext context)
    {
        if (!App.ActiveEditor.Selection.HasRange)
            return WelreLio.Common.Strings.Get(Decode("æÃÞ×\u00A0¦«ø\u0093\u008B\u009F\u0097\u008A/G}q|JBH\\\u000E(:0", "¾øÄ)xéXð\u0090\\"), 1, false);
        return WelreLio.Common.Strings.Get(Decode("Gd\u007FtAIJ\u001Br,>4+q)\u001F\u0013\u001AìàêòÍÀÀÖÙµ¡\u00A0¸", "MÍÓ\u0015§"), 1, false);
    }

    public override string Category => Decode("", " H\u008EÑðc");

    public override void Run(IPluginHost host)
    {
        // A null prompt is passed because Generate builds its own prompts, and
        // OnGenerationFinished is supplied as the completion callback.
        StartGeneration(host, null, OnGenerationFinished);
    }

    protected override async Task Generate(IPluginHost host, string prompt, CancellationToken cancellation, SynchronizationContext context, WelreLio.Common.GenerationOptions options = null)
    {
        var selection = host.Editor.Selection;
        var hasSelection = host.Editor.Selection.HasRange;

        var selectedText =
            host.Editor.Document.GetText(selection.Start, selection.End, false);
        var fullText =
            host.NoteConverter.ToPlainText(host.NoteContent);

        // A selection with a range wins; otherwise the full note's plain text is sent.
        var text =
            hasSelection ? selectedText : fullText;
        var language =
            await DetectLanguage(text);
        // With no selection the reply replaces the whole note, so the note is emptied before any
        // chunk arrives.
        if (!hasSelection)
            host.ClearNote();
        // If the caret's paragraph already holds text, a new paragraph is opened so the output
        // starts on its own line.
        if (App.ActiveEditor.Document.HasContent(App.ActiveEditor.Selection.Start.Paragraph))
            App.ActiveEditor.Execute(Ixlerio.EditorCommand.NewParagraph);

        // The fragments are concatenated in order, with the detected language inserted between
        // them.
        var systemPrompt =
            Decode("", "]È³î.nì;ù.¯~l\u0085ð7\rí") +
            Decode("7\u000C\u0005%", "i¾å\u000C¡\u001E") +
            Decode("}QDU\u007Fl\u0001?\u0007\u0001\u0001\u0013]ðã÷¹ÔÂÖÁ\u009C·¢°¬ÿ\u0092\u0085\u0091Ûvytj?V_[M+-5$~\u001C\u0003\u0006Zöáûþ½ÐÄ\u0092Ü®¯¯»¿\u0086Ê\u0098\u008Cs'my}QCEA\u0013f.;3\u0007\u001B\u0015\u0019\u001Dà\u00A0³ûÏÌ\u008FÚÒ£¢±¸\u008CÇ\u0088\u0099\u0093s%2TAN@A]*$q,7\u0003M\u001B\tëîùùÿÉ\u008CÚÔ§§½»¼\u0090\u0082\u009D\u0097!jzb=TYWJ%):u5\u0017J\u0018\u0016_ç\u00ADùúÌÇÕÅ\u009E±¤²®Á\u009A\u008A\u0097\u0099v,`\u007F@ECSN7'+wj", "6+¯\u0018>_Ä_") +
            Decode("@YV\u0088", ",\u0089îÈ¶Oã\u008A\u0099ùIéi") +
            Decode("", "") +
            Decode("²\u0086ôÛÎâ¤¥¤ªÅ\u009E\u0096\u0089rf~s>@TPV4;& 8\u0008\u0012R\u0010î§úýù\u0083Ê", "") +
            language +
            Decode("å¬ÿûÏÏÚ×Ú¡åØ", "å\u0096ò\u0016Â}") +
            Decode("ÈÁÞð", "") +
            Decode("YT[[YPd&3+\u000B\u0003\u0001\u0002\u0012£øäôúÕ\u0097¾", "") +
            Decode("OI%\u0004\u001B¥øûÿ\u0081\u008B\u008FÕÕ¥¹³º\u0094\u0082\u009CÕ\u009Akg~vWBJ\u0015^:j0x,\u0016\u000C\u0017\u001E¢ýÿ·úÀÂÜÎ¤è®ö\u0095\u0081\u008A\u0096\u0090oo#6jLN@\\`dn\"3\u0016\u0006\u0015X\rãýæþÑÌÞÃ\u009E¤¢óæ\u0089ÙÑÚÝ&/3mN]CR\u001D6.\"+\u0005\u0014\u000B\u001B\u0008£ëÿ¸£Î\u009F\u008A\u009B£§´÷\u00AD\u008AÌ\u009C\u0094,\u0003", "") +
            Decode("×\"\\cr>QDV\u001Akh,><\u0016\n\u0011\råõ®óóÏÆÞÏÚ¢í¶¢Â\u0088Ð\u0084\u008Egnq;DFB\u0017K+#!>\u0004\u001A\n\u0012]èâáíÓ\u0089¤", "»Âc\u0019\u0099uæI¶") +
            Decode("", "") +
            Decode("Y[×úõ·ÿ\u0085ÂÆ×£\u00AD½ö»\u008B\u0087\u009E\u0096vmk6\u007F]\u000BS\u001937/69C\u000C\u001E\n_éÿðþÐÌÔ\u0097Ò¬¿§©Ïâ", "2^\u0001â_Ó\u008D") +
            Decode("\u0019\u001B\u0017:5w*\r\u001E\u0016\u001F¡àöæõÁÅÁ\u0099íêãõº\u008C\u0098Ñ\u0099 oaguYE_L^*m&.\u000E\u000C^}", "ZÁ\u0083\u0094\u001Bb") +
            Decode("~z4\u001B\nV\tìî²§\u0080ÄÆÔÎ¢©¥½\u00ADÆ\u008B\u009B\u0097oef}{\u0006OM\u001B#i#'?\u0006\tS\u001Cîú¯ôñËÈÙÈµ¨º°¯Íà", "") +
            Decode("", "ñÃå=/Oä\u000CRc\u008Eó") +
            Decode("Ô![zdoK^\\]`&n\"3\u0011\u000EQ\u000F\u0016òå´ú\u0082ÙÑÞÌå£µú\u0095\u009F\u0080Ö×%o{{SILBX68r?\u000F\u0015N\u0017\u0013ïî±ìúÞÙ\u0098\u009B±¼³¿þ\u0084\u009FÓÐ(k\u007F{z\u000F\u0006\u001D0", "ý\u00A0M\u000EÖ\\Ê\u0086Ú$ç") +
            Decode("U_ÕøæéÍÜÞÓ\u009E¤ì¤µ\u0093\u008CÏ\u0081\u0094qd3{\u0001XN_Od$4y\u0014\u000F\u001C\u0010\u0019£\u00A0±û÷ÇßÕØ¶¬¢¤þ\u0083\u0083\u0081Úk}q{wFEI_%h-91\0K\u0006\u001Cøó¢µïÖÉÙ\u0098ÞµíþñÈ\u0080\u0084\u0096\u0092on4zLM\u0010UQ)(ypKFe", "¹&{\u001De±,!´") +
            Decode("\u009C\u0098ì³¿¦´\u0097\u0087\u0094×\u009F&z{iF\tG^J-l2z\u0011\t\u0006\u0004]ëí²ù\u0080ÅÏÖ×·£²³ÿ\u0085\u0085\u0095\u0089bie}mU\rRT0i992\u000C\u0002\u0016Zâçëó±\u0084ØÇÚ¨ç¯¦ü\u0083\u009E\u0099\u0091s'gf<JD]QQ#m74\u0006\u000C\u0010Yt", "ÙßV¡õ\u000C\u0018\u0080") +
            Decode("", "\u001DR\u0014¤");
        var userPrompt =
            Decode("", "Ø¨\u009E#F\u0010vñb") + text;
        var temperature = 0.7f;
        // The Default setting maps to Gpt_4o, and any other choice is resolved by
        // AIClient.GetModelName.
        var model =
            AIPreferences.Current.Model == WelreLio.Common.AIOptions.ModelKind.Default
            ? OpenAI.ObjectModels.Models.Gpt_4o
            : AIClient.GetModelName(AIPreferences.Current.Model);

        // Awaiting the thread-pool task makes Generate finish only when the stream ends or
        // cancellation throws.
        await Task.Run(new Func<Task>(async () =>
        {
            await foreach (var chunk in AIClient.StreamChatCompletion(systemPrompt, userPrompt, temperature, model))
            {
                // The check runs after each chunk arrives, so a chunk received after cancelling is
                // dropped and OperationCanceledException leaves Generate.
                cancellation.ThrowIfCancellationRequested();
                // Post does not wait, so reading continues while insertions run on the context in
                // the order they were queued.
                context.Post(_ => host.Editor.InsertText(chunk, out _, true), null);
            }
        }));
    }

    /// <summary>
    /// XORs each character of data with a position-dependent mask. The key must have at least four
    /// characters, and only the first four affect the result.
    /// </summary>
    private static string Decode(string data, string key)
    {
        // The char cast truncates the sum of the four characters to 16 bits.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = data.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
