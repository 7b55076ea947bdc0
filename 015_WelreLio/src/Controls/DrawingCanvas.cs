/*
 * A canvas that leaves painting to a routine given at construction and hosts at most one child
 * widget, laid out across its whole bounds. Setting Content swaps the child, and every bounds
 * change lays it out again.
 */
using Xwt;
using Xwt.Drawing;
using System;
using System.Linq;

namespace WelreLio.Controls
{
	public class DrawingCanvas : Canvas
	{
		public delegate void DrawRoutine(Context context, Xwt.Rectangle dirtyRect, Rectangle bounds);

		private Widget content = null;
		private readonly DrawRoutine drawRoutine;

		public Widget Content
		{
			get => content;
			set
			{
				if (content != null)
					RemoveChild(content);
				
				content = value;
				
				if (content != null)
					AddChild(content);

				LayoutContent();
			}
		}

		protected override void OnDraw(Context context, Rectangle dirtyRect)
		{
			// With a null routine, nothing is painted.
			if (drawRoutine == null)
				return;

			drawRoutine(context, dirtyRect, Bounds);
		}

		private void LayoutContent()
		{
			// Lays out only a child still present in Children, covering the canvas bounds.
			if (content != null)
				if (Children.Contains(content))
					CanvasLayout.Layout(this, content, Bounds);
		}

		public DrawingCanvas(DrawRoutine routine)
			: base()
		{
			drawRoutine = routine;

			BoundsChanged +=
				(sender, e) =>
				{
					LayoutContent();
				};
		}
	}
}
