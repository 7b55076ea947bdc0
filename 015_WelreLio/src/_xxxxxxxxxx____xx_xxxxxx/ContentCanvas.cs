/*
 * Hosts at most one child widget on a canvas and hands all painting to a delegate supplied by the
 * caller. The child is placed through CanvasLayout when it is replaced and whenever the canvas
 * bounds change, so it follows resizes without help from the owner.
 */
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ContentCanvas : Canvas
    {
        private Widget _content;
        private DrawRoutine _drawRoutine;

        public Widget Content
        {
            set
            {
                // Detaching the old child first keeps at most one content widget among Children,
                // and assigning null just clears it.
                if (null != _content)
                {
                    RemoveChild(_content);
                }

                _content = value;

                if (null != _content)
                {
                    this.AddChild(_content);
                }

                LayoutContent();
            }
            get
            {
                return _content;
            }
        }

        public ContentCanvas(DrawRoutine drawRoutine)
        {
            _drawRoutine = drawRoutine;
            BoundsChanged += (sender, e) =>
            {
                LayoutContent();
            };
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            // With no routine, nothing is drawn.
            if (null == _drawRoutine)
                return;

            _drawRoutine(context, dirtyRect, Bounds);
        }

        private void LayoutContent()
        {
            // The Contains check keeps layout from placing a widget that is not a child of this
            // canvas.
            if (null != _content && Children.Contains(_content))
            {
                CanvasLayout.PlaceChild(this, _content, Bounds);
            }
        }

        public delegate void DrawRoutine(Context context, Rectangle dirtyRect, Rectangle bounds);
    }
}
