using System;
using System.Collections.Generic;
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
    

        // The legacy attachment web view of the desktop utilities (005 LegacyAttachmentWebView): a message its page sends
        // through the script bridge reaches the host's handler when the view was opened for release or debug messages;
        // a view opened for prerelease (local files) passes none on.
        [Fact]
        public void LegacyViewPassesPageMessagesOnlyInMessagingModes()
        {
            var received = new List<string>();
            void SendThroughBridge(LorroTo.AttachmentViewMode mode)
            {
                var view = new LorroTo.LegacyAttachmentWebView(mode, received.Add);
                view.Url = "about:blank";
                var bridgeType = typeof(LorroTo.LegacyAttachmentWebView).GetNestedType("ScriptBridge", BindingFlags.NonPublic);
                var bridge = Activator.CreateInstance(bridgeType, view);
                bridgeType.GetMethod("SendSimpleMessage").Invoke(bridge, new object[] { mode.ToString() });
            }

            SendThroughBridge(LorroTo.AttachmentViewMode.Release);
            SendThroughBridge(LorroTo.AttachmentViewMode.Prerelease);

            Assert.Equal(new[] { "Release" }, received);
        }

        // The WKWebView attachment view of the desktop utilities (005 AttachmentWKWebView): a page loaded by address is
        // reported loaded to the host through the view's own navigation delegate.
        [Fact]
        public void WKViewReportsAPageLoadedByAddress()
        {
            var view = new LorroTo.AttachmentWKWebView(LorroTo.AttachmentViewMode.Release, message => { });
            var loaded = 0;
            view.Loaded += (sender, e) => loaded++;

            view.Url = "about:blank";

            Assert.Equal(1, loaded);
        }
    }
}
