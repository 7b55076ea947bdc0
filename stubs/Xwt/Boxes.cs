// Stand-in for the Xwt UI toolkit (headless): containers (Box, HBox, VBox, Table, ScrollView) that keep their children and lay them out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xwt
{
	enum PackOrigin { Start, End }

	public class Box : Widget
	{
		readonly Orientation direction;
		readonly List<Widget> packed = new List<Widget> ();
		readonly Dictionary<Widget, (bool expand, PackOrigin origin)> info = new Dictionary<Widget, (bool, PackOrigin)> ();
		double spacing = 6;

		internal Box (Orientation dir)
		{
			direction = dir;
		}

		public double Spacing {
			get => spacing;
			set { spacing = value; }
		}

		public IEnumerable<Widget> Children => packed;

		public void PackStart (Widget widget) => Pack (widget, false, PackOrigin.Start);
		public void PackStart (Widget widget, bool expand) => Pack (widget, expand, PackOrigin.Start);

		public void PackEnd (Widget widget) => Pack (widget, false, PackOrigin.End);

		void Pack (Widget widget, bool expand, PackOrigin origin, bool fill = true)
		{
			if (widget == null)
				throw new ArgumentNullException (nameof (widget));
			if (direction == Orientation.Vertical)
				widget.ExpandVertical = expand;
			else
				widget.ExpandHorizontal = expand;
			info[widget] = (expand, origin);
			packed.Remove (widget);
			packed.Add (widget);
			RegisterChild (widget);
		}

		public bool Remove (Widget widget)
		{
			if (widget == null || !packed.Remove (widget))
				return false;
			info.Remove (widget);
			UnregisterChild (widget);
			return true;
		}

		public void Clear ()
		{
			foreach (var w in packed.ToArray ())
				Remove (w);
		}

		internal override Size NaturalSize ()
		{
			double main = 0, cross = 0;
			int n = 0;
			foreach (var w in packed.Where (c => c.Visible)) {
				var s = w.PreferredSizeWithMargin ();
				main += direction == Orientation.Vertical ? s.Height : s.Width;
				cross = Math.Max (cross, direction == Orientation.Vertical ? s.Width : s.Height);
				n++;
			}
			if (n > 1)
				main += spacing * (n - 1);
			return direction == Orientation.Vertical ? new Size (cross, main) : new Size (main, cross);
		}

		/// <summary>Places the visible children one after another; the extra room goes to the expanding ones.</summary>
		protected override void OnReallocate ()
		{
			var size = Size;
			var visible = packed.Where (c => c.Visible).ToList ();
			if (visible.Count == 0)
				return;
			bool vertical = direction == Orientation.Vertical;
			double total = vertical ? size.Height : size.Width;
			double needed = spacing * (visible.Count - 1);
			var pref = visible.Select (w => w.PreferredSizeWithMargin ()).ToList ();
			foreach (var s in pref)
				needed += vertical ? s.Height : s.Width;
			int expanders = visible.Count (w => info[w].expand);
			double extra = expanders > 0 ? Math.Max (0, total - needed) / expanders : 0;
			double start = 0, end = total;
			for (int i = 0; i < visible.Count; i++) {
				var w = visible[i];
				double len = (vertical ? pref[i].Height : pref[i].Width) + (info[w].expand ? extra : 0);
				double pos;
				if (info[w].origin == PackOrigin.Start) {
					pos = start;
					start += len + spacing;
				} else {
					end -= len;
					pos = end;
					end -= spacing;
				}
				var m = w.Margin;
				var r = vertical
					? new Rectangle (m.Left, pos + m.Top, Math.Max (0, size.Width - m.HorizontalSpacing), Math.Max (0, len - m.VerticalSpacing))
					: new Rectangle (pos + m.Left, m.Top, Math.Max (0, len - m.HorizontalSpacing), Math.Max (0, size.Height - m.VerticalSpacing));
				w.SetAllocation (r);
			}
		}
	}

	public class HBox : Box
	{
		public HBox () : base (Orientation.Horizontal)
		{
		}
	}

	public class VBox : Box
	{
		public VBox () : base (Orientation.Vertical)
		{
		}
	}

	public class TablePlacement
	{
		internal TablePlacement (Widget child)
		{
			Child = child;
		}

		public Widget Child { get; }
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public bool ExpandHorizontal { get; set; }
		public bool ExpandVertical { get; set; }
		public WidgetPlacement HorizontalPlacement { get; set; }
		public WidgetPlacement VerticalPlacement { get; set; }
	}

	public class Table : Widget, System.Collections.IEnumerable
	{
		// Callers fill a table with a collection initializer: { widget, left, top } stands for Add (widget, left, top).
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () => Children.GetEnumerator ();

		readonly List<TablePlacement> placements = new List<TablePlacement> ();

		public double DefaultRowSpacing { get; set; } = 6;
		public double DefaultColumnSpacing { get; set; } = 6;

		public IEnumerable<Widget> Children => placements.Select (p => p.Child);

		public int RowCount => placements.Count == 0 ? 0 : placements.Max (p => p.Bottom);
		public int ColumnCount => placements.Count == 0 ? 0 : placements.Max (p => p.Right);

		public void Add (Widget widget, int left, int top, int rowspan = 1, int colspan = 1, bool hexpand = false, bool vexpand = false, WidgetPlacement hpos = WidgetPlacement.Fill, WidgetPlacement vpos = WidgetPlacement.Fill, double marginLeft = -1, double marginTop = -1, double marginRight = -1, double marginBottom = -1, double margin = -1)
		{
			if (widget == null)
				throw new ArgumentNullException (nameof (widget));
			Remove (widget);
			if (margin != -1)
				widget.Margin = margin;
			if (marginLeft != -1) widget.MarginLeft = marginLeft;
			if (marginTop != -1) widget.MarginTop = marginTop;
			if (marginRight != -1) widget.MarginRight = marginRight;
			if (marginBottom != -1) widget.MarginBottom = marginBottom;
			placements.Add (new TablePlacement (widget) {
				Left = left, Top = top, Right = left + colspan, Bottom = top + rowspan,
				ExpandHorizontal = hexpand, ExpandVertical = vexpand, HorizontalPlacement = hpos, VerticalPlacement = vpos
			});
			RegisterChild (widget);
		}

		public bool Remove (Widget widget)
		{
			var p = placements.FirstOrDefault (x => x.Child == widget);
			if (p == null)
				return false;
			placements.Remove (p);
			UnregisterChild (widget);
			return true;
		}

		public void Clear ()
		{
			foreach (var p in placements.ToArray ())
				Remove (p.Child);
		}

		internal override Size NaturalSize ()
		{
			var colW = new double[ColumnCount];
			var rowH = new double[RowCount];
			foreach (var p in placements.Where (x => x.Child.Visible)) {
				var s = p.Child.PreferredSizeWithMargin ();
				colW[p.Left] = Math.Max (colW[p.Left], s.Width / Math.Max (1, p.Right - p.Left));
				rowH[p.Top] = Math.Max (rowH[p.Top], s.Height / Math.Max (1, p.Bottom - p.Top));
			}
			double w = colW.Sum () + Math.Max (0, colW.Length - 1) * DefaultColumnSpacing;
			double h = rowH.Sum () + Math.Max (0, rowH.Length - 1) * DefaultRowSpacing;
			return new Size (w, h);
		}
	}

	public class ScrollView : Widget
	{
		public ScrollView ()
		{
		}

		public new Widget Content { get => base.Content; set => base.Content = value; }
		public ScrollPolicy HorizontalScrollPolicy { get; set; } = ScrollPolicy.Automatic;
		public ScrollPolicy VerticalScrollPolicy { get; set; } = ScrollPolicy.Automatic;

		internal override Size NaturalSize ()
		{
			var s = base.NaturalSize ();
			return new Size (HorizontalScrollPolicy == ScrollPolicy.Never ? s.Width : 0, VerticalScrollPolicy == ScrollPolicy.Never ? s.Height : 0);
		}
	}
}
