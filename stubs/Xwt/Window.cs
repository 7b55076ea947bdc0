// Stand-in for the Xwt UI toolkit (headless): windows keep their bounds, content and state; Show/Close raise their events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xwt
{
	public class WindowFrame : XwtComponent
	{
		static readonly List<WindowFrame> open = new List<WindowFrame> ();

		Rectangle bounds = new Rectangle (0, 0, 400, 300);
		bool visible, disposed;
		WindowState state;
		string title = string.Empty;
		Widget focused;

		public WindowFrame ()
		{
		}

		/// <summary>The windows shown and not yet closed, in the order they were shown.</summary>
		public static IReadOnlyList<WindowFrame> OpenWindows => open;

		public string Title { get => title; set => title = value ?? string.Empty; }
		public bool Decorated { get; set; } = true;
		public bool ShowInTaskbar { get; set; } = true;
		public bool Resizable { get; set; } = true;
		public bool Sensitive { get; set; } = true;
		public bool Topmost { get; set; }
		public double Opacity { get; set; } = 1;
		public bool HasFocus => visible && Desktop.ActiveWindow == this;

		public WindowState WindowState {
			get => state;
			set {
				if (state == value)
					return;
				state = value;
				StateChanged?.Invoke (this, EventArgs.Empty);
			}
		}

		public Rectangle Bounds {
			get => bounds;
			set {
				if (value.Width < 0) value.Width = 0;
				if (value.Height < 0) value.Height = 0;
				var old = bounds;
				bounds = value;
				if (old.Location != value.Location)
					Moved?.Invoke (this, EventArgs.Empty);
				if (old.Size != value.Size) {
					OnBoundsChanged (new BoundsChangedEventArgs { Bounds = value });
					Resized?.Invoke (this, EventArgs.Empty);
				}
			}
		}

		public Rectangle ScreenBounds { get => Bounds; set => Bounds = value; }
		public Point Location { get => bounds.Location; set => Bounds = new Rectangle (value, bounds.Size); }
		public Size Size { get => bounds.Size; set => Bounds = new Rectangle (bounds.Location, value); }
		public double X { get => bounds.X; set => Location = new Point (value, bounds.Y); }
		public double Y { get => bounds.Y; set => Location = new Point (bounds.X, value); }
		public double Width { get => bounds.Width; set => Size = new Size (value, bounds.Height); }
		public double Height { get => bounds.Height; set => Size = new Size (bounds.Width, value); }

		public Screen Screen => Desktop.GetScreenAtLocation (bounds.Center) ?? Desktop.PrimaryScreen;

		public bool Visible {
			get => visible;
			set {
				if (value)
					Show ();
				else
					Hide ();
			}
		}

		public void Show ()
		{
			if (disposed)
				throw new ObjectDisposedException (GetType ().Name);
			if (visible)
				return;
			visible = true;
			lock (open)
				open.Add (this);
			bool wasKey = Desktop.ActiveWindow == this;
			Desktop.SetActiveWindow (this);
			OnShown ();
			Shown?.Invoke (this, EventArgs.Empty);
			if (!wasKey)
				OnBecomeKey ();
		}

		public void Hide ()
		{
			if (!visible)
				return;
			visible = false;
			lock (open)
				open.Remove (this);
			Desktop.WindowGone (this);
			OnHidden ();
			Hidden?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>Brings the window to front and makes it the active one.</summary>
		public void Present ()
		{
			if (!visible)
				Show ();
			bool wasKey = Desktop.ActiveWindow == this;
			Desktop.SetActiveWindow (this);
			if (!wasKey)
				OnBecomeKey ();
		}

		/// <summary>Asks to close: returns false when a CloseRequested handler (or OnCloseRequested) refuses.</summary>
		public bool Close ()
		{
			if (disposed)
				return true;
			if (!OnCloseRequested ())
				return false;
			var args = new CloseRequestedEventArgs ();
			CloseRequested?.Invoke (this, args);
			if (!args.AllowClose)
				return false;
			Hide ();
			OnClosed ();
			Closed?.Invoke (this, EventArgs.Empty);
			return true;
		}

		internal void MoveFocusTo (Widget w)
		{
			if (focused == w)
				return;
			var old = focused;
			focused = w;
			old?.SetHasFocus (false);
			w?.SetHasFocus (true);
		}

		protected virtual bool OnCloseRequested () => true;
		protected virtual void OnClosed ()
		{
		}
		protected virtual void OnShown ()
		{
		}
		protected virtual void OnHidden ()
		{
		}
		/// <summary>The window became the one that takes the keyboard (shown or brought to front while another was).</summary>
		protected virtual void OnBecomeKey ()
		{
		}
		/// <summary>The window became the application's main window; the windows' own OnBecomeKey calls it.</summary>
		protected virtual void OnBecomeMain ()
		{
		}
		protected virtual void OnBoundsChanged (BoundsChangedEventArgs a)
		{
			BoundsChanged?.Invoke (this, a);
		}

		public event EventHandler<CloseRequestedEventArgs> CloseRequested;
		public event EventHandler Closed;
		public event EventHandler Shown;
		public event EventHandler Hidden;
		public event EventHandler Moved;
		public event EventHandler Resized;
		public event EventHandler StateChanged;
		public event EventHandler BoundsChanged;

		protected override void Dispose (bool disposing)
		{
			if (disposed)
				return;
			if (visible)
				Hide ();
			disposed = true;
			base.Dispose (disposing);
		}
	}

	public class BoundsChangedEventArgs : EventArgs
	{
		public Rectangle Bounds { get; set; }
	}

	public class Window : WindowFrame
	{
		Widget content;
		WidgetSpacing padding = new WidgetSpacing (12, 12, 12, 12);

		public Window ()
		{
		}

		/// <summary>What the platform engine made for the window.</summary>
		public object WindowBackend => Toolkit.GetBackend (this);

		public Widget Content {
			get => content;
			set {
				if (content != null)
					content.ownerWindow = null;
				content = value;
				if (content != null) {
					content.ownerWindow = this;
					LayoutContent ();
				}
			}
		}

		public WidgetSpacing Padding { get => padding; set { padding = value; LayoutContent (); } }

		protected override void OnBoundsChanged (BoundsChangedEventArgs a)
		{
			LayoutContent ();
			base.OnBoundsChanged (a);
		}

		/// <summary>Gives the content the window's size less the padding.</summary>
		void LayoutContent ()
		{
			if (content == null)
				return;
			var m = content.Margin;
			content.SetAllocation (new Rectangle (padding.Left + m.Left, padding.Top + m.Top,
				Math.Max (0, Width - padding.HorizontalSpacing - m.HorizontalSpacing),
				Math.Max (0, Height - padding.VerticalSpacing - m.VerticalSpacing)));
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing)
				content?.Dispose ();
			base.Dispose (disposing);
		}
	}

	/// <summary>A button of a dialog.</summary>
	public class DialogButton : Button
	{
		public DialogButton (string label) : base (label)
		{
		}
	}

	public class Command : IEquatable<Command>
	{
		public Command (string id, string label)
		{
			Id = id;
			Label = label;
		}

		public string Id { get; }
		public string Label { get; }

		public static readonly Command Ok = new Command ("Ok", "OK");

		public bool Equals (Command other) => other is object && other.Id == Id;
		public override bool Equals (object obj) => Equals (obj as Command);
		public override int GetHashCode () => Id?.GetHashCode () ?? 0;
		public override string ToString () => Id;
	}
}
