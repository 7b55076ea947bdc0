// Gaps of DesktopServices.cs, declared nowhere: its decoder DecodeString (joined to the project's EncodedStringTable.Decode),
// DesktopInterop.ConnectedToTestServer, the test its 50/100 limit makes (the data-folder path limit: every other version of
// the app class tests the platform there, e.g. AppConfig.cs AppInfo.IsWindows: so this is the platform's IsWindows), the
// drag-and-drop payload types it names
// (TransferFormats.AttachmentPayload / ItemPayload; only their types are used) and the licence queries of the
// IAllowProProvider it declares, which no part of it holds: they answer unlicensed (no pro, no editing, expired).
// The app class's versions in the scrambled folders and TabViewModelBase.cs, NotesEditor/AppSettings.cs are listed as
// copies of DesktopServices.cs (015 part.props); the members their folders' gaps name stand on it.
// DesktopServices.cs is the fields piece of the app class whose start is Desktop/DesktopApp.cs (one class in two pieces
// under two names): the start reads its path limit and version (DataFolderPathLimit, RunVersion below) and
// hands its licence queries on to these, as does the folder version _xxxxx_xx____x___x_____/StartupGap.cs.
using System;

namespace WelreLio.Desktop
{
    public partial class DesktopServices
    {
        private static string DecodeString(string text, string key) => EncodedStringTable.Decode(text, key);

        public bool IsProAllowed(Guid brainId) => false;

        public bool IsEditingAllowed(Guid brainId) => false;

        public DateTime GetExpirationDate(Guid brainId) => DateTime.MinValue;

        internal static readonly DesktopServices Licence = new DesktopServices();

        internal static int DataFolderPathLimit => ItemLimit;

        internal static Version RunVersion => MinimumVersion;
    }

    public static class DesktopInterop
    {
        public static bool ConnectedToTestServer => AppEnvironment.IsWindows;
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
