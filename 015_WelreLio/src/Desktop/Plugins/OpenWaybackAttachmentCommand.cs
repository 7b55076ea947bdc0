/*
 * Opens each selected URL attachment in a new tab, with a fixed prefix placed before its location.
 * The command shows when any selected item is a URL attachment. It is enabled only when the list
 * has focus and exactly one item is selected.
 */
using WelreLio.Core;
using WelreLio.Core.Attachments;

namespace WelreLio.Desktop.Plugins;

[KeyCommand("Attachment.OpenWaybackAttachment")]
public class OpenWaybackAttachmentCommand : AttachmentCommand {
	/// <summary>
	/// The prefix is built once, when the class is first used, from two literals run through
	/// Decode.
	/// </summary>
	private static readonly string UrlPrefix = Decode("MXGJ2r`y*\u0001\t\\\u0018òäæüêÆ\u0084ÞÊØéº±¹ÍÃß", "ãí¹\u0099°Å\u0092kÞ");

    public override bool Visible(CommandContext context) {
        foreach (AttachmentItem item in SelectedAttachments) {
            if (item.Type == WelreLio.Core.Model.AttachmentType.Url) {
                return true;
            }
        }
        return false;
    }

    public override bool Enabled(CommandContext context) {
        return AttachmentsFocused && SelectedAttachments.Count == 1;
    }

    protected override void Call(CommandContext context) {
        foreach (AttachmentItem item in SelectedAttachments) {
            PlatformServices.OpenTab(UrlPrefix + item.Location, true);
        }
    }

    private static string Decode(string text, string key) {
        // Only the first four key characters count, and a shorter key throws
        // IndexOutOfRangeException. If they sum to 300, the first character is XORed with 45 and
        // the second with 52, since (300 + 7) mod 255 is 52.
        int num = key[0] + key[1] + key[2] + key[3];
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++) {
            array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
        }
        return new string(array);
    }
}
