using System.Linq;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
    // This class is a widget that is dimensionless (as opposed to Canvas which can consume unlimited screen space)
    public class DimensionlessWidget : Canvas
    {
        private Widget content;
        public Widget Content
        {
            get
            {
                return content;
            }
            set
            {
                if(content != null)
                {
                    RemoveChild(content);
                }
                content = value;
                if(content != null)
                {
                    AddChild(content);
                }

                LayoutContent();
            }
        }

        public delegate void DrawRoutine(Context context, Rectangle dirtyRect, Rectangle bounds);

        private DrawRoutine drawRoutine;

        public DimensionlessWidget(DrawRoutine routine)
        {
            drawRoutine = routine;

            BoundsChanged +=
                delegate (object sender, System.EventArgs e)
                {
                    LayoutContent();
                };
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            if(drawRoutine == null)
            {
                return;
            }

            drawRoutine(ctx, dirtyRect, Bounds);
        }

        // The only thing that can change the layout of the child Widget(s) is if this widget changes,
        // so no need to change the layout in the OnDraw method.
        private void LayoutContent()
        {
            if(content != null && Children.Contains(content))
            {
                CanvasLayout.Place(this, content, Bounds);
            }
        }
    }
}
