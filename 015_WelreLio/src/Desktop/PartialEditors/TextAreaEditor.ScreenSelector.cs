/*
 * Each screen gets one of these canvases, which shades that screen and lets the user drag out a
 * rectangle to capture. A static active-canvas field shared by every instance decides which screen
 * draws the crosshair and selection; the others are drawn with a flat inactive shade while it is
 * selecting. A press records the anchor point and grabs the pointer, moves update either the
 * selection or the crosshair, and a release either dismisses the selection or hides the overlays.
 * After a release that leaves a non-empty selection, a 100 ms timer captures the region to a
 * temporary file and hands its path to the callback.
 */
using SkiaSharp;
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Controls.BottomRow.IconButton;
using WelreLio.ServiceHelpers.Screenshots;
using WelreLio.Data.Orgs;
using Xwt.Backends;
using Newtonsoft.Json.Linq;
using static WelreLio.Extensions.DrawingExtensions;

namespace WelreLio.Desktop.PartialEditors
{
internal class ScreenSelectionCanvas : Canvas
{
	/// <summary>
	/// Static, so every canvas reads and writes the same slot through ActiveCanvas, and
	/// ResetActiveCanvas clears it for all of them.
	/// </summary>
	private static ScreenSelectionCanvas activeCanvas;
    /// <summary>
    /// This count is only ever incremented, so after the first press IsSelecting stays true and the
    /// anchor point stays fixed.
    /// </summary>
    private int pressCount;
    private bool isPressed;

    /// <summary>
    /// Only X and Y are used, as the drag anchor; UpdateSelection gets a copy, so this field keeps
    /// zero size.
    /// </summary>
    private Rectangle selectionStart;

    public string DeviceName { get; set; }

	public Rectangle Selection { get; set; }

	public Point CursorPosition { get; set; }

	public static void ResetActiveCanvas()
	{
		activeCanvas = null;
	}

	public ScreenSelectionCanvas ActiveCanvas
	{
		get
		{
			return activeCanvas;
		}
		set
		{
			activeCanvas = value;
		}
	}

	public bool SelectionDismissed { get; set; }

    private bool IsSelecting
	{
		get
		{
			return isPressed || pressCount > 0;
		}
	}

	private bool IsOtherCanvasSelecting
	{
		get
		{
			return ActiveCanvas != null && ActiveCanvas != this && ActiveCanvas.IsSelecting;
		}
	}

	public ScreenSelectionCanvas(Screen screen, ScreenshotOverlayWindow window, ScreenshotSession session, Action<string> onCaptured)
	{
		DeviceName = screen.DeviceName;
		base.WidthRequest = screen.Bounds.Width;
		base.HeightRequest = screen.Bounds.Height;
		selectionStart = Rectangle.Zero;
		base.Cursor = CursorType.Crosshair;
		base.ButtonPressed += delegate(object sender, ButtonEventArgs e)
		{
			// Handled is set before the other-canvas check, so a press is consumed even when
			// another screen owns the selection.
			e.Handled = true;
			if (IsOtherCanvasSelecting)
			{
				return;
			}
			// The anchor is taken only on the first press; a later press extends the same
			// selection from the original point.
			if (pressCount == 0)
			{
				selectionStart.X = e.Position.X;
				selectionStart.Y = e.Position.Y;
			}
			isPressed = true;
			PlatformServices.Screens.GrabPointer(this);
			pressCount++;
			session.SelectionStarted();
		};
		base.MouseMoved += delegate(object sender, MouseMovedEventArgs e)
		{
			if (IsOtherCanvasSelecting)
			{
				return;
			}
			if (!base.HasFocus)
			{
				window.Present();
				SetFocus();
			}
			// The first move onto a canvas only takes over active status and redraws the previous
			// canvas so its crosshair disappears; selection and cursor tracking start with the
			// next move.
			if (ActiveCanvas != this)
			{
				if (ActiveCanvas != null)
				{
					ActiveCanvas.QueueDraw();
				}
				ActiveCanvas = this;
			}
			else if (IsSelecting)
			{
				UpdateSelection(e.Position, selectionStart);
			}
			else
			{
				CursorPosition = e.Position;
			}
			QueueDraw();
		};
		base.ButtonReleased += delegate(object sender, ButtonEventArgs e)
		{
			if (IsOtherCanvasSelecting)
			{
				return;
			}
			// When an icon editor panel exists but is not capturing, the release is ignored.
			if (IconEditorPanel.Active != null && !IconEditorPanel.Active.IsCapturing)
			{
				return;
			}
			UpdateSelection(e.Position, selectionStart);
			isPressed = false;
			// An empty selection after clipping on a repeat press closes the overlays and frees
			// the pointer; on the first press it only sets SelectionDismissed and leaves the
			// overlays open.
			if (Selection.IsEmpty)
			{
				if (pressCount > 1)
				{
					session.HideOverlays(true, true);
					PlatformServices.Screens.ReleasePointer(this);
				}
				else
				{
					SelectionDismissed = true;
				}
				return;
			}
			Rectangle captureArea = Selection;
			// Example: with scale 2, screen origin X 1440 and selection X 10, the capture X
			// becomes 2 × 1450 = 2900.
			if (global::WelreLio.Shared.PlatformInfo.IsMac)
			{
				double scale = PlatformServices.Screens.GetBackingScale(window);
				captureArea.X = scale * (screen.Bounds.X + captureArea.X);
				captureArea.Y = scale * (screen.Bounds.Y + captureArea.Y);
				captureArea.Width *= scale;
				captureArea.Height *= scale;
			}
			// The overlays are hidden before the capture and the capture waits 100 ms. Returning
			// false from the timer callback makes it run once.
			session.HideOverlays(true, false);
			PlatformServices.Screens.ReleasePointer(this);
			UiTimer.Run(100, delegate
			{
				string text = PlatformServices.Files.GetTempPath(Decode("%\u001Eöî÷÷ÓÏÁÁ\u0092³¤¶", "!\u0013uÌ]Ò7£"));
				PlatformServices.Screens.CaptureRegion(text, DeviceName, captureArea);
				session.HideOverlays(false, true);
				onCaptured.Invoke(text);
				return false;
			});
		};
	}

