/*
 * A canvas that hosts at most one child widget, stretched over its whole bounds, and leaves its
 * own painting to a routine passed in at construction. Setting Content swaps the child, and both
 * the setter and every BoundsChanged event re-apply the child's bounds.
 */
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class ContentCanvas : Xwt.Canvas
	{
		public Widget Content
		{
			get => content;

			set
			{
				if (content != null)
					RemoveChild (content);

				content = value;

				if (content != null)
					AddChild (content);

				UpdateContentBounds ();
			}
		}

		public delegate void DrawRoutine (Context ctx, Rectangle dirtyRect, Rectangle bounds);
		DrawRoutine drawRoutine;

		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			if (drawRoutine == null)
				return;

			drawRoutine (ctx, dirtyRect, Bounds);
		}

		void UpdateContentBounds ()
		{
			// Nothing is laid out while no child is set or the child is not attached.
			if (content != null && Children.Contains (content))
			{
				CanvasLayout.SetChildBounds (this, content, Bounds);
			}
		}

		Widget content;

		public ContentCanvas (DrawRoutine routine)
		{
			drawRoutine = routine;

			BoundsChanged += (sender, e) =>
				{
					UpdateContentBounds ();
				};
		}
	}
}
