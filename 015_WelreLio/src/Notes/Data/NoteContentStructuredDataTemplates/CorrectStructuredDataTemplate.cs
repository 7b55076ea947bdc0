/*
 * Sends the active note's text, or only its selection, to a streaming AI completion and writes the
 * streamed reply into the note editor. The availability check and the title and description look
 * at Workspace.ActiveNote and Workspace.ActiveEditor, while GenerateAsync reads from the view it
 * is given. GenerateAsync takes the text first, detects its language, then widens the selection if
 * needed. It then builds the instructions, with that language placed among the decoded pieces, and
 * streams the completion. Each chunk goes back to the editor through the supplied
 * SynchronizationContext.
 */
using System;
using System.Buffers;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Services;
using Ixlerio.Editing;
using WelreLio.Ai;
using OpenAI;

namespace WelreLio.Notes.Data.NoteContentStructuredDataTemplates;

[NoteContentStructuredDataDescriptor("Notes.Correct")]
public class CorrectStructuredDataTemplate : NoteContentStructuredDataTemplate
{
    
    public override bool IsAvailable(StructuredDataContext context)
    {
        // Both conditions must hold, so a note holding only whitespace after plain-text conversion
        // hides the action even when the base check allows it.
        return base.IsAvailable(context) && 
            !string.IsNullOrWhiteSpace(NoteView.Converter.ToPlainText(
                Workspace.ActiveNote.Content));
    }

    public override string GetTitle(StructuredDataContext context)
    {
        // The label depends only on whether the active editor has a non-empty selection, the same
        // test GenerateAsync uses to decide between selection and whole note.
        if (!Workspace.ActiveEditor.Selection.HasLength)
        {
            return Localizer.GetText(
                Decode("|) 9:\u000C\r^9\u0011ñéà´âÇÝÄØ§¿\u009C¶\u0094\u0082", "y´»U²\u0005Y"), 0, false);
        }
        return Localizer.GetText(
            Decode("\u000C90\t\n\u001C\u001D®ÉááùÐ\u0084ò×Í´¨·¯±\u008C\u009C\u0092\u009Drd{u", "°ù*z`ë\u0007\u007F"), 0, false);
    }

    /// <summary>
    /// Only the first four key characters feed the seed, and any further characters are ignored.
    /// Because XOR is its own inverse, running the result through again with the same key gives
    /// back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        // The sum is cast to char, so it wraps modulo 65536.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // XOR binds looser than %, so each character is XORed with (seed + 7i) mod 255, a
            // value from 0 to 254. For example, with a seed of 100, index 0 uses 100 and index 1
            // uses 107.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    public override string GetDescription(StructuredDataContext context)
    {
        if (!Workspace.ActiveEditor.Selection.HasLength)
        {
            return Localizer.GetText(
                Decode("H}tMF@Q\u0012\r%%=,H.\u001B\tðìóãÐÊØÖ", ""), 1, false);
        }
        return Localizer.GetText(
            Decode("ÛðËÀÕÕ¦ç\u009E¸ª\u0080\u009FÝ¹m{br}Q\u007FVV$+;?2\n", "\u0092f\u000B\u0094«¨"), 1, false);
    }

    public override string IconName
    {
        get
        {
            // This text is the same as GetDescription's selection branch, but the key's first four
            // characters differ, so the seed and the result differ.
            return Decode("ÛðËÀÕÕ¦ç\u009E¸ª\u0080\u009FÝ¹m{br}Q\u007FVV$+;?2\n", "\u0094*þ\u000C¬±ã\u008B");
        }
    }

    public override void Execute(NoteEditorView view)
    {
        // The view argument is ignored. Generation runs on the NoteView property with a null
        // prompt and the template's GenerationOptions.
        RunGeneration(NoteView, null, GenerationOptions);
    }

