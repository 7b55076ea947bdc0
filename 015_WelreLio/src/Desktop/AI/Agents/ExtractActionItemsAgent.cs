/*
 * Defines an agent that sends either the selected notes' display text or the active note's full
 * text to an OpenAI chat completion and streams the reply into the workspace. CanExecute and the
 * description and prompt getters read the global active context, while InnerRun reads almost
 * everything from the agent context it is given. Run hands off to the base StartRun with no prompt
 * and the agent's cancellation token. InnerRun prepares the source text, applies a selection,
 * writes a fixed decoded string, posts each streamed chunk back to the caller's synchronization
 * context, and then writes a second fixed decoded string.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.AI.Shared;
using WelreLio.AI;


namespace WelreLio.Desktop.AI.Agents;

[Agent("Notes.ExtractActionItems")]
public class ExtractActionItemsAgent : AIAgent
{
    public override bool CanExecute(IActionContext context)
    {
        // The agent is offered only when the active note converts to text with at least one
        // non-whitespace character, so a note holding only whitespace disables it even if the base
        // check passes.
        return base.CanExecute(context) && !string.IsNullOrWhiteSpace(DesktopServices.NoteConverter.ToFullText(DesktopApp.ActiveContext.Note));
    }

    public override string GetDescription(IActionContext context)
    {
        // The wording depends on whether the domain context reports a selection of notes; both
        // branches pass 0 to Localize, and the prompt getter below passes 1 in the same way.
        if (!DesktopApp.ActiveWorkspace.DomainContext.IsSelectionOfNotes)
        {
            return AIAgentsHelper.Localize(Decode("", ""), 0, false);
        }
        return AIAgentsHelper.Localize(Decode("gD_T!)*{\u0012\u000C\u001E\u0014\u000BQÃõàéÃÊÄöÝ±¥¼´¨\u009C\u008A\u009B\u008EC~|wrMCS^0\"=7", "AZ§àªGµu5\u0091ho\u009Dd;à"), 0, false);
    }

    public override string GetPrompt(IActionContext context)
    {
        if (!DesktopApp.ActiveWorkspace.DomainContext.IsSelectionOfNotes)
        {
            return AIAgentsHelper.Localize(Decode("vS.'06;H#\u001B\u000Fçú¾ÒæÑÞÒÙµ\u0089¬¢´\u008B\u0085»\u008Dde|PoKF|V4\"", "·®+£\r"), 1, false);
        }
        return AIAgentsHelper.Localize(Decode("ûÐ«\u00A0µµ\u0086Ç¾\u0098\u008Ac~:^Z]BV]1\r0.\u0008\u0007\u0001?\táæáßÒÈÃæÙ¯¯²¬¶\u0089\u0083", ")\u007Fæ)=µÂÐ\n"), 1, false);
    }

    public override string DefaultModifiedPrompt
    {
        get
        {
            return string.Empty;
        }
    }

    public override void Run(IAgentContext context)
    {
        // The prompt argument is null; InnerRun never reads its prompt parameter and builds both
        // request messages itself.
        StartRun(context, null, RunCancellationToken);
    }

    protected override async Task InnerRun(IAgentContext context, string prompt, CancellationToken token, SynchronizationContext callbackContext, AIAgentRunBackground _bgContext = null)
    {
        global::CalsaVia.DomainContext dc = context.Workspace.DomainContext;
        // Both candidate texts are computed up front, but only one feeds the request: the
        // selection's display text when notes are selected, otherwise the active note's full text.
        bool isSelectionOfNotes = context.Workspace.DomainContext.IsSelectionOfNotes;
        string text = context.Workspace.RecordData.GetDisplayText(dc.TitleType, dc.Selection, false);
        string noteText = context.NoteConverter.ToFullText(context.Note);
        string source = isSelectionOfNotes ? text : noteText;
        // Only the prepared text is embedded in the first message; the second message built below
        // gets the unprepared source.
        string full = await PrepareSourceAsync(source);
        global::CalsaVia.Selection selection;
        if (isSelectionOfNotes)
        {
            selection = dc.Selection;
        }
        else
        {
            // Without a note selection, the selection comes from the global active workspace after
            // ResolveWorkspaceNoResolveConcept runs, not from dc.
            context.ResolveWorkspaceNoResolveConcept();
            selection = DesktopApp.ActiveWorkspace.DomainContext.Selection;
        }
        // Fixed decoded pieces are concatenated around the prepared text; this string is the first
        // argument to StreamCompletionAsync and str2 is the second.
        string source2 =
            Decode("¾\u0081\u0080Üeyw9AI\u000ETO0#\",>\u0008\u0019T\u000Fêèä·öÀÀÃÉá½¼³¯\u0097Ë\u0097\u0081uznui\u0004JQM)( u5\u0017\u000F\u001C\u000B_àÿûö\u0082ÝØÒ×·ì¾»\u0093\u0083\u008B\u0099\u008Ak,}uUM\\\u0016\\*/r:\u0012\u0002\u000F\u0001\u0019£ë±ìð\u008BÉÛ\u009B®\u00A0££þ\u008A\u0099\u0087Úmo0~j\u000B\u000Cwua\u0006\0\u0002}\u0008\u000E\u0013\u0012\u00A0óæð¼ÓØÞÕÏ²í»©Â\u008E\u0085\u009E\u009Aca}uGZ\u0010CV$8s#\u000E\u001DH\0\u0018¤é÷üÎ\u0087ÞÇÓµ£µ½»Æ\u009A\u009D\u008Fk*ew?REQ\u001B7:5%po", "\u0087ç|ûKf")
            + Decode("\u0091îçÛ", "")
            + Decode("\u0007;\u0012\u0003UV)ìî²ìÓÂÜ\u0095Ëª¦½ø¯\u0094\u0082\u0082\u0092go1apS\rCR6!p$1\u0008\tS\u000Eäðûº½ÅÅÖ\u0099¹¨»õ«\u008A\u0086\u009DØe\u007Fzg}@^\u0011Y\\2$;5B\0\u0004\u0012\u0013ö¬õèÎÅ\u008FÂÕ¡ë¦¼\u0098\u0093Î\u0081\u0093$h}tPNBP\u001C*$%7\u007F\u0007M\0\u0014¯íÿ·òÌßÇ\u0094á\u009Aª¥\u00AD\u008B\u0085\u0096Ùva{~=KE^@`3&0|\u0017\u0005\\\u001C\u0010¦áýèÖ\u0089Äßß±ìªµ\u0094È\u008C\u0084\u0098dxv:CI\\SYd$4?@\u0008\u0008U\u0008ëï±íìÃß\u0093Èâ\u00A0¾§«\u0091Ì\u0087\u009Fz}<7\u007FSCZ^(&(v5\u0001\n\u0016\u0010îàýµóÑ\u008AÐÜÛ¯¹½´\u008C\u0088\u009C×\u009Dic`~L]\u001E=", "\u0004\u0015ðIðÙ&®CZ>5")
            + Decode("çüõÕ", "Äà\u008D\u0097^)")
            + Decode("", "îW³Ð\u0015@dQ~,")
            + Decode("¥¯ÏòÑ\u008BßÌ³³î§¹\u0090\u009A\u009E\u0096d'km\u007FO_BQI#!-{\u000B\u0007P\u0003\u0016à¬ó", "")
            + full
            + Decode("ë²õÁÉÉÀÝ¤¯ÿÒ", "")
            + Decode("Ó&Oq|KG\u0010R_&$s6\u0008\u0006\nV\níÿú¹Á\u0087ÆÌÌ«¯¿ø¹\u0089\u0081\u0098\u0094tou8}_\rU\u001B1914;KL'\u0012èû¯òøÊÄÆÜ³ç¯õ¿\u008B\u008F\u0092\u0093bhvuuM\n^MMf\05)\t\r\u001F\0\u0010¥åþêÍÍÂÓÓ°ª¦°\u008F\u0089Àÿ", "")
            + Decode("\u0095\u009F\u0082¢ôµ\u008D\u009DÐ\u0082\u008Dc-znOKUE[!l?3\u0012\u001C\u001CV\u0012ö«ç÷ÏÕÊÐÎ¦®ñ´¶\u0095\u0099\u0087Õ#S~m?KLM\u001B-'<.~\u0010\u001F\u0016ZâàêõöÆÄÊÜ³ç¨º®Ã\u008F\u0090\u009Bh'b|rF\nXLZ+c^", "@¢ta%m«}\u00063\u001AY")
            + Decode("cxqi", "\r\u0016¡\u0089DÇ\\»P");
        string str2 = Decode("ðÎÊÍà¡¡§ü¦\u0092\u0085\u008Aadz|sM\u0010;2", "") + source;
        float temperature = 0.7f;
        // The Default model kind maps to GPT-4o; any other kind goes through
        // OpenAIManager.ToModel.
        string model = AISettings.Current.ModelKind == global::WelreLio.AI.AIModels.ModelKind.Default ? OpenAI.ObjectModels.Models.Gpt_4o : OpenAIManager.ToModel(AISettings.Current.ModelKind);
        context.Workspace.ApplySelection(selection, selection, false);
        bool old;
        context.Workspace.JustRun(Decode("^QOD]}t", ""), out old, true);
                // Streaming runs on a thread-pool task, and each chunk is posted rather than sent
                // to callbackContext, so the loop does not wait for each workspace write. The
                // token is checked after each chunk arrives, so cancellation ends the loop with
                // OperationCanceledException, but Task.Run itself is given no token.
                await Task.Run(async () =>
                {
                    await foreach (string chunk in OpenAIManager.StreamCompletionAsync(source2, str2, temperature, model))
                    {
                        token.ThrowIfCancellationRequested();
                        callbackContext.Post(delegate
            {
                bool old2;
                context.Workspace.JustRun(chunk, out old2, true);
            }, (object)null);
                    }
                }, default(CancellationToken));
        // Reached only after the stream finishes; a cancellation or a stream error thrown above
        // skips it.
        context.Workspace.JustRun(Decode("fyW¬¥\u0085", "ÐÛõÉ)0¤ÞÐ(¿N#"), out old, true);
    }

    /// <summary>
    /// XORs each character with (a + i*7) % 255, where a is the sum of the first four key
    /// characters truncated to a char. Because XOR undoes itself, the same call maps its output
    /// back. The key needs at least four characters. Example: key characters summing to 300 give
    /// masks 45 for i=0 and 52 for i=1.
    /// </summary>
    private static string Decode(string inString, string keyN)
    {
        char a = (char)(keyN[0] + keyN[1] + keyN[2] + keyN[3]);
        char[] chars = inString.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((a + i * 7) % 255));
        return new string(chars);
    }
}
