/*
 * A canvas that hosts at most one child widget stretched over its whole bounds and hands all
 * painting to the routine given at construction; the Content setter and the BoundsChanged handler
 * both re-place the child so it follows size changes.
 */
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xxxxx___x____x_______
{
	public class ContentCanvas : Canvas
	{
		public delegate void DrawRoutine(Context context, Rectangle dirtyRect, Rectangle bounds);
		
		private Widget _content;
		private DrawRoutine _drawRoutine;
		public Widget Content
		{
			get
			{
				return _content;
			}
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
		
		protected override void OnDraw(Context context, Rectangle dirtyRect)
		{
			// A null routine leaves the canvas unpainted.
			if (_drawRoutine == null)
			{
				return;
			}
			
			_drawRoutine(context, dirtyRect, Bounds);
		}

		private void UpdateContentBounds()
		{
			if (_content != null && Children.Contains(_content))
			{
				CanvasLayout.PlaceChild(this, _content, Bounds);
			}
		}
		
		public ContentCanvas(DrawRoutine drawRoutine)
		{
			_drawRoutine = drawRoutine;
			BoundsChanged += (sender, e) =>
			{
				UpdateContentBounds();
			};
		}
	}
}