    protected override async Task GenerateAsync(NoteEditorView view,
        string prompt, CancellationToken cancellationToken, SynchronizationContext synchronizationContext,
        ProgressReporter progress = null)
    {
        var selection = view.Editor.Selection;
        // Selection state is read before SelectAll below changes it, so the choice of text
        // reflects what the user had selected.
        var hasSelection = view.Editor.Selection.HasLength;

        var selectedText = view.Editor.Document.GetText(
            selection.Start, selection.End, false);
        var noteText = view.Converter.ToPlainText(view.Content);
        var text = hasSelection ? selectedText : noteText;
        var language = await DetectLanguageAsync(text);

        // With no selection, the whole note is selected so the editor range matches the text that
        // was sent.
        if (!hasSelection)
        {
            view.SelectAll();
        }

        // This goes through Workspace.ActiveEditor rather than view.Editor. It checks the line
        // where the now-current selection starts and adds a line break when that line is empty.
        if (Workspace.ActiveEditor.Document.IsLineEmpty(
                Workspace.ActiveEditor.Selection.
                    Start.Line))
        {
            Workspace.ActiveEditor.ExecuteCommand(
                Ixlerio.EditorCommand.InsertLineBreak);
        }

        // The pieces are decoded on every call, and the detected language is placed between them.
        var instructions =
            Decode(
                "\u0090¿¢þ\u0084\u009E\u0096Úcg0vmVE@N &;v)\u000C\n\u0006Yèââåï\u0083ßÂÝÍµí·´\u0090\u009B\u0095\u0094\u008A&~d~NEYYYe-=>A\u000F\u001D\u0017\u0010éêà¹ÉÉ\u008EÁÔ¦££ø²\u0087\u009F\u009F\u009Fl}\u007F8qIYQHlip\u0013\u0011E\"<.¡äê÷ö\u0084ßÚÜà·¼º±\u0093\u009EÑ\u0097r'i`uGO]QQ#>t/\n\u0008\u0004W\u0007êù´ìÄ\u0088ÍÓØªë¢«\u008F\u0091\u0087\u0091\u0099`+epTO\u000EASc>9=\u007F\u0013\u001E\u0011\t¬\u0083"
                , "\u0094Od\u0081wæð¨")
            + Decode(">7\u000C\"", "\u000F¯ó`\u0002*") 
            + Decode("n ;$l}0\u0003\u0017Yõôëç¼ÔÃÝÔ\u009F¶¿»\u00AD\u008B\u008D\u0095×\u0087ix4lK]X\u0017M*!6z\u0015\r\u0017\u0002Q¤êüý\u0080ÞÁÀ\u009C´£½´ÿ\u0085\u0082\u0086\u0089fie7vK]FT4,p#6\0L\0\nääãÿóÃ\u008BÓ×¤ç©§½\u008E\u0087\u0090\u008A n`5uW\u0004;", "\u001C¿cúÊÓ") 
            + Decode("îçüÒ", "") 
            + Decode("ÈãôÀÎÞÐ®¢½ïÖ", "1Àk2\u0080Jãspv") 
            + Decode("", "") 
            + language 
            + Decode("à§âôòÄßÐßÚèÇ", "xú0ÜÈ«\\") 
            + Decode("_YÒâýåóÍÎ\u0091×Ñª´ô¬\u008B\u009D\u0098×\u008Anh4xM[BR]1)7z\u0015\r\u0017\u0002S¤Ïý¹ÎÈÚ\u0095Ñ¦¤¥±°\u0088Í\u0087\u0094noepvHJ\u0014W+\"5w>&\u0003\u0001\u0008äëûóù\u0084ß×Á´ý®õµ\u008DÊ\u0088\u0097uu.gyPZ^VL#c^", "[<\u00AD-ï") 
            + Decode("ÉÆßó", "ï_RC6\u000B") 
            + Decode("èÇÊ´¨£õ±\u0082\u0098\u009A\u009Cop`5nVFTK\u0005L", "ÓR:KÜÖhT\u000FÆÃ") 
            + Decode("GQ-\u000Cã\u00ADàóÇ\u0089\u0093\u0097Ý\u00AD\u00AD¡»\u0082\u009C\u008A\u0084Ýcc\u007FvN_JR\u001D&2r8@\u0014\u001E\u0014\u001Fæªå÷¿ÂÈÚÔ¶¬ð¶þ\u00AD\u0089\u0092\u009Ekgw;>RDVH$hlv*\u000B\u001E\u001E\u001D\u00A0õëåîÆÙÔÖËæ¬ºûÞ\u0081ÁÉÒ&.7;UFE[Ze>6*\u0013\r\u001C\u0013\u0013ð«ó÷\u0080\u009BÆ\u0087\u0082ã«¿¼ÿ\u0095\u0082Ô\u0094m$\u001B", "") 
            + Decode("", "Þî\u0081\u0002a«") 
            + Decode("gq\r,\u0003M\0\u0013ç©½·ýÍÍÁÛ¢¼ª¤ý\u0082\u0084\u009E\u0095n\u007Fjr=FR\u0012X`4>4?\u0006J\u0017\u0017\r¦îüþÁÂÒØÆå\u00A0º©\u0095\u009BÁü", "÷ö ;\rë\u00A0L") 
            + Decode("÷Á½\u009C\u0093Ýd,}oLJJD\u001D\"$>5\u000F\u0010\u000B\u0011\\áó±ù¿ÕÝÕØ§é¶¸¬Å\u0083\u0081\u009Eg{us>IE@N2fE", "1ÁÊ\u001D\u008Et|¹ëÊ") 
            + Decode("©«ÇêÅ\u0087ÚÝÎ¦¯ñ°¦\u0096\u0085\u0091\u0095p*<52\u0006K[Ib(p?1\u0017\u0005\t\u0015ïüîú½ÖÞÞÜîÍ", "%ÁONÏ¯JÚ") 
            + Decode("üø\u008A\u0095\u0088Ô\u008Fko1&?EEUI#*$2,E\n\u001C\u0016íçøóù\u0084ÉË\u0099¡ç½¥½\u0080\u008FÑ\u009Eou.wpLIZIJ)91(Lc", "PÆ:\u0080°É×3^") 
            + Decode("<question>", "ýbA6o\u0005~H&v~9RÊ") 
            + Decode("", "") 
            + Decode(",(\\coVDGW$g/u+\u000C\u0018\u0015X\u0008ïùü»Ã\u0089ÀÖ×·ì¼¼Á\u009C\u0087\u0084\u0098`,9:B@ND\\'?7+\u0013G\u0008\u001A\u000E£ãåùóÏÎÝÁ§\u00ADðµ±\u0089\u0088Ó\u008Egqd;>VYPRa)<vwNA\u001B\ráëçö¼ÂÄÕ\u0098Ý©¡°ñÈÃÞý", "\u008Abë(É=¤ÔÅ")
            + Decode("[]×þàëÏÒÀÑ\u009C¢ê¦·\u00AD\u0082Í\u0083\u0092wb1y?VL]Ib&6w>E\u000E\u0012\u0019êüæõö\u0084ÈÚØ²¦\u00AD¡¹\u0091\u0099Ñ\u009Eou.|rOC_]\u001F%\"0>NI\u0003\u0002\u001Dí¬òé\u0081ÈÛÞÔ·ë»ªÀ\u008E\u0080\u0099\u0095jn2zOCKU\u0012I", "") 
            + Decode("¥¯ÐòÖ\u008BÑÖ¤¢î·°\u008C\u0089\u009A\u008B,'~`h\u0003^YJZ#m4{\0\u0008\u0013\u001C\nìïøºÂÀÎÄÜ§¿·«\u0093Ç\u0081\u009BÜpcwpR\u0007ABRc&86:F\u000C\u0016\u0014ôì°ãöÀ\u008CÃÛ³©¨¤¼\u0094\u0083ÞÙu`j6~KEF\\.3n!3C\u0019\u0004\n\réøúÿ\u0082ÀÞ\u0097ßå¯¼¾\u0084È\u008D\u009A\u0092fg3uO\u0008[^Xd';7\u0005G\u000C\u0010\u0010ìý½¸ëÎÈÚ\u009B¶¡¢²»Å\u0081\u009C\u0088g)p7|DOXN(+$v>\u000C\n\0\u0018ãóëçï\u0083Åß\u0098Ë®¨½©Â\u0086\u0087\u0099Þjdz~\u0002KU[Q2l'2\u0004H\u000C\u0019\u0013ðîüí\u0080ÓÁ\u0095Ï¶¸£·ª\u0088\u0089Ô\u0092m*p8|IIQ\u001B %?45Kf", "éÐñÛî");

        // The chosen text is wrapped between a decoded prefix and suffix.
        var userMessage =
            Decode("î¤°»ö©\u008BË\u0091\u0096szjui\u001E!8", "UâN4\u0088&\u0014")
                + text 
                + Decode("¼", "");
        
        float temperature = 0.7f;

        // Gpt4o maps straight to the library's model constant, and every other setting is resolved
        // through AiClient.GetModelId.
        string model = AppSettings.Current.AiModel == AiSettings.AiModel.Gpt4o
            ? OpenAI.ObjectModels.Models.Gpt_4o
            : AiClient.GetModelId(
                AppSettings.Current.AiModel);

        await Task.Run(async () =>
        {
            // Cancellation is checked only as each chunk arrives. A stalled stream is not
            // interrupted, and chunks already posted are still inserted.
            await foreach (var chunk in AiClient.StreamCompletionAsync(instructions, 
                               userMessage, temperature, model))
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Post does not wait, so the background loop keeps reading while the editor
                // applies insertions on its own context.
                synchronizationContext.Post(_ =>
                {
                    view.Editor.InsertText(chunk, out _, true);
                }, null);

            }
        });
    }
}
