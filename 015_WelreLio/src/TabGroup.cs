/*
 * Lays Tab widgets out left to right in one header strip and draws a separator line along its
 * bottom. Each tab is DefaultTabWidth wide and overlaps its neighbour by 2. That width divides the
 * strip among tabs with nonzero opacity, clamped to 60..250. While the pointer is inside the
 * strip, the width cached in _lastX is reused so tabs do not resize under it, and leaving the
 * strip lays them out again. Tab drags call MoveTab, which shifts the tab with the pointer and
 * reorders tabList once the tab passes the middle of another slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio
{
	public class TabGroup : Canvas
	{
		TabControl tabs;
		
		List<Tab> tabList = new List<Tab> ();
		
		const int headMarg = 2;
		const int maxHeadWidth = 250;
		const int minHeadWidth = 60;
		const int startHeadMargin = 0;
		
		/// <summary>
		/// This is true while the pointer is inside the strip. It freezes DefaultTabWidth and
		/// allows hover highlighting in UpdateTabLayout.
		/// </summary>
		bool waitBegin;
		double _lastX;
		double mouseX;
		double mouseY;
		/// <summary>
		/// _atws holds the latest computed width, and _lastX holds the width actually handed out.
		/// They can differ only while the pointer is inside.
		/// </summary>
		double _atws = 0;

		public TabControl TabView {
			get {
				return tabs;
			}
		}
		
		public List<Tab> Tabs {
			get {
				return tabList;
			}
		}
		
		
		public static int TabGroupLeft {
			get { return startHeadMargin;}
		}
		
		public static int TabGroupRight {
			get { return 0; }
		}
		
		public TabGroup (TabControl owner)
		{
			tabs = owner;
			
			HeightRequest = Tab.HeaderHeight;
			
			
			UpdateTabLayout ();
			BoundsChanged += delegate(object sender, EventArgs e) {
				UpdateTabLayout ();
			};
			
			MouseEntered += delegate(object sender, EventArgs e) {
				waitBegin = true;
			};
			
			MouseExited += delegate(object sender, EventArgs e) {
				waitBegin = false;
				// If the tab count or strip size changed while the pointer was inside, the frozen
				// width is stale, so the layout is redone with the new width.
				if (_lastX != _atws)
					UpdateTabLayout ();
			};
			
			// The last pointer position is kept for the hover test in UpdateTabLayout.
			MouseMoved += delegate(object sender, MouseMovedEventArgs e) {
				mouseX = e.X;
				mouseY = e.Y;
			};
		}
		
		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			ctx.MoveTo (0, Bounds.Height);
			ctx.LineTo (Bounds.Width, Bounds.Height);
			ctx.SetColor (Colors.TabGroupSepColor);
			ctx.Stroke ();
		}
		
		/// <summary>
		/// Inserts a new tab
		/// </summary>
		/// <param name='tab'>
		/// New tab
		/// </param>
		public void AddTab (Tab tab)
		{
			AddChild (tab);
			tabList.Add (tab);
			tab.TabGroup = this;
			ResetTabWidth ();
			UpdateTabLayout (null, true);
		}
		
		void ResetTabWidth ()
		{
			// Reading DefaultTabWidth refreshes _atws. Copying that into _lastX makes a newly
			// added tab resize the others even while the pointer is inside.
			_ = DefaultTabWidth;
			_lastX = _atws;
		}
		
		public int TabCount
		{
			get {
				return tabList.Count;
			}
		}
		
		int VisibleTabCount
		{
			get {
				var c = tabList.Count;
				foreach (var t in tabList) {
					if (t.Opacity == 0) {
						--c;
					}
				}
				return c;
			}
		}
		
		public void UpdateTabLayout (Tab ignore = null, bool phantomTab = true)
		{
			int x = TabGroupLeft;
			foreach (Tab tab in tabList) {
				// Zero-opacity tabs take no slot. The ignored tab is not repositioned, but its
				// slot is still reserved, so a dragged tab keeps following the pointer while the
				// others sit around the gap.
				if (tab.Opacity == 0) continue;
				if (tab != ignore) {
					Rectangle tabBounds = new Rectangle (x, 0, DefaultTabWidth, Tab.HeaderHeight);
					
					CanvasHelper.ComputeChildBounds (this, tab, tabBounds);
					
					
					// Hover is recomputed from the last mouse position. Tabs not under the pointer
					// get HandleMouseExited, which leaves a drag-and-drop tab Selected.
					if (phantomTab) {
						if (waitBegin && tabBounds.Contains (mouseX, mouseY)) {
							tab.HandleMouseEntered (this, null);
						}
						else {
							tab.HandleMouseExited (this, null);
						}
					}
				}
				x += (int)DefaultTabWidth - headMarg;
			}
		}
		
		public void MakeTabOnTop (Tab tab)
		{
			// Removing and re-adding the tab makes it the last child, so it is drawn over the
			// others.
			RemoveChild (tab);
			AddChild (tab);
			UpdateTabLayout (null, false);
		}
		
		void InternalMoveTabToPos (int tabIndex, int posIndex)
		{
			Tab t = tabList [tabIndex];
			
			tabList.Remove (t);
			tabList.Insert (posIndex, t);
		}
		
		public void MoveTab (Tab tab, double posX)
		{
			Rectangle bounds = GetChildBounds (tab);
			bounds.X += posX;
			CanvasHelper.ComputeChildBounds (this, tab, bounds);
			
			// Check if it needs to change the position
			TabDragged (tab, bounds.X);
		}
		
		public Tab GetTabAt (int index)
		{
			return tabList [index];
		}
		
		public Tab FindNextTab (Tab ignore)
		{
			Tab result = null;
			bool mustTake = false;
			foreach (Tab tab in tabList) {
				if (tab != ignore) {
					result = tab;
					if (mustTake)
						break;
				} else 
					mustTake = true;
			}
			return result;
		}
		
		public int GetTabIndex (Tab tab)
		{
			return tabList.IndexOf (tab);
		}
		
		void TabDragged (Tab tab, double posX)
		{
			int oldIndex = GetTabIndex (tab);
			
			//Finds the position nearest to x
			int x = TabGroupLeft;
			int nextIndex = 0;
			foreach (Tab t in tabList) {
				// Example: with width 100 and a tab dragged to X 130, the slot 0 threshold of 50
				// is passed and x becomes 98. The slot 1 threshold of 148 then stops the loop at
				// index 1. An index past the last slot is clamped to the last tab.
				if (posX < x + DefaultTabWidth / 2)
					break;
				x += (int)DefaultTabWidth - headMarg;
				nextIndex++;
			}
			if (nextIndex >= tabList.Count - 1) nextIndex = tabList.Count - 1;
			
			if (oldIndex != nextIndex) {
				InternalMoveTabToPos (oldIndex, nextIndex);
				// The dragged tab is skipped so it stays under the pointer instead of snapping
				// into its new slot.
				UpdateTabLayout (tab, true);
			}
		}
		
		
		//Gets the width of the tabs
		public double DefaultTabWidth
		{
			get {
				// Example: a strip width of 604 with 3 visible tabs gives 600/3+2 = 202. A width
				// of 1000 with 2 tabs gives 500, which is clamped to 250. No visible tabs gives
				// 250.
				_atws = Math.Min (maxHeadWidth, VisibleTabCount > 0 ? (Bounds.Width - (TabGroupLeft + TabGroupRight + 4)) / VisibleTabCount + 2 : maxHeadWidth);
				_atws = Math.Max (_atws, minHeadWidth);

				// A _lastX of 0 means no width has been cached yet, so the fresh width is used and
				// stored.
				if (_lastX == 0 || !waitBegin) {
					_lastX = _atws;
					return _atws;
				}
				return _lastX;
			}
		}
	}
}
