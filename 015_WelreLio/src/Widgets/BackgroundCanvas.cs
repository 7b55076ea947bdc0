/*
 * A canvas that paints its background through a caller-supplied delegate and hosts at most one
 * child widget sized to fill it. Setting Content swaps the child in the canvas's child list and
 * then fits it to the canvas bounds. Drawing hands the dirty area and the full bounds to the
 * delegate.
 */
using System;
using System.Linq;

using Xwt;

namespace WelreLio.Widgets
{
    public class BackgroundCanvas : Canvas
    {
        private Widget _content;
        private DrawRoutine _drawRoutine;

        public Widget Content
        {
            get => _content;
            set
            {
                if (_content != null)
                {
                    RemoveChild(_content);
                }
                _content = value;
                if (_content != null)
                {
                    AddChild(_content);
                }
                UpdateContentBounds();
            }
        }

        protected override void OnDraw(Xwt.Drawing.Context context, Rectangle dirtyRect)
        {
            _drawRoutine(context, dirtyRect, base.Bounds);
        }

        private void UpdateContentBounds()
        {
            if (_content != null && Children.Contains(_content))
            {
                base.SetChildBounds(_content, base.Bounds);
            }
        }

        public BackgroundCanvas(DrawRoutine drawRoutine)
        {
            _drawRoutine = drawRoutine;
            // Re-fits the child on every resize, so Content only needs setting once.
            base.BoundsChanged += delegate (object sender, EventArgs e)
            {
                UpdateContentBounds();
            };
        }

        public delegate void DrawRoutine(Xwt.Drawing.Context context, Rectangle dirtyRect, Rectangle bounds);
    }
}
