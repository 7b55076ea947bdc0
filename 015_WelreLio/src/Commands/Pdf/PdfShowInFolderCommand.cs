/*
 * Reveals the single selected file attachment in the platform's file browser. The menu title
 * changes with the macOS theme, and a message is shown when the path no longer exists. Its
 * DecodeString returns the value unchanged for keys shorter than four characters; otherwise it
 * XORs each character with the key-derived sequence.
 */
using System.IO;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Attachment.ShowInFolder")]
public class PdfShowInFolderCommand : AttachmentCommand
{
    public override bool DoExecute(CommandArgs args)
    {
        // Visible for any file-attachment selection, but enabled only when the PDF attachment list
        // holds exactly one entry.
        return AreFileAttachmentsSelected && PdfAttachments.Count == 1;
    }

    public override bool IsVisible(CommandArgs args)
    {
        return AreFileAttachmentsSelected;
    }

    public override string DisplayTitle
    {
        get
        {
            // The macOS theme takes its own prefix and suffix around Title.
            if (WelreLio.Core.Current.MacOSTheme)
            {
                return DecodeString("", ":}B]1\u001EÖË") 
                    + Title + 
                    DecodeString("ÕÜùü", "");
            }
                
            return DecodeString("", "óz]\u0093Ü\u00065bÄáE\u0014¶Æ") 
                + Title + DecodeString("78\u001F\u0013", "");
        }
    }

    protected override void DoExecuteCommand(CommandArgs args)
    {
        var pdfAttachment = PdfAttachments[0];

        // A folder path is accepted as well as a file; if neither exists, a localized message is
        // shown instead of opening the browser.
        if (File.Exists(pdfAttachment.FullPath) || Directory.Exists(pdfAttachment.FullPath))
        {
            TheWorld.Platform.ShowFolder(pdfAttachment.FullPath);
        }
        else
        {
            TheWorld.MessageBox.Show(WelreLio.Core.Locale.Text(DecodeString("", "¨\u001C\u0081\\\u000BW\"\u001B>"), 0, false), WelreLio.Core.Locale.Text(DecodeString("", ""), 1, false));
        }
    }

    private static string DecodeString(string value, string key) 
    {
        // A key shorter than four characters leaves value untouched rather than reading past the
        // key.
        if (key.Length < 4) return value;
        char xor = (char) (key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (var j = 0; j < chars.Length; j++)
        {
            chars[j] = (char) (chars[j] ^ (int) ((xor + j * 7) % 255));
        }

        return new string(chars);
    }
}
