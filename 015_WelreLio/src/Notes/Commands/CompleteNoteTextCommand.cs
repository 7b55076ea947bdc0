/*
 * Sends the selected text, or the current paragraph when nothing is selected, to an AI completion
 * service and streams the reply into the editor just after that text. The UI strings and the
 * prompt are stored encoded and run through DecodeString each time they are used. RunAsync reads
 * the source text and builds context first, then moves the caret, inserts a separator and
 * assembles the messages. It then streams chunks on a background task, handing each one back to
 * the UI context to insert.
 */
using Ixlerio.Editing;
using OpenAI.ObjectModels;
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.UI;

namespace WelreLio.Notes.Commands;

[Command("Notes.Complete")]
public class CompleteNoteTextCommand : AiCommand {


  /// <summary>
  /// The check reads the current paragraph even when a selection exists, so a blank or
  /// whitespace-only paragraph disables the command whether or not text is selected.
  /// </summary>
  public override bool IsApplicable(CommandContext a)
  {
    return base.IsApplicable(a) &&
           !string.IsNullOrWhiteSpace(NoteEditorHost.Document.GetParagraphText(EditorContext.Current.CurrentParagraph));
  }

  public override string GetImage(CommandContext e)
  {
    // The resource key depends on whether a selection exists; GetTitle makes the same choice but
    // passes index 1 instead of 0.
    if (!EditorContext.ActiveView.Selection.HasSelection)
      return ResourceText.Get(DecodeString(".\u001B\u0016ïèþó°ëÃÇß²æ\u008C¹°\u0094\u0087\u0097\u008DdF`bx", ""), 0, false);
    return ResourceText.Get(DecodeString("Af}z\u007FKH\u001Dt.<*%s'\u0004\u001F\tìâúðÏÆÆÔÛË¯¢º", "Ô`\u008C@\u0010¹"), 0, false);
  }

  /// <summary>
  /// Each character is XORed with a value derived from the key and the character's position, so the
  /// same call turns encoded text back into plain text.
  /// </summary>
  static string DecodeString(string data, string key)
  {
    // The seed is the sum of the key's first four characters, cast to char. For example, four
    // characters summing to 300 give a seed of 300.
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] text = data.ToCharArray();
    for (int i = 0; i < text.Length; i++)
      text[i] = (char)(text[i] ^ (seed + i * 7) % 255);

