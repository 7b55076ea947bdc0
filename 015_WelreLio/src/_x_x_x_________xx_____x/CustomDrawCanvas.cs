/*
 * A canvas that hands all of its painting to a routine supplied at construction, and can host one
 * child widget that is kept in step with its own bounds. The Content setter swaps the child and
 * then repositions it. The BoundsChanged handler repositions it again after every resize.
 */
using System;
using System.Linq;
using WelreLio.Core.Collections.ExtensionPoints;
using Xwt;
using Xwt.Drawing;
using Context = Xwt.Drawing.Context;

namespace WelreLio._x_x_x_________xx_____x
{
	public class CustomDrawCanvas : Canvas
	{
		/// <summary>
		/// The full canvas bounds are passed beside the dirty area so the routine can lay out
		/// against the whole canvas while it repaints only part of it.
		/// </summary>
		public delegate void DrawRoutine(Context context, Rectangle dirtyRect, Rectangle bounds);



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
				if (content != null)
				{
					RemoveChild(content);
				}
				content = value;
				if (content != null)
				{
					AddChild(content);
				}
				UpdateContentBounds();
			}
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			if (drawRoutine == null)
			{
				return;
			}
			drawRoutine(ctx, dirtyRect, Bounds);
		}

		private void UpdateContentBounds()
		{
			// The Children check skips a widget that is no longer attached to this canvas.
			if (content != null && Children.Contains(content))
			{
				_xx_x_xxx___xx____xx.__x_xx_x__x__xxxxxxxxx_(this, content, Bounds);
			}
		}
		public CustomDrawCanvas(DrawRoutine routine)
		{
			drawRoutine = routine;
			BoundsChanged += delegate
			{
				UpdateContentBounds();
			};
		}
	}
}
