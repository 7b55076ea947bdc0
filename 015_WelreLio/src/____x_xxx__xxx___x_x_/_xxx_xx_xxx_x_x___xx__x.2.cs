/*
 * Draws the dialog's icon grid on a scrollable canvas and turns mouse input into cell indices,
 * using the dialog's shared cell size, column count, horizontal offset and image array. A click on
 * a cell passes that icon's path to ApplyIcon. Pointer movement tracks the hovered cell, redraws
 * only the affected cells and asks the dialog to show or remove the name tooltip. Images load
 * lazily during drawing, and the drawn area is reported back to the dialog so it can decide when
 * to redraw.
 */
using Ixlerio;
using System;
using System.Linq;
using WelreLio;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio._____xx_x__x_xxx_x__x_;
using Xwt;
using Xwt.Drawing;
using _xxxxxxxxxxx___xx___;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public partial class _xxx_xx_xxx_x_x___xx__x
	{
		private class IconCanvas : Canvas
		{
			private _xxx_xx_xxx_x_x___xx__x owner;

			/// <summary>
			/// Index of the cell under the pointer, or -1 when no cell is hovered; OnDraw outlines
			/// only this cell.
			/// </summary>
			private int hoverIndex = -1;

			public IconCanvas(_xxx_xx_xxx_x_x___xx__x dialog)
			{
				owner = dialog;
				base.ButtonReleased += delegate(object sender, ButtonEventArgs e)
				{
					int clicked = IndexAt(e.X, e.Y);
					if (clicked != -1)
					{
						dialog.ApplyIcon(dialog.iconPaths[clicked]);
					}
				};
				base.MouseMoved += delegate(object sender, MouseMovedEventArgs e)
				{
					int hovered = IndexAt(e.X, e.Y);
					if (hovered != hoverIndex)
					{
						// Both the old and the new cell are invalidated so the old outline is
						// erased; GetCellRect(-1) returns an empty rectangle, so no cell is
						// invalidated for a missing index.
						QueueDraw(dialog.GetCellRect(hoverIndex));
						QueueDraw(dialog.GetCellRect(hovered));
						hoverIndex = hovered;
						dialog.ShowTooltip(hoverIndex);
					}
				};
				base.MouseExited += delegate
				{
					// Leaving the canvas clears the hover state, redraws the whole canvas and
					// removes the tooltip through ShowTooltip(-1).
					int none = -1;
					if (none != hoverIndex)
					{
						hoverIndex = none;
						QueueDraw();
						dialog.ShowTooltip(hoverIndex);
					}
				};
			}

			/// <summary>
			/// Maps a point to an icon index. With offset 4, cell size 46 and 12 columns, (100, 50)
			/// gives column 96/46 = 2, row 1 and index 14; a point left of the offset, past the
			/// last column or past the last icon gives -1.
			/// </summary>
			private int IndexAt(double x, double y)
			{
				int column = (int)(x - owner.gridOffsetX) / owner.cellSize;
				int row = (int)y / owner.cellSize;
				int result = ((x >= (double)owner.gridOffsetX && column < owner.columns) ? (row * owner.columns + column) : (-1));
				if (result >= owner.images.Length)
				{
					return -1;
				}
				return result;
			}

			protected override void OnDraw(Context ctx, Rectangle dirtyRect)
			{
				int cellSize = owner.cellSize;
				Rectangle visible = owner.scrollView.VisibleRect;
				double height = visible.Height;
				// Widens the drawn area by half a view height above and a full height below,
				// clamped at 0, so nearby rows are loaded before they scroll in. For example, Y
				// 460 and height 300 become Y 310 and height 600.
				visible.Y = Math.Max(0.0, visible.Y - height * 0.5);
				visible.Height = height * 2.0;
				int firstRow = (int)visible.Y / cellSize;
				int lastRow = firstRow + (int)(visible.Y + visible.Height) / cellSize;
				if ((int)(visible.Y + visible.Height) % cellSize != 0)
				{
					lastRow++;
				}
				for (int row = firstRow; row <= lastRow; row++)
				{
					for (int column = 0; column < owner.columns; column++)
					{
						int index = row * owner.columns + column;
						Rectangle cell = owner.GetCellRect(column, row);
						if (cell.IntersectsWith(visible) && index < owner.images.Length)
						{
							owner.EnsureImage(index);
							// Images are loaded at twice the icon size, so they are drawn at half
							// their pixel size, inset by the padding.
							ctx.DrawImage(owner.images[index], cell.X + (double)owner.iconPadding, cell.Y + (double)owner.iconPadding, owner.images[index].Width / 2.0, owner.images[index].Height / 2.0);
							if (index == hoverIndex)
							{
								cell.X += 0.5;
								cell.Y += 0.5;
								cell.Width -= 1.0;
								cell.Height -= 1.0;
								ctx.RoundRectangle(cell, 5.0);
								ctx.SetColor(___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_);
								ctx.SetLineWidth(0.5);
								ctx.Stroke();
							}
						}
					}
				}
				// OnVisibleRectChanged compares this widened rectangle with the new view to decide
				// whether a redraw is needed.
				owner.lastVisibleRect = visible;
			}
		}
	}
}
