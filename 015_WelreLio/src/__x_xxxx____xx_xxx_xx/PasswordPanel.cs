/*
 * Shows a password prompt for one file, with an optional framed message, a password entry, an
 * unlock button and a centred hint stacked by LayoutChildren. SetFile supplies the path and the
 * message. The button, or one of two keys pressed in the entry, calls TryUnlock, which writes to a
 * derived target path and raises Unlocked for only one result code. The placeholder, button and
 * hint texts are fetched through GetText with strings produced by Decode. Layout reruns when the
 * panel's bounds or the message's size change, sharing contentWidth and messageHeight as state.
 */
using System;
using System.Linq;
using WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx;
using WelreLio.____xx_xxxx____xx___x___xx_x_;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public class PasswordPanel : Canvas
	{
		___x_x___xx___xxx_xxxx messageView;
		___xx__xx__xx__xxxxxx_xx passwordEntry;
		Button unlockButton;
		Label hintLabel;
		FrameBox messageFrame;

		string filePath;
		double contentWidth;

		public EventHandler Unlocked;

		double messageHeight = 100;
		double maxContentWidth = 600;
		double buttonWidth = 100;

		public PasswordPanel()
		{
			messageView = new ___x_x___xx___xxx_xxxx(Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_._x_xxxxx_xx_x_xxx___x_x,
			false, true, false);
			messageView.____xxx_xx__xx_x__xxxx._x_x_xxxx__x___xxx__(20, 20, 20, 20);
			messageView.________x_xxxxxxx__x__._x_x___xxxxxx_xx_xx___x_ += OnMessageSizeChanged;
			// The starting height is read from the view, so the first layout uses its real size
			// instead of the 100 default.
			messageHeight = messageView.________x_xxxxxxx__x__.Height;
			messageFrame = new FrameBox(messageView) { BorderWidth = 1,
			BorderColor = ___xxxxxxx_x_xxx____xx_.__x_xx_____x_x_x__x_ };
			AddChild(messageFrame);
			passwordEntry = new ___xx__xx__xx__xxxxxx_xx { PlaceholderText = _xxxxx__xxxxxxx_xx____xx
			.GetText(Decode("¸mj~vG\tk[_13!,q6\u000C\u0007\u0008õæâó",
			"8¡mµi¿i1"), 0, false) };
			passwordEntry.KeyReleased += OnPasswordKeyReleased;
			AddChild(passwordEntry);
			unlockButton = new _x_xx__xxxxxx_x_x_x_xx_x(_xxxxx__xxxxxxx_xx____xx.GetText(
			Decode("PrCE_P\u0010\0\"0(\u0018\u0018\u001BX9áèààÐÓ", "\ruì¤=¬Kë$³\u0081Þp.æ¯"), 0, false));
			unlockButton.Clicked += OnUnlockClicked;
			AddChild(unlockButton);
			hintLabel = new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(
			Decode("\u000F;8\u000C\u0008\t[9íéãáïÒ\u0083ðÞ¡»©§ª²\u008D\u0081\u0094kgw", ""), 0, false));
			hintLabel.TextAlignment = Alignment.Center;
			hintLabel.TextColor = ___xxxxxxx_x_xxx____xx_._xxx_xxxx_xx_xx___x_xx_;
			AddChild(hintLabel);
			// contentWidth is still 0 at this point, so the real positions come from
			// OnBoundsChanged.
			LayoutChildren();
		}

		void OnUnlockClicked(object sender, EventArgs args)
		{
			TryUnlock();
		}

		void OnPasswordKeyReleased(object sender, KeyEventArgs args)
		{
			// Two key codes start an unlock attempt and a third clears the typed password; all
			// other keys are ignored.
			if ((int) args.Key == 65293 || (int)args.Key == 65421)
			{
				TryUnlock();
			}
			else if ((int) args.Key == 65307)
			{
				passwordEntry.Password = "";
			}
		}

		/// <summary>
		/// SetFile must run first so that filePath is set. The target's parent directory is created
		/// before the call that takes source, target and password. The entry is cleared whatever
		/// the outcome, each result code picks its own placeholder, and only the first one also
		/// raises Unlocked.
		/// </summary>
		void TryUnlock()
		{
			var targetPath = _x__xxx__x___xxxxxxx___x._xx______xxx__xxxxx__x__(filePath);
			System.IO.Directory.CreateDirectory(System.IO.Directory.GetParent(targetPath).FullName);
			var result = _____xx__xx_xxxx__xxx._xx___xxxxx_x_x_xx__xxx_(filePath,
				targetPath, passwordEntry.Password);
			passwordEntry.Password = "";
			if (result == _____xx__xx_xxxx__xxx._xx_xxx__xxxxx_xx__xxx.__xxx_xx___x_x___x__x_)
			{
				passwordEntry.PlaceholderText = _xxxxx__xxxxxxx_xx____xx
				.GetText(Decode("", "\\þ3SÖ¿ç§6i"), 0, false);
				Unlocked?.Invoke(this, EventArgs.Empty);
			}
			else if (result == _____xx__xx_xxxx__xxx._xx_xxx__xxxxx_xx__xxx._xx_xx___xx____x_xxx__xx)
			{
				passwordEntry.PlaceholderText = _xxxxx__xxxxxxx_xx____xx
				.GetText(Decode("", "á\te!*º\u009B,"), 0, false);
			}
			else if (result == _____xx__xx_xxxx__xxx._xx_xxx__xxxxx_xx__xxx.__xx____x_x__xxx)
			{
				passwordEntry.PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("",
					"\n¹\u0081\u008EÃ"), 0, false);
			}
			else
			{
				passwordEntry.PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("",
					"»Í¾\u0097\nK<¶"), 0, false);
			}
		}

		public void FocusPassword()
		{
			passwordEntry.SetFocus();
		}

		void OnMessageSizeChanged(object sender, Ixlerio._____xx__xx_xxxxxx__x_xx._xx__xxxxx_x_xxx_x_x_x__ args)
		{
			// The extra 2 covers the frame's 1-unit border on top and bottom.
			messageHeight = args.__xxxx___x_x___x__x_x_x_ + 2;
			LayoutChildren();
		}

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			// Leaves 20 on each side, capped at 600: a 500-wide panel gives 460 and a 1000-wide
			// panel gives 600.
			contentWidth = Math.Min(Bounds.Width - 40, maxContentWidth);
			LayoutChildren();
		}

		/// <summary>
		/// Stacks the children from a block centred horizontally and raised 40 above the vertical
		/// centre, with 20 between items. For an 800 by 600 panel with a message height of 100 and
		/// a width of 600, the message spans 210 to 310 and the entry 330 to 350. The 100-wide
		/// button spans 370 to 390 from x 350, and the hint starts at 410.
		/// </summary>
		void LayoutChildren()
		{
			var centerY = Bounds.Height / 2;
			var centerX = Bounds.Width / 2;
			var y0 = 40d;

			var rect = new Rectangle(centerX - contentWidth / 2,
			centerY - messageHeight / 2 - y0, contentWidth, messageHeight);
			_x__x_x_xx__xxxxxx_xxx_.__x_xxx__xxx___x_x_x___x(this, messageFrame, rect);
			rect.Top = rect.Bottom + y0 - 20;
			rect.Height = 20;
			_x__x_x_xx__xxxxxx_xxx_.__x_xxx__xxx___x_x_x___x(this, passwordEntry, rect);
			rect.Top = rect.Bottom + y0 - 20;
			rect.Left = rect.Left + rect.Width / 2 - buttonWidth / 2;
			rect.Width = buttonWidth;
			_x__x_x_xx__xxxxxx_xxx_.__x_xxx__xxx___x_x_x___x(this, unlockButton, rect);
			rect.Top = rect.Bottom + y0 - 20;
			rect.Left = centerX - contentWidth / 2;
			rect.Width = contentWidth;
			rect.Height = hintLabel.WindowBounds.Height;
			_x__x_x_xx__xxxxxx_xxx_.__x_xxx__xxx___x_x_x___x(this, hintLabel, rect);
		}

		public void SetFile(string path)
		{
			filePath = path;
			var message = _____xx__xx_xxxx__xxx.___x_x__xx_x___x_xxx_xx_(path);
			messageView.____xx_xx_x_x__xxxx = message;
			// A blank message hides the frame.
			if (string.IsNullOrWhiteSpace(message))
			{
				messageFrame.Visible = false;
			}
			passwordEntry.PlaceholderText = _xxxxx__xxxxxxx_xx____xx
			.GetText(Decode("", ""), 0, false);
		}

		public void Cleanup()
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			Cleanup();
		}

		/// <summary>
		/// XORs each character with (seed + 7·i) % 255, where seed is the sum of the key's first
		/// four characters held as a 16-bit char, so the key needs at least four characters. With a
		/// seed of 300, index 2 uses (300 + 14) % 255 = 59. XOR undoes itself, so decoding the
		/// output again with the same key returns the input.
		/// </summary>
		static string Decode(string text, string key)
		{
			var seed = (char) (key[0] +
			                   key[1] +
			                   key[2] +
			                   key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] =
				(char) (chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
