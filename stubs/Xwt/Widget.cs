// Stand-in for the Xwt UI toolkit (headless): the widget base class; keeps the state the code sets and raises its events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xwt.Drawing;

namespace Xwt
{
	public enum SizeConstraintKind { Unconstrained, Constrained }

	public struct SizeConstraint
	{
		public static readonly SizeConstraint Unconstrained = new SizeConstraint ();

		public double AvailableSize { get; private set; }
		public bool IsConstrained { get; private set; }

		public static SizeConstraint WithSize (double size) => new SizeConstraint { AvailableSize = size, IsConstrained = true };

		public static implicit operator SizeConstraint (double size) => WithSize (size);
	}

	/// <summary>The surface of a widget as the toolkit sees it: preferred size and re-layout.</summary>
	public interface IWidgetSurface
	{
		Size GetPreferredSize (bool includeMargin = false);
		Size GetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint, bool includeMargin = false);
		void Reallocate ();
		Toolkit ToolkitEngine { get; }
		IEnumerable<Widget> Children { get; }
		object NativeWidget { get; }
	}

	public class Widget : XwtComponent, IWidgetSurface
	{
		WidgetSpacing margin;
		double widthRequest = -1, heightRequest = -1, minWidth = -1, minHeight = -1;
		bool visible = true, sensitive = true, hasFocus;
		Widget content;
		Rectangle bounds;
		Font font;

		internal Widget parent;
		internal readonly List<Widget> children = new List<Widget> ();

		public Widget ()
		{
		}

		public string Name { get; set; }
		public string TooltipText { get; set; }
		public Color BackgroundColor { get; set; }
		public Color TextColor { get; set; } = Colors.Black;
		public CursorType Cursor { get; set; } = CursorType.Arrow;
		public double Opacity { get; set; } = 1;
		public string Style { get; set; }
		public bool CanGetFocus { get; set; } = true;
		public bool ExpandHorizontal { get; set; }
		public bool ExpandVertical { get; set; }
		public WidgetPlacement HorizontalPlacement { get; set; }
		public WidgetPlacement VerticalPlacement { get; set; }

		public Font Font {
			get => font ?? parent?.Font ?? Font.SystemFont;
			set => font = value;
		}

		public WidgetSpacing Margin {
			get => margin;
			set { margin = value; OnPreferredSizeChanged (); }
		}

		public double MarginLeft { get => margin.Left; set { margin.Left = value; OnPreferredSizeChanged (); } }
		public double MarginRight { get => margin.Right; set { margin.Right = value; OnPreferredSizeChanged (); } }
		public double MarginTop { get => margin.Top; set { margin.Top = value; OnPreferredSizeChanged (); } }
		public double MarginBottom { get => margin.Bottom; set { margin.Bottom = value; OnPreferredSizeChanged (); } }

		public double WidthRequest { get => widthRequest; set { widthRequest = value; OnPreferredSizeChanged (); } }
		public double HeightRequest { get => heightRequest; set { heightRequest = value; OnPreferredSizeChanged (); } }
		public double MinWidth { get => minWidth; set { minWidth = value; OnPreferredSizeChanged (); } }
		public double MinHeight { get => minHeight; set { minHeight = value; OnPreferredSizeChanged (); } }

		public bool Visible {
			get => visible;
			set {
				if (visible == value)
					return;
				visible = value;
				OnPreferredSizeChanged ();
			}
		}

		public virtual bool Sensitive { get => sensitive; set => sensitive = value; }

		public bool HasFocus => hasFocus;

		public Widget Parent => parent;

		public WindowFrame ParentWindow {
			get {
				for (var w = this; w != null; w = w.parent)
					if (w.ownerWindow != null)
						return w.ownerWindow;
				return null;
			}
		}

		internal WindowFrame ownerWindow;

		public IWidgetSurface Surface => this;

		/// <summary>The size the widget was given by the last layout (its request when none was made).</summary>
		public Size Size => bounds.Width > 0 || bounds.Height > 0 ? bounds.Size : ((IWidgetSurface)this).GetPreferredSize ();

		/// <summary>Position and size inside the parent.</summary>
		public Rectangle Bounds => new Rectangle (0, 0, Size.Width, Size.Height);

		public Rectangle ScreenBounds {
			get {
				var p = ConvertToScreenCoordinates (Point.Zero);
				var s = Size;
				return new Rectangle (p.X, p.Y, s.Width, s.Height);
			}
		}

		internal Rectangle Allocation => bounds;

		/// <summary>Position and size inside the parent widget.</summary>
		public Rectangle ParentBounds => bounds;

		/// <summary>Position and size inside the window.</summary>
		public Rectangle WindowBounds => new Rectangle (ConvertToWindowCoordinates (Point.Zero), Size);

		/// <summary>Places the widget at the given rectangle of its parent and raises BoundsChanged when it moved or resized.</summary>
		internal void SetAllocation (Rectangle r)
		{
			if (bounds == r)
				return;
			bounds = r;
			OnBoundsChanged ();
			BoundsChanged?.Invoke (this, EventArgs.Empty);
			OnReallocate ();
		}

		public Point ConvertToScreenCoordinates (Point widgetCoordinates)
		{
			double x = widgetCoordinates.X, y = widgetCoordinates.Y;
			for (var w = this; w != null; w = w.parent) {
				x += w.bounds.X;
				y += w.bounds.Y;
				var win = w.ownerWindow;
				if (win != null) {
					x += win.X;
					y += win.Y;
				}
			}
			return new Point (x, y);
		}

		public Point ConvertToParentCoordinates (Point widgetCoordinates) => new Point (widgetCoordinates.X + bounds.X, widgetCoordinates.Y + bounds.Y);
		public Point ConvertToWindowCoordinates (Point widgetCoordinates)
		{
			double x = widgetCoordinates.X, y = widgetCoordinates.Y;
			for (var w = this; w != null; w = w.parent) {
				x += w.bounds.X;
				y += w.bounds.Y;
			}
			return new Point (x, y);
		}

		protected Widget Content {
			get => content;
			set {
				if (content != null)
					UnregisterChild (content);
				content = value;
				if (value != null)
					RegisterChild (value);
				OnPreferredSizeChanged ();
			}
		}

		protected void RegisterChild (Widget w)
		{
			if (w == null || w.parent == this)
				return;
			w.parent?.UnregisterChild (w);
			w.parent = this;
			children.Add (w);
		}

		protected void UnregisterChild (Widget w)
		{
			if (w == null || w.parent != this)
				return;
			children.Remove (w);
			w.parent = null;
		}

		public void Show () => Visible = true;
		public void Hide () => Visible = false;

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

		public void QueueForReallocate ()
		{
			OnReallocate ();
		}

		public void SetDragSource (params string[] types)
		{
		}

		public void SetDragSource (params TransferDataType[] types)
		{
		}

		public void SetDragSource (DragDropAction dragAction, params TransferDataType[] types)
		{
		}

		public void SetDragDropTarget (params TransferDataType[] types)
		{
		}

		public void SetDragDropTarget (DragDropAction dragAction, params TransferDataType[] types)
		{
		}

		public void SetDragDropTarget (params string[] types)
		{
		}

		public DragOperation CreateDragOperation () => new DragOperation (this);

		// IWidgetSurface

		Size IWidgetSurface.GetPreferredSize (bool includeMargin) => ((IWidgetSurface)this).GetPreferredSize (SizeConstraint.Unconstrained, SizeConstraint.Unconstrained, includeMargin);

		Size IWidgetSurface.GetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint, bool includeMargin)
		{
			if (!visible)
				return Size.Zero;
			var s = OnGetPreferredSize (widthConstraint, heightConstraint);
			double w = widthRequest >= 0 ? widthRequest : Math.Max (s.Width, minWidth);
			double h = heightRequest >= 0 ? heightRequest : Math.Max (s.Height, minHeight);
			if (includeMargin) {
				w += margin.HorizontalSpacing;
				h += margin.VerticalSpacing;
			}
			return new Size (w, h);
		}

		void IWidgetSurface.Reallocate () => OnReallocate ();

		Toolkit IWidgetSurface.ToolkitEngine => Toolkit.CurrentEngine;

		IEnumerable<Widget> IWidgetSurface.Children => children;

		object IWidgetSurface.NativeWidget => Toolkit.CurrentEngine.GetNativeWidget (this);

		/// <summary>Natural size of the widget without requests: its content's, or nothing.</summary>
		protected virtual Size OnGetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint)
		{
			if (content != null)
				return ((IWidgetSurface)content).GetPreferredSize (widthConstraint, heightConstraint, true);
			return Size.Zero;
		}

		protected virtual void OnPreferredSizeChanged ()
		{
		}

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

		// Events. Raise* methods are how the (absent) user's input reaches a widget: the code or a host may call them.

		public event EventHandler<ButtonEventArgs> ButtonPressed;
		public event EventHandler<ButtonEventArgs> ButtonReleased;
		public event EventHandler<MouseMovedEventArgs> MouseMoved;
		public event EventHandler<MouseScrolledEventArgs> MouseScrolled;
		public event EventHandler MouseEntered;
		public event EventHandler MouseExited;
		public event EventHandler<KeyEventArgs> KeyPressed;
		public event EventHandler<KeyEventArgs> KeyReleased;
		public event EventHandler<KeyEventArgs> PreviewKeyPressed;
		public event EventHandler<TextInputEventArgs> TextInput;
		public event EventHandler<TextInputEventArgs> PreviewTextInput;
		public event EventHandler GotFocus;
		public event EventHandler LostFocus;
		public event EventHandler BoundsChanged;
		public event EventHandler<DragOverCheckEventArgs> DragOverCheck;
		public event EventHandler<DragOverEventArgs> DragOver;
		public event EventHandler<DragCheckEventArgs> DragDropCheck;
		public event EventHandler<DragEventArgs> DragDrop;
		public event EventHandler DragLeave;
		public event EventHandler<DragStartedEventArgs> DragStarted;

		protected virtual void OnButtonPressed (ButtonEventArgs args) => ButtonPressed?.Invoke (this, args);
		protected virtual void OnButtonReleased (ButtonEventArgs args) => ButtonReleased?.Invoke (this, args);
		protected virtual void OnMouseMoved (MouseMovedEventArgs args) => MouseMoved?.Invoke (this, args);
		protected virtual void OnMouseScrolled (MouseScrolledEventArgs args) => MouseScrolled?.Invoke (this, args);
		protected virtual void OnMouseEntered (EventArgs args) => MouseEntered?.Invoke (this, args);
		protected virtual void OnMouseExited (EventArgs args) => MouseExited?.Invoke (this, args);
		protected virtual void OnKeyPressed (KeyEventArgs args) => KeyPressed?.Invoke (this, args);
		protected virtual void OnKeyReleased (KeyEventArgs args) => KeyReleased?.Invoke (this, args);
		protected virtual void OnPreviewKeyPressed (KeyEventArgs args) => PreviewKeyPressed?.Invoke (this, args);
		protected virtual void OnTextInput (TextInputEventArgs args) => TextInput?.Invoke (this, args);
		protected virtual void OnPreviewTextInput (TextInputEventArgs args) => PreviewTextInput?.Invoke (this, args);
		protected virtual void OnGotFocus (EventArgs args)
		{
		}
		protected virtual void OnLostFocus (EventArgs args)
		{
		}
		protected virtual void OnDragOverCheck (DragOverCheckEventArgs args) => DragOverCheck?.Invoke (this, args);
		protected virtual void OnDragOver (DragOverEventArgs args) => DragOver?.Invoke (this, args);
		protected virtual void OnDragDropCheck (DragCheckEventArgs args) => DragDropCheck?.Invoke (this, args);
		protected virtual void OnDragDrop (DragEventArgs args) => DragDrop?.Invoke (this, args);
		protected virtual void OnDragLeave (EventArgs args) => DragLeave?.Invoke (this, args);
		protected virtual void OnDragStarted (DragStartedEventArgs args) => DragStarted?.Invoke (this, args);

		public void RaiseButtonPressed (ButtonEventArgs args) { if (sensitive) OnButtonPressed (args); }
		public void RaiseButtonReleased (ButtonEventArgs args) { if (sensitive) OnButtonReleased (args); }
		public void RaiseMouseMoved (MouseMovedEventArgs args) => OnMouseMoved (args);
		public void RaiseMouseEntered () => OnMouseEntered (EventArgs.Empty);
		public void RaiseMouseExited () => OnMouseExited (EventArgs.Empty);

		/// <summary>Delivers a key: preview first, then the key itself unless the preview handled it.</summary>
		public void RaiseKeyPressed (KeyEventArgs args)
		{
			if (!sensitive)
				return;
			OnPreviewKeyPressed (args);
			if (!args.Handled)
				OnKeyPressed (args);
		}

		public void RaiseKeyReleased (KeyEventArgs args) { if (sensitive) OnKeyReleased (args); }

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
