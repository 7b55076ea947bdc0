/*
 * A horizontal strip that lays out tab headers side by side, each overlapping the next by two
 * pixels, and draws a line along its bottom. The tab list fixes the layout order, and drag
 * reordering changes it: a dragged tab passes its movement in, is shifted by that amount, and
 * moves in the list once its left edge passes a slot midpoint. Slot width comes from the bar width
 * and the count of visible tabs, clamped to 60–250 px, and stays fixed while the pointer is over
 * the bar so tabs do not resize under it. The pointer position and hover flag tracked here decide
 * each tab's hover state during layout.
 */
using System;
using IxlerioForms;
using System.Linq;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio;

using Brain = WelreLio.Common.StateAndSnapShot.GeneratedStateAndSnapShotDataClasses.Brain;
using WelreLio.Common.StateAndSnapShot;
using WelreLio.Common.Database;
using WelreLio.Common.Database.Clauses;
using WelreLio.Common.Database._x___xxxx_xxx__xxxx__x__x_x;
using MapTagType = WelreLio.Common.StateAndSnapShot.GeneratedStateAndSnapShotDataClasses.MapTag;
using WelreLio.Common.StateAndSnapShot.GeneratedStateAndSnapShotDataClasses;

using WelreLio.Common.DataExchange._______x___________xx_xx__xx_xx_xx__x___xx__;
using WelreLio.Common.DataExchange.Base;
using SkiaSharp;
using WelreLio.___x____x_x__x_x_x__xxx_;
using WelreLio.BackEnds;
using WelreLio.WelreLio.Common.StateAndSnapShot;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
	public class _x_xxx_x_x_xxx__xxxx__xx : Canvas {
		
		XTabBar owner;
		public XTabBar ____x_xxx__xx__xx__xxxx_ { get { return owner; } }

		List<___xxx__xxx____xxxx__x_> tabs;
		public List<___xxx__xxx____xxxx__x_> ____x_x___xxxxxxxx____ { get { return tabs; } }
		

		/// <summary>
		/// TabOverlap is added to the computed width and subtracted from each step between slots,
		/// so neighbouring tabs share 2 px.
		/// </summary>
		const int TabOverlap = 2, MaxTabWidth = 250,
		MinTabWidth = 60;

		public static int ___xxxx_xxxx_x_x_x_x_x__ { get {return LeftOffset;} }
		const int LeftOffset = 0;
		public static int _____xxxx__xx______x___x { get {return 0;} }



		public _x_xxx_x_x_xxx__xxxx__xx(XTabBar tabOwner) {
			owner = tabOwner;

            HeightRequest = ___xxx__xxx____xxxx__x_._xxx_xx________xxxx_____;
            tabs = new List<___xxx__xxx____xxxx__x_>();
            // Initial layout; it is redone on every bounds change.
            _x__xxx__xx__xx___x___ (null, true);

            BoundsChanged += (sender, e) => {
				_x__xxx__xx__xx___x___ (null, true);
			};

			MouseEntered += (sender, e) => {
				isMouseOver = true;
			};

			// While the pointer was over the bar the width stayed frozen, so on exit a pending
			// change is applied by a fresh layout.
			MouseExited += (sender, e) => {
				isMouseOver = false;
				if (currentTabWidth != targetTabWidth)
					_x__xxx__xx__xx___x___ (null);
			};

			MouseMoved += (sender, e) => {
				// The last pointer position decides which tab shows hover after a layout.
				mouseX = e.X;
				mouseY = e.Y;
			};
		}

		protected override void OnDraw (Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
            ctx.MoveTo (LeftOffset, Bounds.Height);
            ctx.LineTo (Bounds.Width, Bounds.Height);
            ctx.SetColor (_x__xx__xx__xxxx_xx__x_.__x_xx_xxx_xx_____x_x_x);
            ctx.Stroke ();
		}

		public void _______x_x__xx____x___xx (___xxx__xxx____xxxx__x_ tab)
		{
            AddChild (tab);
            tabs.Add (tab);
			tab.___xx_xxx__xx_x_x_x_xxx = this;

			ResetTabWidth ();

			_x__xxx__xx__xx___x___ (null, true);
		}


		void ResetTabWidth () {
			// Reading the width property recomputes targetTabWidth; the current width then jumps
			// to it even while the pointer is over the bar, so a new tab gets a fitted slot at
			// once.
			var _ = ___xxxxx_x__xx_x__;
			currentTabWidth = targetTabWidth;
		}

		public void _xx____xxxxxxxx__xxxxx_ (___xxx__xxx____xxxx__x_ tab, double delta)
		{
            // Moves the tab by the drag delta, then checks whether its new X falls in another
            // slot.
            var bounds = GetChildBounds (tab);
            bounds.X += delta;
            SetChildBounds (tab, bounds);
            ReorderTab (tab, bounds.X);
		}

		public void _x__xxxx_xxxx_x__xxxxx_x (___xxx__xxx____xxxx__x_ tab)
		{
            var r = tab.Bounds;
            // Removing and re-adding puts the tab last among the canvas children; the layout that
            // follows leaves hover states alone.
            RemoveChild (tab);
            AddChild (tab);
            _x__xxx__xx__xx___x___ (null, false);
        }

		public ___xxx__xxx____xxxx__x_ ___xx______x___x_xx_x (int index) {
			return tabs[index];
		}

		public ___xxx__xxx____xxxx__x_ _x_xxxxx_x__xxxxx_xxxx__ (___xxx__xxx____xxxx__x_ tab) {

			// Returns the tab after the given one, or failing that the one just before it: for
			// [A,B,C], B gives C and C gives B; a lone tab gives null.
			___xxx__xxx____xxxx__x_ neighbour = null;

			bool found = false;
			foreach (___xxx__xxx____xxxx__x_ candidate in tabs) {
				if (candidate != tab) {
					neighbour = candidate;
					if (found)
						break;
					continue;
				}
				found = true;
			}
			
			return neighbour;
		}

		public int ____x__xxx__xx__x__x_xxx { get { return tabs.Count; } }

        int VisibleTabCount {
			get {
				int count = tabs.Count;
				foreach (___xxx__xxx____xxxx__x_ tab in tabs) {
					// Tabs with zero opacity are not counted and get no slot.
					if (tab.Opacity == 0)
						count--;
				}
				return count;
			}
		}

		/// <summary>
		/// skippedTab keeps its current bounds but still takes up its slot, so the other tabs lay
		/// out around the dragged one.
		/// </summary>
		public void _x__xxx__xx__xx___x___ (___xxx__xxx____xxxx__x_ skippedTab = null, bool updateHover = true) {
            var pos = ___xxxx_xxxx_x_x_x_x_x__;
			foreach (___xxx__xxx____xxxx__x_ tab in tabs) {
				if (tab.Opacity != 0) {

					if (tab != skippedTab) {
                        var rect = new Rectangle (pos, 0, ___xxxxx_x__xx_x__, ___xxx__xxx____xxxx__x_._xxx_xx________xxxx_____);
						SetChildBounds (tab, rect);

						if (updateHover) {
							if (isMouseOver && rect.Contains (mouseX, mouseY))
								tab.__xx_xx___x_xxxxx_x__xxx (this, null);
							else
								tab.___xxxxx__x_xxx_xx_xx_x_ (this, null);
						}
					}

					// With a 100 px width, slots start at 0, 98 and 196.
					pos += (int)___xxxxx_x__xx_x__ - TabOverlap;
				}
			}
		}

		public int _xxx_xxxxxx__x_xxxxxx_x (___xxx__xxx____xxxx__x_ tab) {
			int index = 0;
			bool found = false;
			foreach (___xxx__xxx____xxxx__x_ candidate in tabs) {
				if (candidate == tab) {
					found = true;
					break;
				}
				index++;
			}

			if (!found)
				return -1;

			return index;
		}

		void ReorderTab (___xxx__xxx____xxxx__x_ tab, double x) {
			int oldIndex = _xxx_xxxxxx__x_xxxxxx_x(tab);
			int tabStart = ___xxxx_xxxx_x_x_x_x_x__;
			int newIndex = 0;
			foreach (___xxx__xxx____xxxx__x_ candidate in tabs) {
				// newIndex counts the slots whose midpoint lies at or left of x; width 100 and x
				// 60 passes the first midpoint (50) but not the second (148), giving 1.
				if (x < tabStart + ___xxxxx_x__xx_x__ / 2)
					break;
				tabStart += (int)___xxxxx_x__xx_x__ - TabOverlap;
				newIndex++;
			}

			// A drag past the last midpoint lands at the last index.
			if (newIndex >= tabs.Count - 1)
				newIndex = tabs.Count - 1;
			if (newIndex != oldIndex) {
				MoveTab (oldIndex, newIndex);
				// The layout skips the dragged tab so it stays under the pointer while the others
				// shift.
				_x__xxx__xx__xx___x___ (tab, true);
			}
		}

		void MoveTab (int fromIndex, int toIndex) {
			___xxx__xxx____xxxx__x_ tab = tabs[fromIndex];
			// Removing first shifts later items down, so inserting at toIndex leaves the tab
			// exactly at toIndex.
			tabs.Remove (tab);
			tabs.Insert (toIndex, tab);
		}

		public double ___xxxxx_x__xx_x__ {
			get { 
                // A 404 px bar with 4 visible tabs gives (404 - 4) / 4 + 2 = 102; no visible tabs
                // gives 250.
                targetTabWidth = Math.Min (MaxTabWidth, VisibleTabCount > 0 ? 
					                             (Bounds.Width - (___xxxx_xxxx_x_x_x_x_x__ + _____xxxx__xx______x___x+4)) / (double)VisibleTabCount + TabOverlap :
					                              MaxTabWidth);
                targetTabWidth = Math.Max (targetTabWidth, MinTabWidth);
                // While the pointer is over the bar, the current width stays at its earlier value,
                // and the new target is applied when the pointer leaves.
                if (currentTabWidth == 0 || !isMouseOver)
                    currentTabWidth = targetTabWidth;
                return currentTabWidth;
            }
		}
		double mouseX, mouseY;
		double currentTabWidth, targetTabWidth;
		bool isMouseOver;
	}
}
