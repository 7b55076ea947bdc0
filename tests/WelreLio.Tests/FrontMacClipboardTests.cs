using AppKit;
using Foundation;
using Ixlerio.MacSupport;
using Xunit;

namespace WelreLio.Tests
{
    public class FrontMacClipboardTests
    {
        // The macOS editor's pasteboard helper (002 _Umbra.cs ClipboardHelper), through which the editor view's drop and
        // paste read files: the paths of the pasteboard's file list come back, an entry that is no file stays empty, the
        // files are not taken for another instance's dragged data, and a pasteboard without a file list has no files.
        [Fact]
        public void FileListOnPasteboardComesBackAsFilePathsOnly()
        {
            var pasteboard = new NSPasteboard();
            Assert.False(ClipboardHelper.HasFiles(pasteboard));

            pasteboard.SetPropertyListForType(
                NSArray.FromArray(new[] { new NSString("/tmp/notes/plan.txt"), new NSString("https://example.org/page") }),
                NSPasteboard.NSFilenamesType);

            Assert.True(ClipboardHelper.HasFiles(pasteboard));
            var files = ClipboardHelper.GetFiles(out bool fromExternalData, pasteboard);
            Assert.False(fromExternalData);
            Assert.Equal(new[] { "/tmp/notes/plan.txt", null }, files);
        }

        // Files dragged from another instance come as its binary-serialized byte array, handed to the caller's reader.
        [Fact]
        public void AnotherInstancesDraggedDataGoesToTheReader()
        {
            var pasteboard = new NSPasteboard();
            byte[] payload = { 0, 1, 0, 0, 0, 255, 255, 255, 255, 1, 0, 0, 0, 0, 0, 0, 0, 15, 1, 0, 0, 0, 3, 0, 0, 0, 2, 5, 6, 7, 11 };
            pasteboard.SetDataForType(NSData.FromArray(payload), ClipboardHelper.ExternalDataPasteboardType);

            var files = ClipboardHelper.GetFiles(out bool fromExternalData, pasteboard, data => new[] { string.Join(",", data) });
            Assert.True(fromExternalData);
            Assert.Equal(new[] { "5,6,7" }, files);
        }
    }
}
