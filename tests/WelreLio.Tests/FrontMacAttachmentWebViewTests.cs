using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace WelreLio.Tests
{
    public class FrontMacAttachmentWebViewTests
    {
        // The macOS attachment web view (004 AttachmentWebView): the script bridge it gives its page hands a local
        // attachment over as base64 only when the view was opened for local files; a view opened for messages gets none.
        [Fact]
        public void ScriptBridgeReadsLocalFilesOnlyWithLocalFileAccess()
        {
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
                string ReadThroughBridge(LorroTo.BridgeAccessLevel accessLevel)
                {
                    var view = new LorroTo.AttachmentWebView(accessLevel, message => { });
                    var bridgeType = typeof(LorroTo.AttachmentWebView).GetNestedType("ScriptBridge", BindingFlags.NonPublic);
                    var bridge = Activator.CreateInstance(bridgeType, view);
                    return (string)bridgeType.GetMethod("GetLocalFileAsBase64").Invoke(bridge, new object[] { path });
                }

                Assert.Equal("AQID", ReadThroughBridge(LorroTo.BridgeAccessLevel.LocalFiles));
                Assert.Null(ReadThroughBridge(LorroTo.BridgeAccessLevel.Messaging));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
