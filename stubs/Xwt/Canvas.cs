// Stand-in for the Xwt UI toolkit (headless): a canvas that keeps its children at the bounds the code gives them; nothing is painted.
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt.Drawing;

namespace Xwt
{
	public class Canvas : Widget
	{
		readonly Dictionary<Widget, Rectangle> childBounds = new Dictionary<Widget, Rectangle> ();

		public Canvas ()
		{
		}

		public IEnumerable<Widget> Children => childBounds.Keys;

		public void AddChild (Widget w) => AddChild (w, 0, 0);

		public void AddChild (Widget w, double x, double y)
		{
			var s = w.PreferredSize ();
			AddChild (w, new Rectangle (x, y, s.Width, s.Height));
		}

		public void AddChild (Widget w, Rectangle rect)
		{
			if (w == null)
				throw new ArgumentNullException (nameof (w));
			childBounds[w] = rect;
			RegisterChild (w);
			w.SetAllocation (rect);
		}

		public void RemoveChild (Widget w)
		{
			if (childBounds.Remove (w))
				UnregisterChild (w);
		}

		public void Clear ()
		{
			foreach (var w in childBounds.Keys.ToArray ())
				RemoveChild (w);
		}

		public void SetChildBounds (Widget w, Rectangle rect)
		{
			if (!childBounds.ContainsKey (w))
				return;
			childBounds[w] = rect;
			w.SetAllocation (rect);
		}

		public Rectangle GetChildBounds (Widget w) => childBounds.TryGetValue (w, out var r) ? r : Rectangle.Zero;

		/// <summary>Asks for a redraw; nothing paints in a headless toolkit.</summary>
		public void QueueDraw ()
		{
		}

		protected virtual void OnDraw (Context ctx, Rectangle dirtyRect)
		{
		}

		protected override void OnReallocate ()
		{
			foreach (var kv in childBounds.ToArray ())
				kv.Key.SetAllocation (kv.Value);
		}
	}
}
