// Gap: the canvas that the popup, splash, tile and colour-swatch views of this folder make with their drawing method
// (context, dirty rectangle, bounds) and whose Content is the one child that fills it; defined nowhere.
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class DrawCallbackCanvas : Canvas
    {
        private readonly Action<Context, Rectangle, Rectangle> draw;
        private Widget content;

        public DrawCallbackCanvas(Action<Context, Rectangle, Rectangle> draw)
        {
            this.draw = draw;
        }

        public Widget Content
        {
            get { return content; }
            set
            {
                if (content != null)
                    RemoveChild(content);
                content = value;
                if (content != null)
                    AddChild(content, Bounds);
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            base.OnDraw(ctx, dirtyRect);
            draw?.Invoke(ctx, dirtyRect, Bounds);
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            if (content != null)
                SetChildBounds(content, Bounds);
        }
    }
}
