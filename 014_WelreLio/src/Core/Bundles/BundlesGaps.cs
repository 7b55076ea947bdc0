// Bundle names the access context without a using of WelreLio.Core.Model, where it stands.
global using AccessContext = WelreLio.Core.Model.AccessContext;

namespace WelreLio.Bundles
{
    // Gap: an attachment that a Bundle carries (serialized under "Attachments"); declared nowhere. It is also the item the
    // macOS desktop utilities put on the pasteboard (005 NativeDesktopUtilities.cs CopyItemsToClipboard, named ClipboardItem
    // there; its scrambled copy ____xxxx___xxx_xx_xx_.cs passes the same list, of the item type of 014's unbuilt AttachmentPackage
    // (___x__xx______x______x/___x__xx______x__x_x_x_.cs, Bundle's twin), to that package at that step):
    // one text item goes on as text, items with no text as their file paths, the rest packed into a Bundle. Members as that
    // caller reads them: its kind, its text and its file path.
    public class BundleAttachment
    {
        public WelreLio.Model.Clipboard.ClipboardItemKind Kind { get; set; }

        public string Text { get; set; }

        public string Path { get; set; }
    }
}

namespace WelreLio.Model.Clipboard
{
    // Gap: the kind of a pasteboard item (BundleAttachment.Kind) as the macOS desktop utilities test it; declared nowhere
    // (the copies' scrambled enum at that step is declared nowhere either). Only the member they name.
    public enum ClipboardItemKind
    {
        Text
    }
}
