// Gaps of DesktopServices.cs, declared nowhere: its decoder DecodeString (joined to the project's EncodedStringTable.Decode),
// DesktopInterop.ConnectedToTestServer (no test server is known here: false), the drag-and-drop payload types it names
// (TransferFormats.AttachmentPayload / ItemPayload; only their types are used) and the licence queries of the
// IAllowProProvider it declares, which no part of it holds: they answer unlicensed (no pro, no editing, expired).
// The app class's versions in the scrambled folders and TabViewModelBase.cs, NotesEditor/AppSettings.cs are listed as
// copies of DesktopServices.cs (015 part.props, BuiltTwins21); the members their folders' gaps gave them stand on it.
using System;

namespace WelreLio.Desktop
{
    public partial class DesktopServices
    {
        private static string DecodeString(string text, string key) => EncodedStringTable.Decode(text, key);

        public bool IsProAllowed(Guid brainId) => false;

        public bool IsEditingAllowed(Guid brainId) => false;

        public DateTime GetExpirationDate(Guid brainId) => DateTime.MinValue;
    }

    public static class DesktopInterop
    {
        public static bool ConnectedToTestServer => false;
    }

    public static class TransferFormats
    {
        public class AttachmentPayload
        {
        }

        public class ItemPayload
        {
        }
    }
}
