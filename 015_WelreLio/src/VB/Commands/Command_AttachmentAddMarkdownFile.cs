/*
 * Asks for a file name in a text entry window and creates an empty file with that name plus a
 * suffix from the local helper. The file goes in a new GUID-named folder under the downloads
 * folder and is linked to the attachment source as an internal file. The brain command is built
 * with persist false and runs only when App.Settings.ExecuteEditCommand is set.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Json;
using WelreLio.Services;
using WelreLio.VB.Commands.CommandContext;
using Xwt;

namespace WelreLio.VB.Commands;

[Command("Attachment.AddMarkdownFile")]
public class Command_AttachmentAddMarkdownFile: AttachmentAddToCommand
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
        // Read before the window shows, so the callback uses the source from open time. The
        // callback falls back to the live AttachmentSource only if this value was null.
        IAttachmentSource defaultAttachmentSource = AttachmentSource;
        TextEntryWindow val = new TextEntryWindow(ActiveContext.Paper, delegate(string fileName)
        {
            fileName = fileName.Trim();
            fileName = Util.SanitizeFileName(fileName, "");
            // A name that is empty after trimming and sanitising produces no file and no command.
            if (fileName.Length != 0)
            {
                // A fresh GUID folder for each entry keeps two files with the same name from
                // colliding.
                string text = Path.Combine(App.Paths.GetDownloadsFolder(), Guid.NewGuid().ToString());
                Directory.CreateDirectory(text);
                string text2 = fileName + Decode("\u0005_]", "");
                string text3 = Path.Combine(text, text2);
                // Disposing the stream at once releases the handle and leaves a zero-length file
                // behind.
                File.Create(text3).Dispose();
                IAttachmentSource attachmentSource = ((defaultAttachmentSource == null) ? AttachmentSource : defaultAttachmentSource);
                BrainCommand c = AppBrainModel.GetLinkBrainCommand(attachmentSource, BrainService.CreateAttachments(AttachmentType.InternalFile, new string[] { text3 }), BrainLinkType.Internal, persist: false, new string[] { text3 });
                if (App.Settings.ExecuteEditCommand)
                {
                    BrainController.ExecuteBrainCommand(c);
                }
            }
        }, "", Localizer.GetText(Decode("8íçäòðÑúÚß¶æ\u008A¸©\u0081\u0099¿\u0098sckyjJm[U%)/893\u0006\u0010\u001B\u001AîâøÿÇÛ", "w(E\u0096è\u0011h"), 0, false), 145);
        // Subtracting half the window size centres it on the pointer: a 300-wide window at x 1000
        // gets x 850.
        Point mouseLocation = Desktop.MouseLocation;
        mouseLocation.X -= val.Width / 2.0;
        mouseLocation.Y -= val.Height / 2.0;
        val.Location = mouseLocation;
        val.Show();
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
