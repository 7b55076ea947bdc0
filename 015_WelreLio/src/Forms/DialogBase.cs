/*
 * Base window for dialogs: a subclass fills Content and optionally defaultButton, rightButtons and
 * leftButtons, then ShowModal or ShowNonModal builds the frame, positions the window and hands it
 * to App.WindowManager. ShowModal blocks in RunModal and then returns whatever a subclass stored
 * in result. Closing ends any modal run, releases resources and disposes the dialog, so an
 * instance cannot be shown again after it closes. The isModal flag, set just before the window is
 * shown, tells OnClosed and Dispose whether EndModal is still owed.
 */
namespace WelreLio.Forms;

using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Sys.Logging;

public class DialogBase : BaseWindow {
	private readonly static ILogger Logger = LogManager.GetLogger(nameof(DialogBase));

	private bool isModal;
	private const double MinButtonWidth = 75d;
	private Widget? frameContent;
	private Widget? content;
	protected string? result;
	protected Button? defaultButton;
	protected Action okAction;
	protected Button? alternateButton;
	protected List<Button> rightButtons = [];
	protected List<Button> leftButtons = [];

	public DialogBase()
	{
		// Registration happens at construction, before any Show call.
		App.WindowManager.Register(this);
		ShowInTaskbar = false;
		Resizable = false;
		// Escape goes through Close, so OnClosed still ends the modal run and disposes the dialog.
		EscapeAction = () => {
			Close();
		};
	}

	public string? ShowModal(Window? parent) {
		// A disposed dialog is not shown, and ShowModal then returns null.
		if (CheckDisposed() != null) {
			return null;
		}
		PrepareToShow(parent);
		isModal = true;
		// Only a parentless modal dialog appears in the taskbar; all others keep the constructor's
		// setting.
		if (parent == null) {
			ShowInTaskbar = true;
		}
		App.WindowManager.RunModal(this, parent);
		// This is read after RunModal returns, so it holds what a subclass set before closing, or
		// null if nothing was set.
		return result;
	}

	public void ShowNonModal(Window? parent) {
		if (CheckDisposed() != null) {
			return;
		}
		PrepareToShow(parent);
		isModal = false;
		// The non-modal path passes the parent's content widget rather than the parent window.
		App.WindowManager.Show(this, parent == null ? null : parent.Content);
	}

	private void PrepareToShow(Window? parent) {
		// The frame is built before positioning so the content is already in place when
		// PositionWindow measures it.
		BuildFrame();
		if (App.WindowManager.NeedsActivation(parent)) {
			App.WindowManager.Activate(parent);
		}
		PositionWindow(parent);
		AfterPrepare();
	}

	private void BuildFrame() {
		// Left buttons alone do not create a button row; in that case the content becomes the
		// window content unchanged.
		if (defaultButton != null || rightButtons.Count > 0) {
			frameContent = new VBox();
			var frameBox = (VBox)frameContent;
			frameBox.PackStart(content, expand: true);

			var buttonRow = new HBox { ExpandHorizontal = true };
			var rightBox = new HBox { HorizontalPlacement = WidgetPlacement.End, Margin = 5 };
			var leftBox = new HBox { HorizontalPlacement = WidgetPlacement.Start, Margin = 5 };
			buttonRow.PackStart(leftBox);
			// The expanding empty box between the two groups pushes the left buttons to the start
			// and the right buttons to the end.
			buttonRow.PackStart(new HBox(), expand: true);
			buttonRow.PackStart(rightBox);
			frameBox.PackStart(buttonRow);

			EqualizeButtonWidths(rightButtons.Concat([defaultButton]));
			// On Windows the default button is packed before the right buttons, and on Mac it is
			// packed after them.
			if (Platform.IsWindows) {
				rightBox.PackStart(defaultButton);
			}
			foreach (var button in rightButtons) {
				rightBox.PackStart(button);
			}
			if (Platform.IsMac) {
				rightBox.PackStart(defaultButton);
			}

			foreach (var button in leftButtons) {
				leftBox.PackStart(button);
			}
		} else {
			frameContent = content;
		}
		base.Content = frameContent;
	}

	protected virtual void PositionWindow(Window? parent) => CenterOnParent(parent);

	protected void CenterOnParent(Window? parent) {
		Point center;
		Screen? screen;
		if (parent != null) {
			center = parent.ScreenBounds.Center;
			screen = parent.Screen;
		} else {
			center = Desktop.PrimaryScreen.VisibleBounds.Center;
			screen = Desktop.PrimaryScreen;
		}
		var location = new Point();
		var preferredSize = Content.Surface.GetPreferredSize();
		// The larger of the preferred and current size is used; for example, center.X 500,
		// preferred width 300 and Width 400 give X 300.
		location.X = center.X - Math.Max(preferredSize.Width, Width) / 2;
		location.Y = center.Y - Math.Max(preferredSize.Height, Height) / 2;
		Location = location;
		// The position is kept on screen only when there is a parent and the window is already
		// visible.
		if (parent != null && Visible) {
			EnsureOnScreen(screen);
		}
	}

	/// <summary>
	/// This hides the base Content: setting it only stores the widget, which reaches the window
	/// when BuildFrame runs at show time.
	/// </summary>
	public Widget? Content {
		get => content;
		set => content = value;
	}

	protected override void OnClosed() {
		base.OnClosed();
		// EndModal runs before disposal so that a blocked RunModal returns.
		if (isModal) {
			App.WindowManager.EndModal(this);
			isModal = false;
		}
		ReleaseResources();
		Dispose();
	}

	protected override void Dispose(bool disposing) {
		Logger.Debug(LogMessage.Format(GetType().Name));
		base.Dispose(disposing);
		if (isModal) {
			// When disposal happens outside OnClosed, EndModal is dispatched through
			// Application.Invoke.
			Application.Invoke(() => {
				App.WindowManager.EndModal(this);
			}, true);
			isModal = false;
		}
		ReleaseResources();
	}

	/// <summary>
	/// Every button gets the widest preferred width, but never less than 75; for example, widths 60
	/// and 90 give both buttons 90.
	/// </summary>
	public static void EqualizeButtonWidths(IEnumerable<Widget> buttons) {
		var width = MinButtonWidth;

		foreach (var button in buttons) {
			width = Math.Max(button.Surface.GetPreferredSize(true).Width, width);
		}
		foreach (var button in buttons) {
			button.WidthRequest = width;
		}
	}
}
