/*
 * Base for commands that attach items to the current attachment source. Enablement follows the
 * edit permission. A property asks the brain model whether the source already has attachments, and
 * a shared helper adjusts typed URL text before it is validated.
 */
using System.Collections.Generic;
using WelreLio.Core.Attachments;
using WelreLio.Core.Json;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.VB.Commands.CommandContext;

namespace WelreLio.VB.Commands;

public abstract class AttachmentAddToCommand: EditCommand
{
    protected static readonly ILogger Logger = LogManager.GetLogger(Decode("", ""));

    public override bool CanExecute(ICommandContext context)
    {
        return CanEdit;
    }

    /// <summary>
    /// Returns false when there is no source or no model. Otherwise it is true only if the
    /// attachment query succeeds and returns at least one item.
    /// </summary>
    protected bool HasAttachments
    {
        get
        {
            if (AttachmentSource == null || AppBrainModel == null)
            {
                return false;
            }
            ApiResult<List<AttachmentItem>> result = AppBrainModel.GetAttachments(AttachmentSource.Id, AttachmentSource.SourceType, false);
            return result.Succeeded() && result.Item.Count > 0;
        }
    }

    /// <summary>
    /// Has two independent steps: a prefix is added when UrlHelper says one is needed, and a
    /// further prefix is added if the result still fails validation, so both can apply.
    /// </summary>
    public static string FixUrl(string url)
    {
        if (UrlHelper.NeedsPrefix(url))
        {
            url = Decode("áòóÍÜÀ\u008C", "") + url;
        }
        if (!UrlHelper.IsValidUrl(url, false))
        {
            url = Decode("©¼»¦çËÄ", "\u0001×ª>") + url;
        }
        return url;
    }

    private static string Decode(string text, string key)
    {
        // Only the first four key characters are summed. Because % binds tighter than ^, character
        // i is XORed with (c + 7i) mod 255.
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }
        return new string(array);
    }
}
