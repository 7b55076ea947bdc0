/*
 * Wraps a caller-supplied content widget in a fixed-size dialog, adds an optional button row, and
 * opens it modally or modelessly through App.Dialogs. Subclasses set Content and fill
 * DefaultButton, ActionButtons and LeftButtons before calling ShowModal or Show. Neither opens
 * while another dialog blocks input. Otherwise PrepareToShow builds the layout, restores a
 * minimized parent, positions the dialog and calls OnBeforeShow. ShowModal returns Result once
 * App.Dialogs.RunModal returns, and the isModal flag lets closing or disposing release that modal
 * registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Utilities.Logging;
using Xwt;
namespace WelreLio.Dialogs
{
	public class BaseDialog : BaseWindow
	{
		static readonly ILogger _log = LogManager.GetLogger(Unscramble("", "jÃ\u0003 ´\"\u00ADXJ"));

		#region Variables / Attributes
		/// <summary>
		/// Set only while the dialog runs through ShowModal; OnClosed and Dispose check it so the
		/// modal registration is released and the flag cleared.
		/// </summary>
		bool isModal = false;

		const double MinButtonWidth = 75;

		Widget rootWidget;

		Widget contentWidget;

		protected string Result;

		protected Button DefaultButton;

		protected Action AcceptAction;

		protected Button SecondaryButton;

		protected List<Button> ActionButtons = new List<Button>();

		protected List<Button> LeftButtons = new List<Button>();
		#endregion

		#region Constructor
		public BaseDialog()
		{
			App.Dialogs.Register(this);

			var dialog = this;

			dialog.ShowInTaskbar = false;
			dialog.Resizable = false;
			CloseAction = () => Close();
		}
		#endregion

		#region Methods
		public string ShowModal(Window parent)
		{
			if (GetBlockingDialog() != null)
				return default;

			PrepareToShow(parent);

			isModal = true;
			// A parentless modal dialog gets a taskbar entry, overriding the constructor's
			// setting.
			if (parent == null)
				ShowInTaskbar = true;

			App.Dialogs.RunModal(this, parent);

			return Result;
		}

		public void Show(Window parent)
		{
			if (GetBlockingDialog() != null)
				return;

			PrepareToShow(parent);
			isModal = false;
			App.Dialogs.Show(this,
 				parent == null ? null : parent.Content);
		}

		void PrepareToShow(Window parent)
		{
			BuildLayout();

			if (App.Dialogs.IsMinimized(parent))
				App.Dialogs.Restore(parent);

			PositionDialog(parent);
			OnBeforeShow();
		}

		void BuildLayout()
		{
			// Without any button, the content widget becomes the window content directly;
			// otherwise it sits above a row whose left group holds LeftButtons and whose right
			// group holds the other buttons.
			if (DefaultButton != null || ActionButtons.Count > 0) {
				rootWidget = new VBox();
				var bx = rootWidget as VBox;

				bx.PackStart(contentWidget, true);
				var hb = new HBox { ExpandHorizontal = true };
				var cr = new HBox { HorizontalPlacement = WidgetPlacement.End, Margin = 5 };
				var cl = new HBox { HorizontalPlacement = WidgetPlacement.Start, Margin = 5 };
				hb.PackStart(cl);
				// An expanding empty box between the two groups pushes them to opposite edges.
				hb.PackStart(new HBox(), true);
				hb.PackStart(cr);
				bx.PackStart(hb);

				EqualizeWidths(ActionButtons.Concat(new List<Button> { DefaultButton }));

				// The default button comes before the action buttons on Windows and after them on
				// Mac.
				if (Platform.IsWindows)
					cr.PackStart(DefaultButton);
				foreach (var scd in ActionButtons)
					cr.PackStart(scd);
				if (Platform.IsMac)
					cr.PackStart(DefaultButton);

				foreach (var pcd in LeftButtons)
					cl.PackStart(pcd);
			} else {
				rootWidget = contentWidget;
			}
			base.Content = rootWidget;
		}

		protected virtual void PositionDialog(Window parent) => CenterOnParent(parent);

		protected void CenterOnParent(Window parent)
		{
			Point point;
			Screen screen;
			if (parent != null) {
				point = parent.ScreenBounds.Center;
				screen = parent.Screen;
			} else {
				point = Desktop.PrimaryScreen.VisibleBounds.Center;
				screen = Desktop.PrimaryScreen;
			}

			Point p = new Point();
			var s = Content.Surface.GetPreferredSize(false);
			// Uses the larger of the preferred and set size; e.g. a parent centred at X 800 with
			// preferred width 300 and Width 400 gives X = 800 - 200 = 600.
			p.X = point.X - System.Math.Max(s.Width, Width) / 2;
			p.Y = point.Y - System.Math.Max(s.Height, Height) / 2;
			Location = p;

			if (parent != null && Visible)
				EnsureOnScreen(screen);
		}

		public Widget Content { get => contentWidget; set => contentWidget = value; }

		static string Unscramble(string text, string key)
		{
			var m = (char)(key[0] + key[1] + key[2] + key[3]);
			var mc = text.ToCharArray();

			for (var i = 0; i < mc.Length; i++)
				mc[i] = (char)(mc[i] ^ (m + i * 7) % 255);
			return new string(mc);
		}

		protected override void OnClosed()
		{
			base.OnClosed();

			if (isModal) {
				App.Dialogs.ReleaseModal(this);
				isModal = false;
			}

			ReleaseResources();
			Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			_log.Trace(LogMessage.Format(Unscramble("GcbhpUDZ\\b\u000B\"67\u000B(\u001A\u001Bíçè¬½", "\u001F\u0004¨7\u000C\nB\u000C") + GetType().Name), 158);
            base.Dispose(disposing);

			if (isModal) {
				// The release runs through Xwt.Application.Invoke on the UI loop, while isModal is
				// cleared straight away.
				Xwt.Application.Invoke(() => {
					App.Dialogs.ReleaseModal(this);
				}, true);
				isModal = false;
			}

			ReleaseResources();
		}

		public static void EqualizeWidths(IEnumerable<Widget> widgets)
		{
			var x = MinButtonWidth;
			foreach (var w in widgets)
				x = System.Math.Max(w.Surface.GetPreferredSize(true).Width, x);

			foreach (var w in widgets)
				w.WidthRequest = x;
		}
		#endregion
	}
}
