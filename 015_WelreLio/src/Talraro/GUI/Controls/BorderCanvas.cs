/*
 * A canvas that can hold one child widget, sizes itself once from that child's preferred size plus
 * padding, and on each draw strokes the border edges chosen by a bit mask. Each draw also places
 * the child vertically centred and aligned left, centre or right.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Talraro.GUI.Controls;

public class BorderCanvas : Canvas
{
	public enum ChildAlignment
	{
		Left,
		Center,
		Right
	}

	private ChildAlignment alignment;

	private double margin;

	/// <summary>
	/// These bit flags are combined with OR into Borders; for example, LeftBorder | BottomBorder =
	/// 9 draws the left and bottom edges.
	/// </summary>
	public const int LeftBorder = 1;

	public const int TopBorder = 2;

	public const int RightBorder = 4;

	public const int BottomBorder = 8;

	private double padding;

	private int borders;

	private Widget child;

	public int Borders
	{
		get
		{
			return borders;
		}
		set
		{
			borders = value;
		}
	}

	public Widget Child
	{
		get
		{
			return child;
		}
	}

	/// <summary>
	/// A width of -1 means the child's preferred width is used. A child of 80x20 with padding 5
	/// requests 90x30, and width 100 gives 110 wide. With no child, only WidthRequest is set.
	/// </summary>
	public BorderCanvas(Widget child = null, double margin = 0.0, ChildAlignment alignment = ChildAlignment.Left, int width = -1, double padding = 5.0)
	{
		this.padding = padding;
		this.child = child;
		this.alignment = alignment;
		this.margin = margin;
		if (child != null)
		{
			AddChild(child);
			Size preferredSize = child.Surface.GetPreferredSize();
			base.HeightRequest = (int)(preferredSize.Height + padding * 2.0);
			if (width == -1)
			{
				base.WidthRequest = (int)(preferredSize.Width + padding * 2.0);
			}
			else
			{
				base.WidthRequest = width + padding * 2.0;
			}
		}
		else
		{
			base.WidthRequest = width;
		}
	}

	protected override void OnDraw(Context ctx, Rectangle dirtyRect)
	{
		base.OnDraw(ctx, dirtyRect);
		ctx.SetColor(ThemeColors.BorderColor);
		// Each selected edge adds a segment to one path, which is drawn by the single Stroke at
		// the end.
		if ((borders & 1) != 0)
		{
			ctx.MoveTo(new Point(0.0, 0.0));
			ctx.LineTo(new Point(0.0, base.Bounds.Height));
		}
		if ((borders & 2) != 0)
		{
			ctx.MoveTo(new Point(base.Bounds.Width, 0.0));
			ctx.LineTo(new Point(0.0, 0.0));
		}
		if ((borders & 4) != 0)
		{
			ctx.MoveTo(new Point(base.Bounds.Width, base.Bounds.Height));
			ctx.LineTo(new Point(base.Bounds.Width, 0.0));
		}
		if ((borders & 8) != 0)
		{
			ctx.MoveTo(new Point(0.0, base.Bounds.Height));
			ctx.LineTo(new Point(base.Bounds.Width, base.Bounds.Height));
		}
		if (Child != null)
		{
			Size preferredSize = Child.Surface.GetPreferredSize();
			switch (alignment)
			{
			case ChildAlignment.Left:
				// Left uses padding plus margin, while Right uses padding alone. For vertical
				// centring, a height of 30 and a child of 20 give y 5.
				this.PlaceChild(Child, new Rectangle(padding + margin, base.Bounds.Height / 2.0 - preferredSize.Height / 2.0, preferredSize.Width, preferredSize.Height));
				break;
			case ChildAlignment.Center:
				this.PlaceChild(Child, new Rectangle(base.Bounds.Width / 2.0 - preferredSize.Width / 2.0, base.Bounds.Height / 2.0 - preferredSize.Height / 2.0, preferredSize.Width, preferredSize.Height));
				break;
			case ChildAlignment.Right:
				this.PlaceChild(Child, new Rectangle(base.Bounds.Width - padding - preferredSize.Width, base.Bounds.Height / 2.0 - preferredSize.Height / 2.0, preferredSize.Width, preferredSize.Height));
				break;
			}
		}
		ctx.Stroke();
	}
}
