/*
 * Hosts an IxlerioEditorView inside a plain NSScrollView that stretches with the view, while the
 * editor stretches only in width. Init builds this once. SetFrameSize passes new sizes to the
 * editor and renews the tracking rectangle that lets MouseExited reset the cursor to an arrow.
 */
using System;
using System.ComponentModel;
using Foundation;
using AppKit;
using CoreGraphics;


namespace Ixlerio.Views
{
    /// <summary>
    /// Exposed to Objective-C under this name so the view can be created from a nib or storyboard.
    /// </summary>
    [Register("IxlerioSingleLineView")]
    [DesignTimeVisible(true)]
    public class SingleLineView : NSView
    {
        IntPtr trackingTag;

        public Ixlerio.MacEditor.IxlerioEditorView Editor { get; private set; }

        NSScrollView scrollView;

        /// <summary>
        /// Used when the native side creates the view; Init must then be called with a document
        /// before Editor is set.
        /// </summary>
        public SingleLineView(nint handle)
            : base(handle)
        {
        }

        public SingleLineView(Ixlerio.DocumentKind document)
        {
            Init(document);
        }

        public void Init(Ixlerio.DocumentKind document)
        {
            // Init may run only once per view; a second call throws.
            if (Editor != null)
                throw new Exception(DecodeString(@"", "¯û¶M¦I\u001e\u0096"));

            Editor = new Ixlerio.MacEditor.IxlerioEditorView(document, Bounds)
            {
                AutoresizingMask = NSViewResizingMask.WidthSizable,
            };

            scrollView = new NSScrollView(Bounds)
            {
                AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable,
                AutohidesScrollers = true,
            };

            AddSubview(scrollView);
            scrollView.DocumentView = Editor;
            Editor.__x__x_x__xx_____xxxxx_x();
            Editor.Organizer.__x_xxxx__x_xx_x___ = 94;

            // Covers the current Bounds only, so SetFrameSize must replace it when the size
            // changes.
            trackingTag = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
        }

        public override void MouseExited(NSEvent theEvent)
        {
            NSCursor.ArrowCursor.Set();
        }

        public override void SetFrameSize(CGSize newSize)
        {
            base.SetFrameSize(newSize);
            Editor._xx__x________x_____x_x(newSize);
            RemoveTrackingRect(trackingTag);
            trackingTag = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters; for a seed of 100, index 2 uses 114. The key needs at least four
        /// characters.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0]
                    + key[1]
                    + key[2]
                    + key[3]);

            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }
    }
}
