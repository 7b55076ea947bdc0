/*
 * Checks each attachment for a source reference that no longer resolves. The SourceType decides
 * whether the id is looked up among thoughts or links, and any other kind is logged and treated as
 * missing. A missing source is cleared from the attachment and saved through context.Data. The
 * attachment id then goes to the sync tracker, and a localized message is added to
 * context.Repairs.
 */
using WelreLio.Client.Logic;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Diagnostics.Checks;

internal sealed class AttachmentSourceCheck : EntityCheck<WelreLio.Core.Entities.Attachment>
{
    private static readonly ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(
        Decode("©miQh@AA\u0018~+97w$\u0006\u001A\u00145íþôÿíÏÙÍ\u0095\u0096¨£¼\u00ADË¡\u009A\u0089q`~p]D@VT%)=\u0013+\u0001\u0005\u0006*ïòüöùçËÅÙö¨¹±¼\u0090\u0080\u0084\u008Eªg~\u007F", "")
    );

    public override void CheckEntity(
        RunSettings context,
        WelreLio.Core.Entities.Attachment attachment
    )
    {
        // The pattern skips attachments without a source and unwraps the nullable id into sourceId
        // for the lookups below.
        if (attachment.SourceId is not { } sourceId)
        {
            return;
        }

        bool sourceMissing;

        if (attachment.SourceType == WelreLio.Core.Entities.Attachment.SourceKind.Thought)
        {
            sourceMissing = context.Data.Find<WelreLio.Core.Entities.Thought>(sourceId) == null;
        }
        else if (attachment.SourceType == WelreLio.Core.Entities.Attachment.SourceKind.Link)
        {
            sourceMissing = context.Data.Find<WelreLio.Core.Entities.Link>(sourceId) == null;
        }
        else
        {
            // An unknown kind cannot be looked up, so it counts as missing, and its SourceId is
            // cleared just like a dangling one.
            Logger.Warning(
                LogMessage.Create(
                    Decode("×\u001Dïïÿüþ\u0098ÔÍ§§¤÷\u0084²¤³»µÆVSĻ/\u001D /\n2»ËÁÎTDè.îá", "zjÑìLºõì\u009Bþ\u0088\u001B") +
                    $"{attachment.Id}" +
                    Decode("|", ""),
                    System.Array.Empty<object>()
                ),
                19
            );
            sourceMissing = true;
        }

        if (!sourceMissing)
        {
            return;
        }

        Logger.Warning(
            LogMessage.Create(
                Decode("6\u001DïïÿüþÔ\u008DñÍ§§¤÷", "`×`Üul¨\u0014Æ") +
                $"{attachment.Id}" +
                Decode("°þí\u0085ÍÇÎ\u00A0«§³¹Ä\u009F\u009DÙrgzd~A\u000B", "") +
                $"{sourceId}" +
                Decode("", ""),
                System.Array.Empty<object>()
            ),
            24
        );

        // Clearing must come before Update so the saved record no longer holds the dangling id;
        // MarkDirty follows the write so the tracked change matches what was stored.
        attachment.SourceId = null;

        context.Data.Update<WelreLio.Core.Entities.Attachment>(attachment, true, false);

        context.SyncTracker.MarkDirty(new[] { attachment.Id });

        context.Repairs.Add(
            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decode("ÄæúôÕÍÞÔßÍ¯¹\u00ADõ¯\u0080\u0083\u0084\u0097hjWzNL^S_7\t%?\u000F\u001C<\u0019\u0008öè÷", ""),
                0,
                false
            )
        );
    }

    /// <summary>
    /// Each character is XORed with (sum of the first four key characters + 7 × index) mod 255; for
    /// a sum of 100, index 2 uses 114. Running it twice with the same key gives back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var a = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] c = text.ToCharArray();

        for (int i = 0; i < c.Length; ++i)
        {
            c[i] = (char)(c[i] ^ ((a + (i * 7)) % 255));
        }

        return new string(c);
    }
}
