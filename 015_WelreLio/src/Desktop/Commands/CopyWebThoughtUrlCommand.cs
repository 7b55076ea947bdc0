/*
 * Asks the brain's service asynchronously for a link-type export URL of the active thought and
 * copies it to the clipboard when one is returned. Either outcome produces a notification in the
 * WebLink category. The command is visible with any active thought, but it is enabled only for
 * brains whose access is Private or Public. Exceptions thrown before or after the await are caught
 * and shown as an error notification.
 */
namespace WelreLio.Desktop.Commands;
using System;
using Xwt;
using WelreLio.Brains;
using WelreLio.Common;
using WelreLio.Common.Entities;
using WelreLio.Common.Services;
using WelreLio.Commanding;

[Command("Edit.CopyWebThoughtURL")]
public class CopyWebThoughtUrlCommand : BrainCommand
{
    public override bool IsEnabled(CommandContext context)
    {
        // Any other access value leaves the command visible through IsVisible but disabled.
        return HasActiveThought && (((Brain)ActiveBrain).Info.Access == BrainAccess.Private || ((Brain)ActiveBrain).Info.Access == BrainAccess.Public);
    }

    public override bool IsVisible(CommandContext context)
    {
        return HasActiveThought;
    }

    /// <summary>
    /// Because the method is async void, callers cannot await it, and exceptions from the service
    /// call are handled only by the try/catch in this method.
    /// </summary>
    protected override async void Execute(CommandContext context)
    {

        try
        {
            // The thought is captured before the await, so the requested id belongs to the thought
            // that was active when the command ran. ActiveThought is read again later to get the
            // name.
            Thought thought = (Thought)ActiveThought;
            ServiceResult<string> result = await ((Brain)ActiveBrain).Info.Service.GetExportUrlAsync(((Brain)ActiveBrain).BrainId, new Guid?(thought.Id), ExportType.Link);
            string message;

            // A null Item counts as no URL: the clipboard is left as it was and a different
            // localized message is shown.
            if (result.Item != null)
            {
                Clipboard.SetText(result.Item);
                message = Localizer.GetText(Decode("s ? ;\u0006\rA3\u0019íÿ¼ÚÏ××âÙ¡\u009E¹·ª\u0081\u0085\u0080®QF", "69Hl"), new string[] { ((Thought)ActiveThought).Name });
            }
            else
            {
                message = Localizer.GetText(Decode("", ""), 0, false);
            }

            Notification notification = Notification.Create(message, ((Brain)ActiveBrain).BrainId, ((Brain)ActiveBrain).Info.Title, Notification.Category.WebLink, ThoughtPane.Ctxt);

            DesktopApp.Notifier.Show(notification);
        }
        catch (Exception ex)
        {
            // This catches faults from the service request as well as from the clipboard and
            // notifier steps that follow it.
            DesktopApp.Notifier.ShowError(Localizer.GetText(Decode("w$;<7:\u0001E7\u001Déó\u00A0ÖóÓÓåÐÐ³ª¼¯§\u009B\u0082\u0098\u008C", "¼\u0089\u0086mï"), 0, false), ex.Message);
        }
    }

    /// <summary>
    /// Uses the same XOR scheme, with mask (seed + 7*i) % 255 and seed as the char-cast sum of the
    /// key's first four characters.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            int mask = (seed + i * 7) % 255;
            chars[i] = (char)(chars[i] ^ mask);
        }

        return new string(chars);
    }
}
