/*
 * Canvas that hosts at most one child widget and hands its drawing to a routine supplied at
 * construction. The child is placed over the canvas bounds through CanvasLayout whenever Content
 * is set or the bounds change.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class ContentCanvas : Canvas
    {
        private Widget content;
        private DrawRoutine drawRoutine;

        public Widget Content
        {
            get
            {
                return content;
            }
            set
            {
                // The previous child is removed first, so assigning the same widget again removes
                // and re-adds it, and assigning null leaves the canvas empty.
                if (content != null)
                {
                    this.RemoveChild(content);
                }

                content = value;

                if (content != null)
                {
                    this.AddChild(content);
                }

                // Lays out straight away so a new child is sized to the current bounds without
                // waiting for a resize.
                LayoutContent();
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // With no routine the canvas draws nothing of its own.
            if (drawRoutine == null)
            {
                return;
            }

            drawRoutine(ctx, dirtyRect, Bounds);
        }

        private void LayoutContent()
        {
            // Skips placement when there is no content or the widget is no longer among the canvas
            // children.
            if (content != null && Children.Contains(content))
            {
                CanvasLayout.PlaceChild(this, content, Bounds);
            }
        }

        public ContentCanvas(DrawRoutine drawRoutine)
        {
            this.drawRoutine = drawRoutine;

            // Each bounds change re-places the child, keeping it matched to the canvas size.
            BoundsChanged += (object sender, EventArgs e) =>
            {
                LayoutContent();
            };
        }


        public delegate void DrawRoutine(Context context, Rectangle dirtyRect, Rectangle bounds);
    }
}
