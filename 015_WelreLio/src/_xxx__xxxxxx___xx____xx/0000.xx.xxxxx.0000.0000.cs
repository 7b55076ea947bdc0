/*
 * Hosts a single child widget on a canvas and paints through a caller-supplied routine. Setting
 * Content swaps the child and lays it out again. Every BoundsChanged event repeats that layout, so
 * the child follows the canvas bounds. OnDraw forwards each paint to the routine with the current
 * Bounds, and draws nothing when no routine was given.
 */
using System;
using System.Linq;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ContentCanvas: Canvas {

		Widget content;
		public Widget Content {
			get { return content; }
			set {
				if (content != null)
					RemoveChild (content);
				content = value;
				if (content != null)
					AddChild (content);
				LayoutContent ();
			}
		}

		public delegate void DrawRoutine (Context ctx, Rectangle dirtyRect, Rectangle bounds);
		DrawRoutine drawRoutine;
		protected override void OnDraw (Context ctx, Rectangle dirtyRect) {
			if (drawRoutine == null)
				return;
			drawRoutine (ctx, dirtyRect, Bounds);
		}

		void LayoutContent () {
			if (content != null && Children.Contains (content))
				CanvasLayout.PlaceChild (this, content, Bounds);
		}

		public ContentCanvas(DrawRoutine routine) {
			drawRoutine = routine;

			this.BoundsChanged += (sender, e) => { LayoutContent (); };
		}
	}
}
