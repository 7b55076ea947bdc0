/*
 * Lets the user pick one or more files in an open dialog and links every chosen path to the
 * attachment source as an external link. It is enabled only when editing is allowed and templates
 * are available.
 */
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Json;
using WelreLio.Services;
using WelreLio.VB.Commands.CommandContext;
using Xwt;

namespace WelreLio.VB.Commands;

[Command("Attachment.LinkToFile")]
public class Command_AttachmentLinkToFile: AttachmentAddToCommand
{
    public override bool CanExecute(ICommandContext context)
    {
        if (base.CanExecute(context))
        {
            return App.TemplatesAvailable;
        }
        return false;
    }

    protected override void Execute(ICommandContext context)
    {
        OpenFileDialog val = new OpenFileDialog(Localizer.GetText(Decode("óØÐ±©½®·\u0081\u008A\u0081ÓDhw4mAA]i+\r=5\u0004\u0002\u001Cb", ""), 0, false));
        val.Multiselect = true;
        // Read before the dialog runs, so the source from open time is used even if it changes
        // while the dialog is open.
        IAttachmentSource item = AttachmentSource;
        // If Run returns false, for example on cancel, nothing is built.
        if (val.Run())
        {
            // The file names are passed twice, once as attachments and once as the final argument.
            // Persist is false, and the command runs only when ExecuteEditCommand is set.
            BrainCommand c = AppBrainModel.GetLinkBrainCommand(item, BrainService.CreateAttachments(AttachmentType.ExternalLink, val.FileNames), BrainLinkType.External, persist: false, val.FileNames);
            if (App.Settings.ExecuteEditCommand)
            {
                BrainController.ExecuteBrainCommand(c);
            }
        }
        static string Decode(string text, string key)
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
}
