/*
 * Reads a URL from a text entry window and normalises it with FixUrl. When the result validates,
 * it is linked to the attachment source as an external link; otherwise it is only logged as a
 * warning. Unlike the other attachment commands, it is also enabled whenever the source has no
 * attachments yet.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Json;
using WelreLio.Services;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.VB.Commands.CommandContext;
using Xwt;

namespace WelreLio.VB.Commands;

[Command("Attachment.LinkToUrl")]
public class Command_AttachmentLinkToUrl: AttachmentAddToCommand
{
    public override bool CanExecute(ICommandContext context)
    {
        if (base.CanExecute(context) && App.TemplatesAvailable)
        {
            return true;
        }
        // HasAttachments is also false when there is no source or model, so the command is enabled
        // in that case too, even without edit rights or templates.
        return !HasAttachments;
    }

    protected override void Execute(ICommandContext context)
    {
        IAttachmentSource defaultAttachmentSource = AttachmentSource;
        TextEntryWindow val = new TextEntryWindow(ActiveContext.Paper, delegate(string fullUrl)
        {
            fullUrl = fullUrl.Trim();
            // Input that is blank after trimming does nothing.
            if (fullUrl.Length != 0)
            {
                fullUrl = FixUrl(fullUrl);
                // Checked again after FixUrl, because adding prefixes does not guarantee a valid
                // URL.
                if (!UrlHelper.IsValidUrl(fullUrl, false))
                {
                    Logger.Warning(LogText.Format(Decode("ÎâéÁÆÂÍ¥£î¡³Ã\u008B\u0085\u008Cadf5uM\\PTV\"m\u0001\t.I\u000BG\u0003", ""), fullUrl), 158);
                }
                else
                {
                    // Prefers the source captured at open time and falls back to the current one
                    // only when that was null.
                    IAttachmentSource attachmentSource = ((defaultAttachmentSource == null) ? AttachmentSource : defaultAttachmentSource);
                    BrainCommand c = AppBrainModel.GetLinkBrainCommand(attachmentSource, BrainService.CreateAttachments(AttachmentType.ExternalLink, new string[] { fullUrl }), BrainLinkType.External, persist: false, new string[] { fullUrl });
                    if (App.Settings.ExecuteEditCommand)
                    {
                        BrainController.ExecuteBrainCommand(c);
                    }
                }
            }
        }, "", Localizer.GetText(Decode("", "çÕX\u009D\u001C´#j\u0085UEþÄ"), 0, false), 1024);
        // Offsets the location by half the window size so the window opens centred on the pointer.
        Point mouseLocation = Desktop.MouseLocation;
        mouseLocation.X -= val.Width / 2.0;
        mouseLocation.Y -= val.Height / 2.0;
        val.Location = mouseLocation;
        val.Show();
    }

    private static string Decode(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }
        return new string(array);
    }
}
