using System;
using System.Linq;
using AppKit;
using Foundation;
using WebKit;
using ObjCRuntime;
using StageTelemetry;
using StageContracts;

namespace LorroTo
{
   public partial class AttachmentWebView : WebKit.WebView, IAttachmentWebView
   {
      private ScriptBridge _scriptBridge;

      private Action<string> _messageHandler;

      private bool _loadWorkaroundDone;

      private BridgeAccessLevel _accessLevel;

      public AttachmentWebView(BridgeAccessLevel accessLevel, Action<string> messageHandler)
      {
         _accessLevel = accessLevel;
         _messageHandler = messageHandler;
         _loadWorkaroundDone = false;

         // Register our script class with the page
         if (_scriptBridge is null)
         {
            _scriptBridge = new ScriptBridge(this);
            WindowScriptObject.SetValueForKey(_scriptBridge, new NSString(DecodeString("\u0011\u0003öìâùÿÉ", "")));

         }


         // Get the existing user agent for the WebView.
         string userAgent = UserAgentForUrl(new NSUrl(DecodeString("\\O69#mqJ\u000B\u001C\u0015æäê¸þËÆ\u009D", "¦9¤¯\u0018z")));
         if (userAgent.Contains(DecodeString("", "Ê¤¿\u0014ô=ì\u0088Ax")))
         {

            ApplicationNameForUserAgent = DecodeString("", "");

         }
         else if (userAgent.Contains(DecodeString("ÄüãöÄÿÊÔö\u00AD¿ýïÐÓÀ", "\u00082¶\u0094È")))
         {

            ApplicationNameForUserAgent = DecodeString("Vmu{SA\0\u0007\u000Cjz", "Cè\u008BM_êt]");
         }
         else if (userAgent.Contains(DecodeString("", "")))
         {

            ApplicationNameForUserAgent = DecodeString("WjtxRN\u0001\u0004\u000Cm{", "BEh\u00147§4iT");

         }
         else if (userAgent.Contains(DecodeString("", "#¼B9\u008F~")))
         {

            ApplicationNameForUserAgent = DecodeString("", "");
         }
         else if (userAgent.Contains(DecodeString("", "Ôy\u009FÉÛ'\n\u009El¬")))
         {

            ApplicationNameForUserAgent = DecodeString("", "ÞQ\u00ADîÓb\u009A\n\u008C");
         }
         else if (userAgent.Contains(DecodeString("ÌäëÎÌçÒÜ\u008E¥§õ×ØßØ", "½\u0007m[SýO¤]º`")))
         {

            ApplicationNameForUserAgent = DecodeString("\u0013&(4.\nEIVO", "\u0010?\u0018ØÑñOÔA§");
         }
         else
         {

            ApplicationNameForUserAgent = DecodeString("", "");
         }

         AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable; // Auto-fill the view in the stage

         WantsLayer = true;

         CommitedLoad += OnCommitedLoad;

         FinishedLoad += OnFinishedLoad;
      }
      private static string DecodeString(string text, string key)
      {
         if (key.Length < 4)
            return text;
         // Very simple XOR
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] chars = text.ToCharArray();
         for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
         return new string(chars);
      }

      static AttachmentWebView()
      {
         // Register our custom NSUrlProtocol
         NSUrlProtocol.RegisterClass(new Class(typeof(AppCacheUrlProtocol)));
      }

      /// <summary>
      /// 'Stage navigated away'
      /// </summary>
      private void OnCommitedLoad(object sender, EventArgs e)
      {
         LoadCommitted?.Invoke(sender, e);
      }

      /// <summary>
      /// 'Stage navigated away and finished'
      /// </summary>
      private void OnFinishedLoad(object sender, EventArgs e)
      {
         LoadFinished?.Invoke(sender, e);
      }


      public string CurrentUrl
      {
         get
         {
            return MainFrameUrl;
         }
         set
         {
            if (!IsOsAtLeast(10, 12))
            {
               // Need this workaround for < 10.12
               if (value.Contains(DecodeString("", "I\u000E×\u0097¼\t>Àz")) && value.Contains(DecodeString("", ""))  && _loadWorkaroundDone == false)
               {

                  Xwt.Application.TimeoutInvoke(500, () => // No way to know when it's actually finished without this hack so we wait a set time
                  {
                     ReloadPage();
                     _loadWorkaroundDone = true;
                     return false; // Don't repeat the timer
                  });


               }


            }

            MainFrameUrl = value;
         }
      }

      public bool CanStepBack
      {
         get
         {
            return CanGoBack();
         }
      }

      public bool CanStepForward
      {
         get
         {
            return CanGoForward();
         }
      }

      public void NavigateBack()
      {
         GoBack();
      }

      public void NavigateForward()
      {
         GoForward();
      }

      public void ReloadPage()
      {
         Reload(this);
      }

      private static bool IsOsAtLeast(Int32 major, Int32 minor)
      {
         return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
      }

      // Communication to JS requires the class to dervie from NSObject 
      // https://developer.apple.com/library/mac/documentation/AppKit/Reference/WebScriptObject_Class/#//apple_ref/occ/cl/WebScriptObject
      private class ScriptBridge : NSObject
      {
         private AttachmentWebView _owner;

         public ScriptBridge(AttachmentWebView owner)
         {
            _owner = owner;
         }

         /// <summary>
         /// Stop JavaScript accessing these methods
         /// </summary>
         [Export("isSelectorExcludedFromWebScript:")]
         public static bool IsSelectorExcludedFromWebScript(Selector selector)
         {
            if (selector.Name == DecodeString("", "0bÐS@\u0017«ov`"))
               return true;
            return false;
         }

         /// <summary>
         /// The view needs to convert LOCAL(!) attachments to base64 in order to display the images
         /// </summary>
         /// <param name="fileName">Local filename to read</param>
         /// <returns>File contents as base64, or null if not allowed</returns>
         [Export("getLocalFileAsBase64:")]
         public string GetLocalFileAsBase64(string fileName)
         {
            if (_owner._accessLevel != BridgeAccessLevel.LocalFiles)
            {
               // Trying to get local files from a web view is not good. Abort			
               return null;
            }

            return Base64FileCodec.ReadFileAsBase64(fileName);
         }

         /// <summary>
         /// Passes a message from the page on to the message handler
         /// </summary>
         /// <param name="message">Simple-protocol message as a string</param>
         [Export("sendSimpleMessage:")]
         public string SendSimpleMessage(string message)
         {
            if (!(_owner._accessLevel == BridgeAccessLevel.Messaging ||
                _owner._accessLevel == BridgeAccessLevel.Full))
            {

               return null;
            }

            if (!_owner.CurrentUrl.StartsWith(DecodeString("ÚÔµ\u00AD½¸¼\u0088ÑÝÖ", "}\u001A>Ý"), StringComparison.Ordinal))
               return null;

            _owner._messageHandler.Invoke(message);

            return null;
         }
         private static string DecodeString(string text, string key)
         {
            // Very simple XOR
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
               chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
         }
      }

      public event EventHandler<EventArgs> LoadCommitted;
      public event EventHandler<EventArgs> LoadFinished;

      /// <summary>
      /// Close the view
      /// </summary>
      public void CloseView()
      {

         Close();
      }
   }
}
