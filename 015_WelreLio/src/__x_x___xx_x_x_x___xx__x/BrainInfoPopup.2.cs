/*
 * Builds and fills a small borderless popup describing one brain: when it last synced, an option
 * check box, and for cloud brains a live status line. Populate does all the work in one pass,
 * building nested boxes and a table and filling labels from shared static state. For cloud brains
 * a status query runs on a background task and its result is applied on the UI thread, replacing a
 * spinner with an image. DecodeString turns the scrambled literals into text before they are
 * localized.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x {
	public class BrainInfoPopup : _x__x__x______x_x__x__x_
	{
		public BrainInfoPopup (Widget parentWidget) : base(parentWidget)
		{
		}

		/// <summary>
		/// Builds the whole widget tree on every call, so it is meant to run once per popup; the
		/// cloud status part finishes after this method has returned.
		/// </summary>
		public void Populate (WelreLio._x__xx_____x____xx_xx_x_.__xxxxxxx_x_x_x__x__xx_ brain)
		{
			__x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x_____xxxx_xx_x___xx (this);
			base.Decorated = false;
			base.ShowInTaskbar = false;
			base.Resizable = false;
			base.Width = 240.0;
			base.Padding = 0.0;
			// The inner box has a 1.0 margin inside the outer box, so the outer box's colour shows
			// as a thin frame around the content.
			VBox outerBox = new VBox();
			outerBox.BackgroundColor = ___xxxxxxxxxxxx____x____.____x_xx__x____xx__x___x;
			base.Content = outerBox;
			VBox innerBox = new VBox ();
			innerBox.BackgroundColor = (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? ___xxxxxxxxxxxx____x____._xxxxxxxxx___xx__x___ : ___xxxxxxxxxxxx____x____._x_xxxxx_xx_xx__x___);
			innerBox.Margin = 1.0;
			innerBox.Spacing = 0.0;
			outerBox.PackStart (innerBox);
			Label lastSyncLabel = new ___x_____xx_x_x_x_xx_x__ ();
			lastSyncLabel.Font = lastSyncLabel.Font.WithScaledSize (0.8);
			lastSyncLabel.TextColor = ___xxxxxxxxxxxx____x____._x_x____xx_xxx___xxx_x_x;
			// Single throws unless exactly one sync entry matches both identifying values taken
			// from the brain.
			WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.___xx_x__xx__x__xxx___x_ syncEntry = __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.___xx_xxx_xxxx_x___x__x.Single ((WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.___xx_x__xx__x__xxx___x_ entry) => entry._x_x_x___xx__x___xxx__ == brain.__x_xxxx_x____x__x___xx_._x_xxx___x_xxx_x_xx_x_x && entry.__xx_xx_xx____xx_x_xx_xx == brain.__x_xxxx_x____x__x___xx_.______xxxx_x_x_x_____xx_);
			// DateTime.MinValue marks an entry that has never synced, so the timestamp is shown
			// only when a real time is stored.
			if (syncEntry.__x__xx___x_xxxx_____xxx != DateTime.MinValue) {
				lastSyncLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "àò\u0002\u008E)Ê´"), 0, false) + DecodeString("[H", "ÞÎ,\u0087¤") + WelreLio._xxxxx_xxxx__x_xx____x._xxx__x_xx____x__x___xxx.__x_x___x__xxx_x_x_xxx_x (syncEntry.__x__xx___x_xxxx_____xxx.ToLocalTime (), true);
			} else {
				lastSyncLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("æÀÑÛÑ¢â\u0080£\u008F\u008BÁ¸\u0098sia", "ÎçÈ#£ä²ã\u0010"), 0, false);
			}
			Table table = new Table();
			table.DefaultRowSpacing = 0.0;
			table.DefaultColumnSpacing = 0.0;
			table.Margin = 3.0;
			ImageView statusImage = new ImageView();
			statusImage.Visible = false;
			_x__x___x___x_xx_xx spinner = new _x__x___x___x_xx_xx();
			spinner.HeightRequest = 20.0;
			spinner.WidthRequest = 20.0;
			spinner.Visible = false;
			Label statusLabel = new ___x_____xx_x_x_x_xx_x__ ();
			HBox iconBox = new HBox ();
			iconBox.WidthRequest = 23.0;
			iconBox.PackStart (spinner);
			iconBox.PackStart (statusImage);
			// The icon box sits in column 0 and spans three rows, so the status, last-sync and
			// check box rows in column 1 all line up to its right.
			table.Add (iconBox, 0, 0, 3, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Start, -1.0, -1.0, -1.0, -1.0, -1.0);
			table.Add (statusLabel, 1, 0, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1.0, -1.0, -1.0, -1.0, -1.0);
			table.Add (lastSyncLabel, 1, 1, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1.0, -1.0, -1.0, -1.0, -1.0);
			table.SetRowSpacing (2, 5.0);
			CheckBox optionCheckBox = new _x_xxxxx_x____x_x_xx_x_x (WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ÝÉÆÂÚÛí\u0099¨¶¼È¬\u0081\u008FlYhv|", "È]\u0012aÖ\"6!:"), 0, false));
			// The On state is set here, before the Toggled handler is attached below, so starting
			// the popup never fires the handler.
			optionCheckBox.State = CheckBoxState.Off;
			if (!__x_xx___x__xxx____xx_.____x___x___xx___x__) {
				optionCheckBox.Sensitive = false;
			} else if (__x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x._xxx_xx__x_xxxxx__x_xx (brain.__x_xxxx_x____x__x___xx_)) {
				optionCheckBox.State = CheckBoxState.On;
			}
			// Each toggle calls one of two static methods for the brain's value, chosen by the new
			// state.
			optionCheckBox.Toggled += delegate(object sender, EventArgs e)
			{
				if (optionCheckBox.State == CheckBoxState.On) {
					__x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.__x__xx_x___xxxxx_____ (brain.__x_xxxx_x____x__x___xx_);
					return;
				}
				__x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x._xx_xxx_xx_xxx_x_x__xx_ (brain.__x_xxxx_x____x__x___xx_);
			};
			table.Add (optionCheckBox, 1, 2, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1.0, -1.0, -1.0, -1.0, -1.0);
			// Only cloud brains run the status query; any other kind gets a fixed label and no
			// spinner or image.
			if (brain.__xx_x__x_xxx__xxxx__x_x == WelreLio._x__xx_____x____xx_xx_x_._x__xx_xx___xxx___x_xxx.Cloud) {
				spinner.Visible = true;
				statusLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("\u0084®¯¹³\u0084Ä¢\u0081nd VtFIZQQ!\u000B;)!\u0001\u0011\u0019\u0019àÿ", ""), 0, false);
				// Task.Run keeps the query off the UI thread while the spinner shows, and the
				// returned task is passed on for exception logging.
				WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x.EnableExceptionLogging (Task.Run (new Action (() => {
					WelreLio._x__xx_____x____xx_xx_x_._xxxx__x_xx_xxx__xxx_x status = __x_xx___x__xxx____xx_._x_xx__x_x_xxxx_xxxx_x_x._xx___xx___xxxx___xxxx__ (brain);
					// Widgets must be changed on the UI thread, so the result is applied through
					// Application.Invoke.
					Application.Invoke (delegate
					{
						// Branch order matters: the combined check on two flags must come before
						// the checks on each flag alone, or it could never be reached.
						if (status.___x__xxx__x_x_xxxx_xxx) {
							if (status.__xxxx__xx_xx__x______x_ != null) {
								statusLabel.Text = status.__xxxx__xx_xx__x______x_;
							} else {
								statusLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false);
							}
						} else if (!status._x___x_x_x_x___x__x_x___) {
							statusLabel.Text = status.__xxxx__xx_xx__x______x_;
						} else if (status.___x__xxx_xx_xxx_x_x__x && status._xxxx_x__xxxxx__xxx__xxx) {
							statusLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ÄîïùóÄ\u0084âÁÑ¥ã\u0098´\u0081\u0088\u009C¶\u0090b_qvM]UtV$\"4?\u0012", "!Ç\u001Fxúû¤4)\n"), 0, false);
							statusImage.Image = ______xxx_x__xxxxxxx_x_x.__xxx__xxxxxxx_xx_x_xx__ (DecodeString("", "¹ðMÒäõ5\u008Aio\u0013)"), true);
						} else if (status.___x__xxx_xx_xxx_x_x__x) {
							statusLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("GcptpA\u0003gB,*~\u001B1\u0006\r\u001F9ééáñø×", "÷\u0094×\u009EU"), 0, false);
							statusImage.Image = ______xxx_x__xxxxxxx_x_x.__xxx__xxxxxxx_xx_x_xx__ (DecodeString("", "ñëÀ§<?|c½"), true);
						} else if (status._xxxx_x__xxxxx__xxx__xxx) {
							statusLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "\u000F¯ÍY|Ã\u0019r"), 0, false);
							statusImage.Image = ______xxx_x__xxxxxxx_x_x.__xxx__xxxxxxx_xx_x_xx__ (DecodeString("x[_\u0003:.?3J/\u0017\nëóáå²êÇÐßÚµã\u0087¢\u008C\u008A£\u0083\u009Frxg5pL]XJ \u000F;;\u000F\u000F\n\u0005Sôåõ", ""), true);
						} else {
							statusLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("z,-?5\u0006F<\u000F\u0013ç¥ÇéôÈêÔÈ¦", "e\u0019*\u0095ëSóè½k:²}"), 0, false);
							statusImage.Image = ______xxx_x__xxxxxxx_x_x.__xxx__xxxxxxx_xx_x_xx__ (DecodeString("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(DyzELC\u0019m<\"0\t\u0015\t\u001B\u0003\u000EªÞâÍÏãÏÁÙíº¿¿", ""), true);
						}
						// Whatever the branch, the spinner is replaced by the status image slot.
						spinner.Visible = false;
						statusImage.Visible = true;
					}, true);
				})));
			} else {
				statusLabel.Text = DecodeString("\u009Dõ\u00A0", "");
			}
			innerBox.PackStart (table);
		}

		/// <summary>
		/// XOR is its own inverse, so the same routine both scrambles and restores a string for a
		/// given key.
		/// </summary>
		private static string DecodeString (string text, string key)
		{
			// The seed is the sum of the key's first four characters, so the key needs at least
			// four of them.
			char c = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++) {
				// The % binds tighter than ^, so each character is XORed with (seed + 7 * index)
				// mod 255; with seed 100 the character at index 2 is XORed with 114.
				array [i] = (char)(array [i] ^ (c + i * 7) % 255);
			}
			return new string (array);
		}
	}
}
