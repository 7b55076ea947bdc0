// Stand-in for the Xwt UI toolkit (headless): the widget base class; keeps the state the code sets and raises its events.
using System;
using System.Collections.Generic;
using Xwt.Drawing;

namespace Xwt
{
	/// <summary>The surface of a widget as the toolkit sees it: its preferred size.</summary>
	public interface IWidgetSurface
	{
		/// <summary>The size the widget asks for (its requests, else its natural size); margins are not included.</summary>
		Size GetPreferredSize (bool useCacheForExpandingObjects = false);
	}

	public class Widget : XwtComponent, IWidgetSurface
	{
		WidgetSpacing margin;
		bool visible = true, sensitive = true, hasFocus;
		Widget content;
		Rectangle bounds;
		Font font;

		internal Widget parent;
		internal WindowFrame ownerWindow;
		internal readonly List<Widget> children = new List<Widget> ();

		public Widget ()
		{
		}

		public string TooltipText { get; set; }
		public Color BackgroundColor { get; set; }
		public Color TextColor { get; set; } = Colors.Black;
		public CursorType Cursor { get; set; } = CursorType.Arrow;
		public double Opacity { get; set; } = 1;
		public bool CanGetFocus { get; set; } = true;
		public bool ExpandHorizontal { get; set; }
		public bool ExpandVertical { get; set; }
		public WidgetPlacement HorizontalPlacement { get; set; }
		public WidgetPlacement VerticalPlacement { get; set; }
		public double WidthRequest { get; set; } = -1;
		public double HeightRequest { get; set; } = -1;
		public double MinWidth { get; set; } = -1;
		public double MinHeight { get; set; } = -1;

		public Font Font {
			get => font ?? parent?.Font ?? Font.SystemFont;
			set => font = value;
		}

		public WidgetSpacing Margin { get => margin; set => margin = value; }
		public double MarginLeft { get => margin.Left; set => margin.Left = value; }
		public double MarginRight { get => margin.Right; set => margin.Right = value; }
		public double MarginTop { get => margin.Top; set => margin.Top = value; }
		public double MarginBottom { get => margin.Bottom; set => margin.Bottom = value; }

		public bool Visible { get => visible; set => visible = value; }

		public virtual bool Sensitive { get => sensitive; set => sensitive = value; }

		public bool HasFocus => hasFocus;

		public Widget Parent => parent;

		/// <summary>The window the widget is in: the one whose content holds it.</summary>
		public WindowFrame ParentWindow {
			get {
				for (var w = this; w != null; w = w.parent)
					if (w.ownerWindow != null)
						return w.ownerWindow;
				return null;
			}
		}

		public IWidgetSurface Surface => this;

		/// <summary>The size the widget was given by the last layout (its preferred size while it has none).</summary>
		public Size Size => bounds.Width > 0 || bounds.Height > 0 ? bounds.Size : PreferredSize ();

		public Rectangle Bounds => new Rectangle (0, 0, Size.Width, Size.Height);

		/// <summary>Position and size inside the window.</summary>
		public Rectangle WindowBounds {
			get {
				double x = 0, y = 0;
				for (var w = this; w != null; w = w.parent) {
					x += w.bounds.X;
					y += w.bounds.Y;
				}
				return new Rectangle (new Point (x, y), Size);
			}
		}

		public Rectangle ScreenBounds {
			get {
				var p = ConvertToScreenCoordinates (Point.Zero);
				return new Rectangle (p, Size);
			}
		}

		public Point ConvertToScreenCoordinates (Point widgetCoordinates)
		{
			var r = WindowBounds;
			var win = ParentWindow;
			return new Point (widgetCoordinates.X + r.X + (win?.X ?? 0), widgetCoordinates.Y + r.Y + (win?.Y ?? 0));
		}

		/// <summary>Places the widget at the given rectangle of its parent, raises BoundsChanged when it moved or resized, and lays out its children.</summary>
		internal void SetAllocation (Rectangle r)
		{
			if (bounds == r)
				return;
			bounds = r;
			OnBoundsChanged ();
			BoundsChanged?.Invoke (this, EventArgs.Empty);
			OnReallocate ();
		}

