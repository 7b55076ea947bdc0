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
        nint trackingTag;
        EventScrollView scrollView;

        public CanvasSettings Editor { get; private set; }

        public ZoomContainerView(nint handle)
            : base(handle)
        {
        }

        public ZoomContainerView(DocumentModel document)
        {
            Init(document);
        }

        public void Init(DocumentModel document)
        {
            if (Editor != null)
                throw new Exception(DecodeString(@"YywQ" + '\f' + @"RV3-.2$D" + '\b' + '\x13' + '\x15' + @"ìâê»", ";pÈ\u009BÕ0"));

            Editor = new CanvasSettings(document, Bounds)
            {
                AutoresizingMask = NSViewResizingMask.WidthSizable,
            };
            scrollView = new EventScrollView(Bounds)
            {
                AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable,
                HasVerticalScroller = true,
                AutohidesScrollers = false
            };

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
            Editor.Init();

            trackingTag = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
        }

        public override void MagnifyWithEvent(NSEvent theEvent)
        {
            base.MagnifyWithEvent(theEvent);

            float magnification = (float)theEvent.Magnification;

            Magnified?.Invoke(this, new MagnifyEventArgs(1.0f + magnification));
        }

        public event EventHandler<MagnifyEventArgs> Magnified;

        public override void MouseExited(NSEvent theEvent)
        {
            NSCursor.ArrowCursor.Set();
        }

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
            Editor.______xxxx_xx_x____x_xxx(newSize);
            RemoveTrackingRect(trackingTag);
            trackingTag = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
        }
    }
}
