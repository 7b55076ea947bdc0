// Gap: what the macOS attachment web view (AttachmentWebView.cs, on the legacy WebKit WebView) uses and nobody declares,
// and the web-view contract it implements (015 Design/WidgetHelper.cs IAttachmentWebView), which no web view of the tree
// holds (the Windows one, 013 Windows/Platform/AttachmentWebView.cs, only its Loaded event).
// - BridgeAccessLevel: what the page's script bridge may do, as its checks read it: read local attachments, send
//   messages, or both (Full).
// - Base64FileCodec.ReadFileAsBase64: the bridge hands a local attachment to the page as base64 (its comment: to display
//   the images); the file's bytes, base64-encoded.
// - The contract: Loaded and PageLoadSucceeded are the view's LoadFinished (WebKit's finished load of the main frame);
//   LoadSucceeded while a page is shown and no load is under way. The legacy view takes no load-failure callback, so it
//   cannot tell a failed load (LoadFailed refuses). LoadStatus is the status text the host keeps on the view. WebKit shows
//   the context menu and the file dialog and follows navigations itself: the host's notices leave it nothing to do.
using System;

namespace LorroTo
{
   public enum BridgeAccessLevel
   {
      LocalFiles,
      Messaging,
      Full
   }

   public static class Base64FileCodec
   {
      public static string ReadFileAsBase64(string fileName) => Convert.ToBase64String(System.IO.File.ReadAllBytes(fileName));
   }

   public partial class AttachmentWebView
   {
      public event EventHandler<EventArgs> Loaded { add => LoadFinished += value; remove => LoadFinished -= value; }

      public event EventHandler<EventArgs> PageLoadSucceeded { add => LoadFinished += value; remove => LoadFinished -= value; }

      public string LoadStatus { get; set; }

      public bool LoadSucceeded => MainFrameUrl != null && !IsLoading;

      public bool LoadFailed => throw new NotSupportedException();

      public void OnOpenContextMenu()
      {
      }

      public void OnNavigated()
      {
      }

      public void OnNavigating()
      {
      }

      public void OnFileDialogRequest()
      {
      }
   }
}