		protected Widget Content {
			get => content;
			set {
				if (content != null)
					UnregisterChild (content);
				content = value;
				if (value != null)
					RegisterChild (value);
			}
		}

		internal void RegisterChild (Widget w)
		{
			if (w == null || w.parent == this)
				return;
			w.parent?.UnregisterChild (w);
			w.parent = this;
			children.Add (w);
		}

		internal void UnregisterChild (Widget w)
		{
			if (w == null || w.parent != this)
				return;
			children.Remove (w);
			w.parent = null;
		}

		/// <summary>Gives the widget the focus of its window (the previous one loses it), raising GotFocus / LostFocus.</summary>
		public void SetFocus ()
		{
			if (!CanGetFocus || hasFocus)
				return;
			var window = ParentWindow;
			if (window != null)
				window.MoveFocusTo (this);
			else
				SetHasFocus (true);
		}

		internal void SetHasFocus (bool value)
		{
			if (hasFocus == value)
				return;
			hasFocus = value;
			if (value) {
				OnGotFocus (EventArgs.Empty);
				GotFocus?.Invoke (this, EventArgs.Empty);
			} else {
				OnLostFocus (EventArgs.Empty);
				LostFocus?.Invoke (this, EventArgs.Empty);
			}
		}

		// Layout

		Size IWidgetSurface.GetPreferredSize (bool useCacheForExpandingObjects) => PreferredSize ();

		/// <summary>The requested size, else the natural size, at least the minimum; nothing when hidden.</summary>
		internal Size PreferredSize ()
		{
			if (!visible)
				return Size.Zero;
			var s = NaturalSize ();
			return new Size (WidthRequest >= 0 ? WidthRequest : Math.Max (s.Width, MinWidth), HeightRequest >= 0 ? HeightRequest : Math.Max (s.Height, MinHeight));
		}

		internal Size PreferredSizeWithMargin ()
		{
			var s = PreferredSize ();
			return visible ? new Size (s.Width + margin.HorizontalSpacing, s.Height + margin.VerticalSpacing) : s;
		}

		/// <summary>The size the widget's own content needs.</summary>
		internal virtual Size NaturalSize () => content?.PreferredSizeWithMargin () ?? Size.Zero;

		/// <summary>Lays the content out over the whole widget.</summary>
		protected virtual void OnReallocate ()
		{
			if (content != null) {
				var s = Size;
				var m = content.Margin;
				content.SetAllocation (new Rectangle (m.Left, m.Top, Math.Max (0, s.Width - m.HorizontalSpacing), Math.Max (0, s.Height - m.VerticalSpacing)));
			}
		}

		protected virtual void OnBoundsChanged ()
		{
		}

		// Events. No user acts here: they are raised when the code's own calls change the state they report.

		public event EventHandler<ButtonEventArgs> ButtonPressed;
		public event EventHandler<ButtonEventArgs> ButtonReleased;
		public event EventHandler<MouseMovedEventArgs> MouseMoved;
		public event EventHandler MouseEntered;
		public event EventHandler MouseExited;
		public event EventHandler<KeyEventArgs> KeyPressed;
		public event EventHandler GotFocus;
		public event EventHandler LostFocus;
		public event EventHandler BoundsChanged;

		protected virtual void OnButtonPressed (ButtonEventArgs args) => ButtonPressed?.Invoke (this, args);
		protected virtual void OnButtonReleased (ButtonEventArgs args) => ButtonReleased?.Invoke (this, args);
		protected virtual void OnMouseMoved (MouseMovedEventArgs args) => MouseMoved?.Invoke (this, args);
		protected virtual void OnMouseExited (EventArgs args) => MouseExited?.Invoke (this, args);
		protected virtual void OnGotFocus (EventArgs args)
		{
		}
		protected virtual void OnLostFocus (EventArgs args)
		{
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing) {
				foreach (var c in children.ToArray ())
					c.Dispose ();
				parent?.UnregisterChild (this);
			}
			base.Dispose (disposing);
		}
	}
}
