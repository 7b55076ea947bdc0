/*
 * Draws a tree of PanelSlot rows on a canvas and lets a click expand or collapse the row under the
 * pointer. All rows hang from a hidden root slot whose row has zero height, so only its children
 * show. Changes to the tree call InvalidateSize, which marks the size dirty and queues a redraw.
 * The next OnDraw then recomputes the total height, updates the height request and raises
 * HeightChanged before painting.
 */
using System;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____ 
{
    public class CollapsiblePanel : Canvas
    {
        #region Fields

        private PanelSlot rootSlot;
        /// <summary>
        /// Set by InvalidateSize and cleared by OnDraw once the height has been recomputed.
        /// </summary>
        private bool sizeDirty;
        /// <summary>
        /// Slot under the pointer at the last button press, or null if the press missed every row.
        /// </summary>
        private PanelSlot pressedSlot;

        #endregion Fields

        #region CollapsedImage
		public readonly Image CollapsedImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(Decode("<\u0007\u0013?öêû÷\u008EãËÆ×·¥¡ö\u0096\u008B\u008C\u0093\u009Ep$SmkRBZHl\u000C('?\u000B\u00082\u0008óçø»þÈÄÁÜ¤é¾»»", " ÏF2ý&"), true);
		#endregion CollapsedImage

        #region ExpandedImage
		public readonly Image ExpandedImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(Decode("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u0012\"*\u0011\u0003\u001D\t¯Í÷æüÊÏóË²¨¹ø³\u0093\u008F\u009FÖpii", ""), true);
		#endregion ExpandedImage

        #region CollapsiblePanel()
        public CollapsiblePanel()
        {
			rootSlot = new RootSlot(this);
			// Must be expanded, or TotalHeight and drawing would stop at the root's empty row and
			// hide every added slot.
			rootSlot.IsExpanded = true;

			ButtonPressed += HandleButtonPressed;
			ButtonReleased += HandleButtonReleased;
		}

        #endregion CollapsiblePanel()

        #region HandleButtonPressed(sender, e)
        private void HandleButtonPressed(object sender, ButtonEventArgs e)
        {
			e.Handled = true;
			// Only records the slot. Toggling waits for the release, so a press on one row and a
			// release on another does nothing.
			pressedSlot = SlotAt(e.Position.Y);
		}

        #endregion HandleButtonPressed(sender, e)

        #region HandleButtonReleased(sender, e)
        private void HandleButtonReleased(object sender, ButtonEventArgs e)
        {
			if(pressedSlot == SlotAt(e.Position.Y) && pressedSlot != null)
			{
				pressedSlot.ToggleExpanded();
			}
		}

        #endregion HandleButtonReleased(sender, e)

        #region SlotAt(position)
        private PanelSlot SlotAt(double position)
        {
			// Starts at top 0. Because the root row has zero height it never matches itself, so
			// the result is one of its descendants or null.
			return rootSlot.FindSlotAt(position, 0);
		}

        #endregion SlotAt(position)

        public event EventHandler<double> HeightChanged;

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
			// Height is recomputed only after InvalidateSize, not on every repaint.
			if(sizeDirty)
			{
				double totalHeight = rootSlot.TotalHeight;

				base.HeightRequest = base.MinHeight = totalHeight;
				sizeDirty = false;
				HeightChanged?.Invoke(this, totalHeight);
            }

			// Paints from the origin across the full width with no indent at level 0; the root's
			// own row is zero height.
			rootSlot.Draw(ctx, dirtyRect, 0, 0, base.Bounds.Width, 0, 0);

			if(base.HeightRequest < dirtyRect.Height)
            {
				// Fills the area below the last row with the odd-row color. For example, a tree
				// 100 high and a dirty rect 300 high give a 200-high fill starting at y 100.
				ctx.Rectangle(new Rectangle(dirtyRect.X, base.HeightRequest, dirtyRect.Width, dirtyRect.Height - base.HeightRequest));
				ctx.SetColor(___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_);
				ctx.Fill();
			}
        }

        #region InvalidateSize()
        public void InvalidateSize()
        {
			sizeDirty = true;
			QueueDraw();
		}

        #endregion InvalidateSize()

        #region AddSlot(slot)
        public void AddSlot(PanelSlot slot)
        {
			rootSlot.AddChild(slot);
			InvalidateSize();
		}

        #endregion AddSlot(slot)

        #region ClearSlots()
        public void ClearSlots()
        {
			// ClearChildren already calls InvalidateSize.
			rootSlot.ClearChildren();
		}

        #endregion ClearSlots()

        #region ExpandAll()
        public void ExpandAll()
		{
			// Changes only descendants that have children; the root stays expanded.
			rootSlot.SetExpandedRecursive(true);
			InvalidateSize();
			QueueDraw();
		}

        #endregion ExpandAll()

        #region CollapseAll()
        public void CollapseAll()
		{
			rootSlot.SetExpandedRecursive(false);
			InvalidateSize();
			QueueDraw();
		}

        #endregion CollapseAll()

        #region Decode(encoded, key)
        private static string Decode(string encoded, string key)
        {
            char chkey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arrClear = encoded.ToCharArray();
            // The sum of the key's first four chars is truncated to a char, and the key must be at
            // least four chars long. The mask (chkey + 7·ix) % 255 lies between 0 and 254, so only
            // the low byte changes; with chkey 100 the mask at ix 2 is 114.
            for (int ix = 0; ix < arrClear.Length; ix++) { arrClear[ix] = (char)(arrClear[ix] ^ (chkey + ix * 7) % 255); }
            return new string(arrClear);
        }
        #endregion Decode(encoded, key)

        #region Supporting classes

        private class RootSlot : PanelSlot
        {
			/// <summary>
			/// Zero row height and indent keep the root invisible, and its empty DrawContent paints
			/// no text.
			/// </summary>
			public RootSlot(CollapsiblePanel owner) : base(owner, 0, 0) { }

            public override void DrawContent(Context ctx, Rectangle area, bool isEvenRow) { }
		}


		#endregion Supporting classes
	}
}
