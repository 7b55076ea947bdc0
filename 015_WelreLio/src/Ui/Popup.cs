/*
 * A base window for popups that is either run modally against a parent window or shown modelessly,
 * with each popup registered in App.OpenedPopups. Subclasses assign Content and optionally fill
 * def, right and left. When the popup is shown, prepare_controls wraps that content with a button
 * row and installs the result as the real window content. The popup then darkens its parent and
 * centers itself on it. The is_parent_window flag makes sure a modal popup is removed from
 * OpenedPopups only once, whether it is closed or disposed directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Utils.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.UI
{
	public partial class Popup : BaseWindow
	{
		private static readonly ILogger logger = Minor.Log(DecodeString("6ίσΐσόζ™…―ψΉ₯™Νϊππόζΰψξϋ™ήνοεΚ»Λ®", ""));

		/// <summary>
		/// True only for popups started through Run; OnClosed or Dispose clear it after removing
		/// the popup from OpenedPopups.
		/// </summary>
		private bool is_parent_window = false;
		private const double MIN_ITEM_WIDTH = 75;
		private Widget contentBody;
		private Widget controlsBox;
		protected string result;
		/// <summary>
		/// The default button; on Windows it is packed before the right buttons, and on Mac after
		/// them.
		/// </summary>
		protected Button def;
		protected Action closeAction;
		protected Button cancel;
		protected List<Button> right = new List<Button>();
		protected List<Button> left = new List<Button>();

		public Popup()
		{
			App.OpenedPopups.AdjustAfterAddingPopup(this);

			ShowInTaskbar = false;
			Resizable = false;

			cancelAction = () =>
			{
				Close();
			};
		}

		public string Run(Xwt.Window pw)
		{
			// Another running instance blocks this one, and the call returns null without showing
			// anything.
			if (getRunningInstance() != null)
			{
				return null;
			}

			initPopup(pw);
			is_parent_window = true;

			if (pw == null)
			{
				ShowInTaskbar = true;
			}

			App.OpenedPopups.AdjustAfterShowing(this, pw);

			// Returns result as it stands once AdjustAfterShowing returns.
			return result;
		}

		public void Show(Xwt.Window pw)
		{
			if (getRunningInstance() != null)
			{
				return;
			}

			initPopup(pw);
			is_parent_window = false;

			App.OpenedPopups.AdjustAfterShowingModeless(this, pw == null ? null : pw.Content);
		}

		private void initPopup(Xwt.Window pw)
		{
			prepare_controls();

			if (App.OpenedPopups.TryDarkenParentWindow(pw))
			{
				App.OpenedPopups.SetDarkenParentWindow(pw);
			}

			SetPosition(pw);
			showPopup();
		}

		private void prepare_controls()
		{
			// With no buttons, the subclass content becomes the window content unchanged.
			if (def != null || right.Count > 0)
			{
				contentBody = new VBox();

				var vbox = contentBody as VBox;

				// controlsBox is the widget the subclass assigned through the Content property
				// below.
				vbox.PackStart(controlsBox, true);

				HBox boxVertical = new HBox
				{
					ExpandHorizontal = true
				};

				HBox rightSideBox = new HBox
				{
					HorizontalPlacement = WidgetPlacement.End,
					Margin = 5
				};

				HBox leftSideBox = new HBox
				{
					HorizontalPlacement = WidgetPlacement.Start,
					Margin = 5
				};

				boxVertical.PackStart(leftSideBox);
				// An expanding empty box pushes the left and right groups to opposite edges.
				boxVertical.PackStart(new HBox(), true);
				boxVertical.PackStart(rightSideBox);

				vbox.PackStart(boxVertical);

				// All right buttons and def get one width, so the row lines up.
				FixedWidgetSizeByMaximumWidgetWidth(Enumerable.Concat(right, new List<Button> { def }));

				if (Platform.IsWindows)
				{
					rightSideBox.PackStart(def);
				}

				foreach (Button b in right)
				{
					rightSideBox.PackStart(b);
				}

				if (Platform.IsMac)
				{
					rightSideBox.PackStart(def);
				}

				foreach (Button b in left)
				{
					leftSideBox.PackStart(b);
				}
			}
			else
			{
				contentBody = controlsBox;
			}

			// Content is hidden by the property below, so base.Content is needed to set the actual
			// window content.
			base.Content = contentBody;
		}

		protected virtual void SetPosition(Xwt.Window pw)
		{
			centerPositioningOnTheDisplay(pw);
		}

		protected void centerPositioningOnTheDisplay(Xwt.Window pw)
		{
			if (pw != null)
			{
				var offset = pw.ScreenBounds.Center;
				var loc = new Point();
				var size = Content.Surface.GetPreferredSize();

				// The larger of the preferred size and the set size is used. For example, a parent
				// center of (500,400), a preferred size of 600×250 and Height 300 give a location
				// of (200,250).
				loc.X = offset.X - (Math.Max(size.Width, Width) / 2);
				loc.Y = offset.Y - (Math.Max(size.Height, Height) / 2);

				Location = loc;

				ensurePopupOnTheDisplay(pw.Screen);
			}
		}

		/// <summary>
		/// Setting Content only stores the widget; it reaches the window when prepare_controls runs
		/// during Run or Show.
		/// </summary>
		public Widget Content
		{
			get
			{
				return controlsBox;
			}

			set
			{
				controlsBox = value;
			}
		}

		protected override void OnClosed()
		{
			base.OnClosed();

			// The flag is cleared here so that the Dispose called below does not remove the popup
			// a second time.
			if (is_parent_window)
			{
				App.OpenedPopups.AdjustAfterRemovingPopup(this);
				is_parent_window = false;
			}

			prepareDisposing();
			Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			logger.Info(LogText.Format(DecodeString("åî’ƒ  β ³Γ Ί®®·¨σ·ΈθϋΫ Ηχλιπζ΅™§ΉΈΊΌΞην’θΨ ιβ πΟφΑ«‘°«Έηψϊζά’ αγ ΐΟ¦³™ψδζΦΨ’ρρ νπβϊδζΦΨ ρ ζόδβϊΫ “Ν•≠’‰¨λι “ Ξ»’•‹Ν”ξνθ", "l\u0086ÖDL'\u001AX") + base.GetType().Name));
			base.Dispose(disposing);

			// This path runs when the popup is disposed without closing; the removal is done
			// through Application.Invoke so that it runs on the UI thread.
			if (is_parent_window)
			{
				Application.Invoke(() =>
				{
					App.OpenedPopups.AdjustAfterRemovingPopup(this);
				}, true);

				is_parent_window = false;
			}

			prepareDisposing();
		}

		public static void FixedWidgetSizeByMaximumWidgetWidth(IEnumerable<Widget> widgets)
		{
			// Widths never go below 75. For example, preferred widths of 60 and 90 give 90 to
			// every widget, and 40 and 50 give 75.
			double maxWidth = MIN_ITEM_WIDTH;

			foreach (var w in widgets)
			{
				maxWidth = Math.Max(w.Surface.GetPreferredSize(true).Width, maxWidth);
			}

			foreach (var w in widgets)
			{
				w.WidthRequest = maxWidth;
			}
		}

		private static string DecodeString(string text, string key)
		{
			char k = (char)(((key[0] + key[1]) + key[2]) + key[3]);

			char[] ca = text.ToCharArray();
			for (int i = 0; i < ca.Length; i++) ca[i] = (char)(ca[i] ^ (k + i * 7) % 255);
			return new string(ca);
		}
	}
}