	/// <summary>
	/// Adds the first four key characters into a seed, then XORs each character with (seed + 7·i) %
	/// 255.
	/// </summary>
	private static string Decode(string encoded, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = encoded.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}
		return new string(array);
	}

	/// <summary>
	/// Example: anchor (100,80) dragged to (40,50) gives width −60 and height −30, so the selection
	/// becomes X 41, width 59, Y 51, height 29. The result is then clipped to the canvas bounds.
	/// </summary>
	private void UpdateSelection(Point position, Rectangle start)
	{
		start.Width = position.X - start.X;
		start.Height = position.Y - start.Y;
		Rectangle selection = start;
		if (start.Width < 0.0)
		{
			selection.X = start.X + start.Width + 1.0;
			selection.Width = -start.Width - 1.0;
		}
		if (start.Height < 0.0)
		{
			selection.Y = start.Y + start.Height + 1.0;
			selection.Height = -start.Height - 1.0;
		}
		selection = selection.Intersect(base.Bounds);
		Selection = selection;
	}

	protected override void OnDraw(Xwt.Drawing.Context ctx, Rectangle dirtyRect)
	{
		if (IsOtherCanvasSelecting)
		{
			ctx.SetColor(global::WelreLio.Desktop.Theming.ScreenshotColors.InactiveShade);
			ctx.Rectangle(base.Bounds);
			ctx.Fill();
			return;
		}
		ctx.SetColor(global::WelreLio.Desktop.Theming.ScreenshotColors.Shade);
		// With no selection, or on a canvas that is not active, the whole canvas is shaded. The
		// active canvas also draws a crosshair offset by 0.5 so the thin lines sit on pixel
		// centres.
		if (Selection.IsEmpty || ActiveCanvas != this)
		{
			ctx.Rectangle(base.Bounds);
			ctx.Fill();
			if (ActiveCanvas == this)
			{
				ctx.MoveTo(base.Bounds.Left, CursorPosition.Y + 0.5);
				ctx.LineTo(base.Bounds.Right, CursorPosition.Y + 0.5);
				ctx.MoveTo(CursorPosition.X + 0.5, base.Bounds.Top);
				ctx.LineTo(CursorPosition.X + 0.5, base.Bounds.Bottom);
				ctx.SetColor(global::WelreLio.Desktop.Theming.ScreenshotColors.Outline);
				ctx.SetLineWidth(0.5);
				ctx.Stroke();
			}
		}
		else
		{
			// Shade is filled in separate bands around the selection so the selected area stays
			// unshaded, unless SelectionDismissed shades it too.
			Rectangle bounds = base.Bounds;
			bounds.Bottom = Selection.Top;
			ctx.Rectangle(bounds);
			ctx.Fill();
            bounds = base.Bounds;
            bounds.Top = Selection.Bottom;
            ctx.Rectangle(bounds);
            ctx.Fill();
            bounds = Selection;
            bounds.Left = base.Bounds.Left;
            bounds.Right = Selection.Left;
            ctx.Rectangle(bounds);
            ctx.Fill();
            bounds = Selection;
            bounds.Left = base.Bounds.Right;
            bounds.Right = Selection.Right;
            ctx.Rectangle(bounds);
            ctx.Fill();
			if (SelectionDismissed)
			{
				bounds = Selection;
                ctx.Rectangle(bounds);
                ctx.Fill();
			}
			// Inflating by half a pixel puts the 0.5-wide outline just outside the selected
			// pixels.
			Rectangle bounds2 = Selection.Inflate(0.5, 0.5);
            ctx.Rectangle(bounds2);
            ctx.SetColor(global::WelreLio.Desktop.Theming.ScreenshotColors.Outline);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
        }
    }
}
}
