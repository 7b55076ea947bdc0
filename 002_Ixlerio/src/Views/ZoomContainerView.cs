/*
 * Hosts an IxlerioEditorView in an EventScrollView with an always-visible vertical scroller, and
 * raises Magnified with a scale factor when the user pinches on the trackpad. EventScrollView does
 * not handle mouse down, up or drag itself, so Init subscribes to those events and hands each one
 * to the editor. As in the single-line view, SetFrameSize resizes the editor and renews the
 * tracking rectangle used to reset the cursor on exit.
 */
using System;
using System.ComponentModel;
using AppKit;
using CoreGraphics;
using Foundation;
using Ixlerio._xx__xx___x___xx__x_xx_x;

namespace Ixlerio.Views
{
    [Register("IxlerioScrollView")]
    [DesignTimeVisible(true)]
    public class ZoomContainerView : NSView
    {
        /// <summary>
        /// Handle of the tracking rectangle from AddTrackingRect, kept so it can be removed on
        /// resize.
        /// </summary>
        nint trackingTag;
        EventScrollView scrollView;

        public Ixlerio.MacEditor.IxlerioEditorView Editor { get; private set; }

        public ZoomContainerView(nint handle)
            : base(handle)
        {
        }

        public ZoomContainerView(Ixlerio.DocumentKind document)
        {
            Init(document);
        }

        public void Init(Ixlerio.DocumentKind document)
        {
            // Guards against a second Init, which would build a second editor and scroll view.
            if (Editor != null)
                throw new Exception(DecodeString(@"YywQ" + '\f' + @"RV3-.2$D" + '\b' + '\x13' + '\x15' + @"ìâê»", ";pÈ\u009BÕ0"));

            Editor = new Ixlerio.MacEditor.IxlerioEditorView(document, Bounds)
            {
                AutoresizingMask = NSViewResizingMask.WidthSizable,
            };
            scrollView = new EventScrollView(Bounds)
            {
                AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable,
                HasVerticalScroller = true,
                AutohidesScrollers = false
            };

            // Forwarding lets clicks and drags inside the scroll view reach the editor.
            scrollView.MouseDownEvent += (sender, e) =>
            {
                Editor.MouseDown(e.Event);
            };

            scrollView.MouseUpEvent += (sender, e) =>
            {
                Editor.MouseUp(e.Event);
            };

            scrollView.MouseDraggedEvent += (sender, e) =>
            {
                Editor.MouseDragged(e.Event);
            };

            AddSubview(scrollView);
            scrollView.DocumentView = Editor;
            Editor.__x__x_x__xx_____xxxxx_x();

            trackingTag = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
        }

        public override void MagnifyWithEvent(NSEvent theEvent)
        {
            base.MagnifyWithEvent(theEvent);

            float magnification = (float)theEvent.Magnification;

            // Magnification is a change relative to 1, so 0.1 becomes a factor of 1.1 and -0.2
            // becomes 0.8.
            Magnified?.Invoke(this, new Ixlerio._x_xx___x_xxx_x_x___xxx_.MagnifyEventArgs(1.0f + magnification));
        }

        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.MagnifyEventArgs> Magnified;

        public override void MouseExited(NSEvent theEvent)
        {
            NSCursor.ArrowCursor.Set();
        }

        /// <summary>
        /// Same XOR scheme as in SingleLineView: each character is XORed with (seed + i * 7) % 255,
        /// where seed is the sum of the first four key characters.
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

        public override void SetFrameSize(CGSize newSize)
        {
            base.SetFrameSize(newSize);
            Editor._xx__x________x_____x_x(newSize);
            // The old rectangle still covers the previous bounds, so it is removed before a new
            // one is added for the resized Bounds.
            RemoveTrackingRect(trackingTag);
            trackingTag = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
        }
    }
}
