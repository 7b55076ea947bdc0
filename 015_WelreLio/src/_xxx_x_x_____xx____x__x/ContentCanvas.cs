/*
 * A canvas that hosts at most one child widget through Content and hands all of its painting to a
 * routine supplied at construction. Setting Content removes the old child, adds the new one and
 * re-applies layout. Every BoundsChanged event re-applies the layout too, so the child follows
 * resizes of the canvas.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Data;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class ContentCanvas : Canvas
    {

        private Widget _content;
        private DrawRoutine _drawRoutine;

        public Widget Content
        {
            get { return _content; }
            set
            {
                if (_content != null)
                    RemoveChild(_content);
                _content = value;
                if (_content != null)
                    AddChild(_content);
                UpdateContentBounds();
            }
        }

        /// <summary>
        /// Draws nothing when no routine was supplied; otherwise it passes the dirty area together
        /// with the canvas's current Bounds.
        /// </summary>
        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            if (_drawRoutine == null)
                return;
            _drawRoutine(context, dirtyRect, Bounds);
        }

        /// <summary>
        /// Layout is handed to a helper with the canvas, the child and the current bounds, and only
        /// for a child that is really attached.
        /// </summary>
        private void UpdateContentBounds()
        {
            if (_content == null)
                return;
            // Skips layout if the content is not among the canvas's children.
            if (!Children.Contains(_content))
                return;

            _________x__xxxx______x.__x_____x___x____x___xxx(this, _content, Bounds);
        }

        public delegate void DrawRoutine(Context context, Rectangle dirtyRect, Rectangle bounds);

        public ContentCanvas(DrawRoutine drawRoutine)
        {
            _drawRoutine = drawRoutine;
            BoundsChanged += delegate { UpdateContentBounds(); };
        }
    }
}