    return new string(text);
  }

  public override string GetTitle(CommandContext a)
  {
    if (!EditorContext.ActiveView.Selection.HasSelection)
      return ResourceText.Get(DecodeString("<éàùúÌÍ\u009EùÑ±©\u00A0ô¢\u0087\u0082\u0086\u0091`xvTN\\J", ""), 1, false);
    else
      return ResourceText.Get(DecodeString("9îåâ÷óÀ\u0085üÖ´¢½û\u009F\u008C\u0087\u0081\u0094eskFyOORLV)#", ""), 1, false);

  }

  /// <summary>
  /// The hint is decoded again on every read of the property.
  /// </summary>
  public override string Hint => DecodeString("\u0085¢¹¶\u0083\u0087\u0094Ù°iyqh\u000Cj_ZN))'?/\u0007\u001B\u0013", "");

  public override void Execute(NoteEditor editor)
  {
    // A null argument is passed; RunAsync ignores its argument parameter.
    StartAiTask(editor, null, DefaultRunOptions);
  }

  protected override async Task RunAsync(NoteEditor editor, string argument, CancellationToken cancellationToken, SynchronizationContext uiContext, ProgressReporter progress = null)
  {
    // The range is captured before the caret moves, so its Start and End still describe the
    // original selection.
    TextSelection range = editor.TextView.Selection;
    bool hasSelection = editor.TextView.Selection.HasSelection;


    // The selected text is read even with an empty selection, but it is only used when
    // hasSelection is true.
    var selection = editor.TextView.Content.GetText(range.Start, range.End, false);
    var paragraph = editor.Document.GetParagraphText(editor.CurrentParagraph);
    var sourceText = hasSelection ? selection : paragraph;
    // Context is built from the original text before anything is inserted, so the streamed output
    // cannot leak into it.
    var context = await BuildContextAsync(sourceText);

    TextPosition insertAt;
    if (hasSelection)
      insertAt = range.End;
    else
    {
      // Without a selection, the caret moves to the paragraph's end, and the insertion point is
      // read back from the active view's selection.
      editor.MoveToEndOfParagraph();
      insertAt = EditorContext.ActiveView.Selection.End;
    }

    // Collapsing the selection to one point makes the following inserts land after the source text
    // instead of replacing it.
    editor.TextView.SetSelection(insertAt, insertAt, false);
    // The separator goes in first, so the streamed chunks start after it at the caret.
    editor.TextView.InsertText(DecodeString("\r\u0004", "RëC\u0085í%+"), out _, true);

    // The system prompt is joined from many decoded pieces, with the built context spliced into
    // the middle.
    string systemMessage = DecodeString("FIX\u0014Z0,p60E\r\0\tèûû÷óÐ\u008BÆÑ¡³î½¹\u008F\u009A\u0082Øutkgo\u0003I^UO*( >M\u000C\u0008\u0007\u001Fëè³õÏ\u0088ÆØÞ«¦¢µ\u0085\u0093\u008BÕ\u0091eyy}OP@\u0015R,>4+qF);[ÌÆÄ·òÀÍØ\u009Aµ\u00A0ªö\u00AD\u0096\u0084\u009F\u0089u(`d=C^[]%+';9\u0010J\u0005\u0010\u001Eò\u00ADíô×\u008EÆÒ\u009E§©¶´Á\u0098\u009D\u0099\u008Blhv~\u0001_FBUd?=y\u0014\u000F\u000BU\tðïã¶\u0095", "v\u0093,èRL\u001B")
      + DecodeString(" 96(", "¾àf\u0007\u0010Éå")
      + DecodeString("Ôæýþ¦\u0083þÙÝ\u009F³¾±©Â\u009E\u0099\u009B\u0092&}ftT@TR\u001E<#&z\u0016\u0001\u001B\u001E]ðîêí\u0080ÓÆÔÈã£¢ø¶\u0088\u008E\u009B\u0096sftlz\u0006BF\u001B1<347\u000B\u000F\u0007T¡Øãóü×Î\u0092Ú¯ª¾¹¹\u0097\u008FÑ\u0097r'kmlBDU\u0018J6\":{\u000B\u001D\\W\u001CàëúôÏÁÁÑ\u009D³£·«\u0085Ç\u009A\u009D\u0099$\u007FwaT\u0007BP]5/\"x0\0\u000BX[ãú°þø\u0085ÕÜÏæºªö¾\u008B\u0085\u0086\u0090o}fxz\u0004_Z\\`(<<;\n\u0004\u0010\u0014_òåûîÅÁÄ\u0097×«ì²ú\u0096\u0089\u0096Ö\u0089mmg:GMJZNd(=1\u0005\u0015\u000B\u001B\u0008£ëÿü¿ÈÌÀÎ°¨¼ûþ\u0092\u0084\u009A\u0096g)cc\u007F\\E]]a<=#8D\u001F\u001DYôïëµõÍÃÅÑÞªí·´\u008C\u009D\u0095\u008F\u008A(\u0007", "\u009EqH(2ðô\u0004\u001BÍ+S1")
      + DecodeString("\u0095\u0092ëÇ", "Ì+\\d\u0008´\u0001wñh¯äT\u0012")
      + DecodeString("ØÓÄÐÞ®\u00A0¾²\u00ADßæ", "ÌòþàZ[ìlt&")
      + DecodeString("z~<\u0003\u0006Zìýüâ½ÖÎÁÉ¯©ªõ¹\u009B\u0089\u009D\u008DsnxppZ\nXV\u001F2%1{\u0002", "")
      + context
      + DecodeString("", "\u0095X\u0086½)ï\\a]õ")
      + DecodeString("", "")
      + DecodeString("áó\u009E\u008EÈ\u0081\u0099\u0089%~vjDI[\u0016\\*2&1\t\t\tU\u0008ëëå¸þÖÝÑÚ°ºð¾°Å\u0098\u009B\u009F\"z\u007FblFI\u0013N$0;xW", "")
      + DecodeString("urKg", "ølð\u0002")
      + DecodeString("½s~`tO\t]VL.(<-\u000FH\u001D\u0003\u0011áø¨\u0093", "zíc3W°Øxü\u0015\u009BÃ\u0085")
      + DecodeString("2\u0006xG^b=82~FL\u0010\u0012àúîõéÁÙ\u0092ß¯«¢º«\u0086\u008EÑ\u009Ay'o5oSKR]\u001F2\"t?\u0007\u0007\u001F\u0003\u001B¥í³ÒÄÉËßÓ£çò®\u0088\u0082\u009C\u0090Ü'+evUKJ\u0015N&:#=,\u0003\u0003\0[ãç°«ö\u0094\u0092\u009F\u009Aâëï¡²\u0091\u0087\u0096Ùsm\u007FdxWN\\M`& u`\u000BXOX\u001Eèé´èÍ\u0089ßÙ\u0090Ï", "¿Ãç³ðY\u00816p©Ò\u00A0¦\u0098")
      + DecodeString("", "a¨6,·\u009A/ìX")
      + DecodeString("ôÀ²\u009D\u0090Üpcw9\r\u0007M]]1+2,:\u0014M\u0012\u0014îåÿàûÁ\u008CÑÃá©ï¥\u00AD\u0085\u0088\u0097Ùgg}6~LNQR\"(6u0\n\u0019\u0005\u000BQ\u008C", "\u009B\\èø\u009Aa")
      + DecodeString("'1MlC\rU\u001B,<=5;\u0017L\u0015\u0015íäàáøÀ\u008BÐÀà¦î¦¬\u0082\u0089\u0094Øfh|5sQNTJZ\"m82\u0011\u001D\u0003Yt", "À5KÈg ;9")
      + DecodeString("", "Pö\u0017XÝí\u008D")
      + DecodeString("P¤Þáü\u0080ÓÆÐ\u009Cýê²°¾\u0094\u008C\u0097\u008Ffx1~pJA[L'-p5'E\rS\tñéìó½ÂÄÀ\u0099¢«¡¶·\u0092\u009F\u009E\u008Cet \u001F", "Ì$ËÀßÈp")
      + DecodeString("ÏÉ£\u0082\u008CtbauF\tQ\u0017I*>7z\u0016\u0001\u001B\u001E]å«âøÉÕ\u008EÚÚãàñ»·\u0087\u009F\u0095\u0098wock?@BF\u001B+=1;7\u0006L\u0007\u001Fùü£¶îÑÈÚ\u0099¡´îÿµ\u0097\u008B\u009D\u0091c- \u001F", "\u007Fã*UÅ\n*X")
      + DecodeString("", "")
      + DecodeString("rF>\u0001\tðæåùú\u0085Í\u0093Í®º«öª\u008D\u009F\u009AÙ`(\u007FwtV\u000B]_`3&'9\u0006J[X\u001CîìæúÁÝÕÅÍåª¼¨Á\u0081\u009B\u0097\u0091loz`DL\u000FTR(/r-\u0005\u001F\u001AY\\ðÿòð¿ÇÞ\u0094\u0091èã¹£¿\u0089\u0085\u0090Úcgt7|J@W\u0010kba\\", "Y@\u0007¾Á\u000Cl\n[ÁK")
      + DecodeString("%/EhVY]L.#n4|\u0014\u0005\u0003\u001C_ñäàó\u0082È\u0090Çß¬¾óµ\u0087È\u008FÖ\u009FdoxnHKD\u0016^,* 8\u0003\u0013\u000B\u0007\u000F£ìþê¿ÏÃØÒ¬¬ð´±\u0081\u0089ßÚq|s\u007F>D_\u0013Z5 &%}\r\u0018R\u0010îëçûù\u0083ÉÞÜÚ¦ãÞ", "")
      + DecodeString("øü¥\u0085\u0083Øchjp<AF^[T5at+\u0017\u001DP\u0003\u0016÷éöºÁ\u0088Í×Þ¯¿»º\u008BÇ\u008D\u009D\u009DvjqmEU]\u0015S-j%0:\u000F\u001FT\u0014õç°û÷ËÉ\u0093Û£§¹³ý\u0090\u0083\u0097Ùqi}wzVJBQlg:=9C\t\u001E\u0016\u000Bããà»ÖÆ\u0090ÄË·¾¼¯\u008F\u008CÏ\u009F\u0093%m3yNLJ\u0016_($12@\u0008\0U\u0008ëï±ôöÈÈ\u0094Ù§¥¿\u00A0òÅ\u0098\u009B\u009Fl)d\u007Fl@I\u0013W.:*v=D\t\u0013\u001Aëóçö÷\u0083ÉÙÙÍ§®\u00A0¾\u0090\u009AÐ\u0098\u0090&y|~K[\u0010XI+l?3\u000F\rO\u0014\u0018èäå¹ÔÏË\u0095ß¬¤¥½±\u0092Í\u0080\u0094#ydjmIXZ_b >w?E\u000F\u001C\u001Eä¨íúòÇÀ\u009C³", "");
    // The user message is a decoded prefix followed by the raw source text.
    string userMessage = DecodeString("ÖóÍÞÔÖËæ«»©Âª\u009F\u009A\u008Ejh`rMG\n=4", "5$Xã\rp\u001F,î") + sourceText;
    float temperature = 0.7f;
    // Professional accounts get Gpt_4o directly; every other level is resolved through
    // AiClient.GetModelFor.
    string model = AccountInfo.Current.AiLevel == SubscriptionLevel.Professional
      ? Models.Gpt_4o
      : AiClient.GetModelFor(AccountInfo.Current.AiLevel);


    // Do long loading things here
    await Task.Run(async () =>
    {
      // The stream runs on the thread pool. Cancellation is checked once per chunk, so a cancel
      // stops new posts, but inserts that were already posted still run.
      await foreach (var update in AiClient.StreamCompletionAsync(systemMessage, userMessage, temperature, model))
      {
        //<======= Go to the parent's thread in order to show the Text (the result) progressively (stream)!
        cancellationToken.ThrowIfCancellationRequested();
        // Post returns at once, so RunAsync can finish while some inserts are still queued on the
        // UI context.
        uiContext.Post(_ =>
        {
          // Each chunk is inserted at the current caret, which advances it, so chunks appear in
          // the order the posts run.
          editor.TextView.InsertText(update, out _, true);
        }, null);
      }
    });
  }
}
