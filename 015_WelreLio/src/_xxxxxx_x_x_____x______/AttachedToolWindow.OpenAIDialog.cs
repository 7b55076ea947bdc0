/*
 * Keeps a borderless window pinned at a fixed offset from the window that hosts the given content
 * widget, drawing through a canvas container that holds the content. The parent setter wires the
 * parent's move, hide, show and close events so the tool window follows it. A 100 ms timer started
 * in the constructor hides the window while the mouse is over it, the parent is minimized or a
 * helper check on the content fails, and shows it otherwise. Sizes are kept twice: the requested
 * size for layout and drawing, and a window size of at least 200.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxx_x_x_____x______;

/// <summary>
/// Borderless window that stays attached to its owner window, following its
/// position and visibility.
/// </summary>
public class AttachedToolWindow : _xxxx__xxxx_x__xx__xxx__ {
	private Widget contentWidget;
	private double _leftDiffToRelative;
	private double _topDiffToRelative;
	private double _base_Width;
	private double _base_Height;
	private double _widthRelative;
	private double heightRelative;
	private bool isMouseOverToolWindow;
	private readonly _xx__x_xxx_x_xxxx__xxxxx canvasContainer;
	private Window _parentWindow;

	/// <summary>
	/// Replacing the parent moves all four event subscriptions from the old window to the new one;
	/// the equality check stops the same window being subscribed twice, and null only unsubscribes.
	/// </summary>
	public Window parentWindow {
		get => _parentWindow;
		private set {
			if (_parentWindow == value)
				return;
			if (_parentWindow != null) {
				_parentWindow.BoundsChanged -= _parentWindow__BoundsChanged;
				_parentWindow.Hidden -= _parentWindow__Hidden;
				_parentWindow.Shown -= _parentWindowOnShown;
				_parentWindow.Closed -= _parentWindowOnClosed;
			}

			_parentWindow = value;
			if (_parentWindow != null) {
				_parentWindow.BoundsChanged += _parentWindow__BoundsChanged;
				_parentWindow.Hidden += _parentWindow__Hidden;
				_parentWindow.Shown += _parentWindowOnShown;
				_parentWindow.Closed += _parentWindowOnClosed;
			}
		}
	}
	public Point parentOffset {
		get => new(_leftDiffToRelative, _topDiffToRelative);
		set {
			_leftDiffToRelative = value.X; _topDiffToRelative = value.Y;
			UpdatePosition ();
		}
	}

	public AttachedToolWindow (Widget content, double rdDiffFromRight, double relativeHeight) : base (
		content)
	{
		___xxxx_x_x_xx__x_____x.Platform.___xxxxx_______xxxxxxx_(this);

		Decorated = false;
		Resizable = false;
		ShowInTaskbar = false;
		Padding = 0;
		BackgroundColor = Colors.Transparent;
		CanBecomeKey = false;

		// Runs before canvasContainer exists, which is why SetContentBounds guards the container;
		// here it only sizes the window.
		SetContentBounds(rdDiffFromRight, relativeHeight);
		Padding = 0;

		canvasContainer = new _xx__x_xxx_x_xxxx__xxxxx(DrawCanvas);
		base.Content = canvasContainer;

		Closed += ThisOnClosed;

		parentWindow = (Window)content.ParentWindow;
		UpdatePosition ();
		Show ();
		// background process to auto hide/show. 
		Xwt.Application.TimeoutInvoke (
			100,
			() => {
				// Returning false stops the timer once the window is disposed; returning true
				// below keeps it polling.
				if (this.IsDisposed)
					return false;

				if (parentWindow != null) {
					var show = !isMouseOverToolWindow && parentWindow.WindowState != WindowState.Minimized &&
					           ____xx___x_x__xxxxx_xx__.__x_x__x___x_xxxx___x_x (content);

					if (show && !this.Visible)
						Show ();
					else if (!show && this.Visible)
						Hide ();
				}

				return true;
			});

		__xx__xxxx__x___xx____x_._xx_xx__x____xx__x__x__x += SetMouseOver;
		__xx__xxxx__x___xx____x_.__xx______xx__xx_____xxx += ClearMouseOver;
	}

	private void SetMouseOver (object sender, EventArgs e)
	{
		isMouseOverToolWindow = true;
	}

	private void ClearMouseOver (object sender, EventArgs e)
	{
		isMouseOverToolWindow = false;
	}

	public override bool _xx__x_x____x_x_x__x_x__ => false;
	protected override bool _xx_x__xxx_x___xxx__x_xx => true;
	public override bool ___xx_xx__xxx_xxxxxx_xx_ => false;

	/// <summary>
	/// Clearing the parent first detaches its handlers, so a closed window is no longer moved or
	/// shown by it.
	/// </summary>
	private void ThisOnClosed (object? sender, EventArgs e)
	{
		parentWindow = null;
		Dispose ();
	}

	protected override void Dispose (bool disposing)
	{
		base.Dispose (disposing);
		// Detached here so these handlers stop setting state on a disposed window.
		__xx__xxxx__x___xx____x_._xx_xx__x____xx__x__x__x -= SetMouseOver;
		__xx__xxxx__x___xx____x_.__xx______xx__xx_____xxx -= ClearMouseOver;
	}

	/// <summary>
	/// Draws the canvas that hosts the content.
	/// </summary>
	/// <param name="context">The Xwt Drawing Context</param>
	/// <param name="rdOuterBounds">The Xwt Drawing Bounds</param>
	/// <param name="rdPromise">The bounds to draw in</param>
	private void DrawCanvas (Context context, Rectangle rdOuterBounds, Rectangle rdPromise)
	{
		// Draws in the requested size, not the window size, inset by half a pixel so one-pixel
		// strokes fall on pixel centres: a 300 by 120 request at the origin becomes 0.5, 0.5, 299,
		// 119.
		rdPromise.Width = _widthRelative;
		rdPromise.Height = heightRelative;
		rdPromise.X += 0.5;
		rdPromise.Y += 0.5;
		rdPromise.Width -= 1;
		rdPromise.Height -= 1;

		DrawContent (context, rdPromise);
	}

	/// <summary>
	/// Allows derived types to add custom drawing to the tool window.
	/// </summary>
	/// <param name="context">The Xwt Drawing Context</param>
	/// <param name="bounds">The Xwt Drawing Bounds</param>
	protected virtual void DrawContent (Context context, Rectangle bounds)
	{
	}

	public new Rectangle ScreenBounds {
		// Reports the requested size rather than the real window size: a 150 wide request gives a
		// 200 wide window but a Width of 150 here.
		get => base.ScreenBounds with { Width = _widthRelative, Height = heightRelative };
		set => base.ScreenBounds = value;
	}

	public void SetContentBounds(double widthRelative, double heightRelative)
	{
		_widthRelative = widthRelative;
		this.heightRelative = heightRelative;
		if (contentWidget != null && canvasContainer != null)
			____xx___x_x__xxxxx_xx__._x_x_xxx__x_xxx__xxx_(canvasContainer, contentWidget, new Rectangle(0, 0, _widthRelative, this.heightRelative));

		// The window never drops below 200 either way: 150 gives 200, 320 gives 320. A request
		// below 200 always differs from the stored clamped value, so it resets the same size
		// again.
		if (widthRelative != _base_Width) {
			_base_Width = Math.Max(200, widthRelative);
			Width = _base_Width;
		}

		if (heightRelative != _base_Height) {
			_base_Height = Math.Max(200, heightRelative);
			Height = _base_Height;
		}

		canvasContainer?.QueueDraw();
	}

	public new Widget Content {
		get => contentWidget;
		set {
			// The old widget is removed only if the container still holds it; the new one is
			// placed at the top left at the requested size.
			if (contentWidget != null && canvasContainer.Children.Contains(contentWidget))
				canvasContainer.RemoveChild(contentWidget);

			contentWidget = value;
			if (contentWidget != null)
				canvasContainer.AddChild(contentWidget, new Rectangle(0, 0, _widthRelative, heightRelative));
		}
	}

	#region magic utility

	private void _parentWindow__BoundsChanged (object sender, EventArgs e)
	{
		UpdatePosition ();
	}

	private void _parentWindow__Hidden (object sender, EventArgs e)
	{
		this.Hide ();
	}

	private void _parentWindowOnShown (object sender, EventArgs e)
	{
		this.Show ();
	}

	private void _parentWindowOnClosed (object sender, EventArgs e)
	{
		// Closing raises this window's Closed event, so ThisOnClosed then detaches the parent and
		// disposes.
		this.Close ();
	}

	private void UpdatePosition ()
	{
		var bounds = ___xxxx_x_x_xx__x_____x.Platform.GetWindowRect (_parentWindow, false);
		// Uses the parent's rectangle plus parentOffset and the clamped window size, not the
		// requested one.
		___xxxx_x_x_xx__x_____x.Platform._x___x_xx_x_x__x_x_x__ 
			(this, new Rectangle(bounds.X + _leftDiffToRelative, bounds.Y + _topDiffToRelative, _base_Width, _base_Height));
	}
	#endregion
}
