/*
 * Draws the picker's icons as a grid of square cells on a canvas, turns the pointer position into
 * a cell index, and applies the icon under a released button. It reads layout state (cell size,
 * column count, horizontal offset, image array) from the owning popup and asks the popup to load
 * images lazily and to show the hover tooltip. Hover state lives here as a cell index, with -1
 * meaning none, and a change of hover repaints only the old and new cells.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Widgets;

namespace WelreLio.Popups
{
	public partial class IconPickerPopup
	{
		private class IconGrid : Canvas
		{
			private IconPickerPopup owner;

			/// <summary>
			/// Index of the cell under the pointer, or -1 when none; OnDraw outlines this cell.
			/// </summary>
			private int hoveredIndex = -1;

			public IconGrid(IconPickerPopup popup)
			{
				owner = popup;
				ButtonReleased += delegate(object sender, ButtonEventArgs e)
				{
					int index = HitTest(e.X, e.Y);
					if (index != -1)
					{
						popup.ApplyIcon(popup.iconPaths[index]);
					}
				};
				MouseMoved += delegate(object sender, MouseMovedEventArgs e)
				{
					int index = HitTest(e.X, e.Y);
					if (index != hoveredIndex)
					{
						// Both the previously hovered cell and the new one are invalidated so the
						// outline moves; GetCellBounds maps -1 to an empty rectangle.
						QueueDraw(popup.GetCellBounds(hoveredIndex));
						QueueDraw(popup.GetCellBounds(index));
						hoveredIndex = index;
						popup.ShowTooltip(hoveredIndex);
					}
				};
				MouseExited += delegate
				{
					int index = -1;
					if (index != hoveredIndex)
					{
						hoveredIndex = index;
						QueueDraw();
						popup.ShowTooltip(hoveredIndex);
					}
				};
			}

			private int HitTest(double x, double y)
			{
				// Column comes from x minus the centering offset; with cellSize 46 and gridOffsetX
				// 10, x = 100 gives 90 / 46 = column 1.
				int column = (int)(x - owner.gridOffsetX) / owner.cellSize;
				int row = (int)y / owner.cellSize;
				int index;
				if (x < owner.gridOffsetX || column >= owner.columns)
				{
					index = -1;
				}
				else
				{
					index = row * owner.columns + column;
				}
				// Indexes past the last icon, such as empty cells in the final row, count as
				// misses.
				if (index >= owner.images.Length)
				{
					return -1;
				}
				return index;
			}

			protected override void OnDraw(Context ctx, Rectangle dirtyRect)
			{
				int cellSize = owner.cellSize;
				Rectangle visibleRect = owner.scrollView.VisibleRect;
				double height = visibleRect.Height;
				// The painted band starts half a viewport above the visible area and is twice its
				// height, so rows just outside the view are already drawn when scrolled in.
				visibleRect.Y = System.Math.Max(0.0, visibleRect.Y - height * 0.5);
				visibleRect.Height = height * 2.0;
				int firstRow = (int)visibleRect.Y / cellSize;
				int lastRow = firstRow + (int)(visibleRect.Y + visibleRect.Height) / cellSize;
				if ((int)(visibleRect.Y + visibleRect.Height) % cellSize != 0)
				{
					lastRow++;
				}
				for (int row = firstRow; row <= lastRow; row++)
				{
					for (int column = 0; column < owner.columns; column++)
					{
						int index = row * owner.columns + column;
						Rectangle rectangle = owner.GetCellBounds(column, row);
						if (rectangle.IntersectsWith(visibleRect) && index < owner.images.Length)
						{
							owner.EnsureImageLoaded(index);
							// Images are loaded at twice the icon size and drawn at half their
							// pixel size.
							ctx.DrawImage(owner.images[index], rectangle.X + owner.iconPadding, rectangle.Y + owner.iconPadding, owner.images[index].Width / 2.0, owner.images[index].Height / 2.0, 1.0);
							if (index == hoveredIndex)
							{
								// Inset by half a pixel so the 0.5-wide rounded outline stays
								// inside the cell.
								rectangle.X += 0.5;
								rectangle.Y += 0.5;
								rectangle.Width -= 1.0;
								rectangle.Height -= 1.0;
								ctx.RoundRectangle(rectangle, 5.0);
								ctx.SetColor(ThemeColors.Highlight);
								ctx.SetLineWidth(0.5);
								ctx.Stroke();
							}
						}
					}
				}
				// The popup compares this band with later visible rectangles to decide whether a
				// full redraw is needed.
				owner.lastDrawnRect = visibleRect;
			}
		}
	}
}
