/*
 * Shows a preview of an encrypted archive and asks for the password that unpacks it.
 * SetArchivePath stores the path, fills the preview and sets a prompt. Unlock, triggered by the
 * button or by Return/Enter in the entry, hands the archive path, a temporary path derived from it
 * and the typed password to an unpacking call. It then clears the entry, reports the outcome
 * through the placeholder text and raises Unlocked on success. LayoutChildren stacks the preview,
 * entry, button and label around the canvas centre and reruns whenever the bounds or the preview
 * height change.
 */
using System;
using System.Linq;
using Xwt;
using Ixlerio;
using Xwt.Drawing;
using System.IO;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	/// <summary>
	/// A control that asks for a password to unpack an encrypted attachment archive
	/// </summary>
	public class AttachmentPickerControl : Canvas
	{
		private _xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx preview;
		private ___x_xxxx___xxx_x_x__xx_ passwordEntry;
		private Button unlockButton;
		private Label statusLabel;
		private FrameBox previewFrame;
		private string archivePath;
		/// <summary>
		/// This default is replaced in the constructor and whenever the preview reports a new size.
		/// </summary>
		private double previewHeight = 100;
		private double maxContentWidth = 600;
		/// <summary>
		/// This is zero until the first OnBoundsChanged, so the constructor's layout places the
		/// children at zero width.
		/// </summary>
		private double contentWidth;
		private double buttonWidth = 100;
		/// <summary>
		/// Raised only when unpacking returns Success.
		/// </summary>
		public EventHandler Unlocked;


		/// <summary>
		/// Initializes a new instance of the <see cref="AttachmentPickerControl"/> class.
		/// </summary>
		public AttachmentPickerControl()
		{
			preview = new _xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx(Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_xxxx__xxx_xx_xx_.square, false, true, false);
			preview.__xx____x___xxx__xx___x._xx_xx_x_xxxx_x____x__xx(20, 20, 20, 20);
			// A change in preview size updates previewHeight and relayouts the children.
			preview.___x_x_x_xx_x__x__x_xx_.____x__xx_xx_x_xxxx_ += OnPreviewSizeChanged;
			previewHeight = preview.___x_x_x_xx_x__x__x_xx_.____x____xxx_x__x___;
			previewFrame = new FrameBox(preview)
			{
				BorderWidth = 1,
				BorderColor = __xxx___x__xx__xx__x_.____xx_____x__xx_x_x__x
			};
			AddChild(previewFrame);



			passwordEntry = new ___x_xxxx___xxx_x_x__xx_
			{
				PlaceholderText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("ù\u00ADª¾¶\u0087É«\u009B\u009Fvrbm\u000EwOFO4%#<", ""), 0, false),
			};
			passwordEntry.KeyReleased += OnPasswordKeyReleased;
			AddChild(passwordEntry);


			unlockButton = new _xx_x____x___xxx____x__x(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("", "k&\u0099¶sªõ"), 0, false));
			unlockButton.Clicked += OnUnlockClicked;

			AddChild(unlockButton);

			statusLabel = new ___x__xx___xx__x_xx__x__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("\u000E893\t\nZ>ìêâîîÑ\u0082÷ß¢º¶¦©³\u008A\u0080\u0097hfh", "ä\u00A0d`-\u0019ÔÓXµ"), 0, false))
			{
				TextAlignment = Alignment.Center,
				TextColor = __xxx___x__xx__xx__x_.__xx_____x___xxxx_xx_xx_
			};
			AddChild(statusLabel);

			LayoutChildren();
		}

		private void OnUnlockClicked(object sender, EventArgs args)
		{
			Unlock();
		}

		private void OnPasswordKeyReleased(object sender, KeyEventArgs args)
		{
			// Return and keypad Enter submit the password, and Escape clears it.
			if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
			{
				Unlock();
			}
			else if (args.Key == Key.Escape)
			{
				passwordEntry.Password = "";
			}
		}

		private void Unlock()
		{
			var tempFile = _xx_x_x__xxxxxxx_x_xxx_.__x__x___x_x_xxxxxx_x_xx(archivePath);
			// CreateDirectory does nothing if the folder already exists, so repeated unlock
			// attempts work.
			Directory.CreateDirectory(Directory.GetParent(tempFile).FullName);
			var result = WelreLio.___xx_xxx_________xx_x__.__x__xxxxx__xx__xx__x__x._x_x_xx_x__x_x_x_xxx___x(
				archivePath, tempFile,  passwordEntry.Password);
			// The password is cleared whatever the result, so every retry needs it typed again.
			passwordEntry.Password = "";
			// The entry is empty at this point, so its placeholder carries the result message.
			if (result == WelreLio.___xx_xxx_________xx_x__.__x__xxxxx__xx__xx__x__x.__x_xx__x_xx_x____xxxx_x.Success)
			{

				passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("gCPTP!c\u00115\u0001\u001B\t\u0007\n«ßæùÂÍÜÅ", ""), 0, false);
				Unlocked?.Invoke(this, EventArgs.Empty);
			}
			else if (result == WelreLio.___xx_xxx_________xx_x__.__x__xxxxx__xx__xx__x__x.__x_xx__x_xx_x____xxxx_x.DecryptionFailed)
			{
				passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("Âäõ÷ÍÎ\u009EòÐ¦¾ªª\u0095Æº\u0098\u008Ep|cuS\\JRx*(  \u0010\u0013\u0007\u001A\u0012ÕïãëöÉÃ", ""), 0, false);
			}
			else if (result == WelreLio.___xx_xxx_________xx_x__.__x__xxxxx__xx__xx__x__x.__x_xx__x_xx_x____xxxx_x.Cancelled)
			{
				passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble(""), 0, false);
			}
			else
			{
				passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("", "Ó3Ås8\u0095«ó"), 0, false);
			}
		}

		public void FocusPassword() => passwordEntry.SetFocus();

		private static string Unscramble(string text, string keyText = "Ο8!ί|,=ρΏι΅Ρ­Τϋό")
		{
			var key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((chars[i] ^ (key + i * 7) % 255));
			}
			return new string(chars);
		}


		void OnPreviewSizeChanged(object sender, Ixlerio.belretec._xx_xx_xxxx__xxx_x___x_x args)
		{
			// Adds 2 for the frame's one-unit border on the top and bottom.
			previewHeight = args.____xxxx____x_x____xx__ + 2f;
			LayoutChildren();
		}

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			// The 40 leaves a 20-unit margin on each side, capped at 600: a width of 500 gives
			// 460, and 900 gives 600.
			contentWidth = Math.Min(Bounds.Width - 40, maxContentWidth);
			LayoutChildren();
		}

		void LayoutChildren()
		{
			var centerY = Bounds.Height / 2;
			var centerX = Bounds.Width / 2;
			var spacing = 40;
			// The preview is centred vertically and shifted up by spacing. With a height of 600
			// and previewHeight 100, top is 300 − 50 − 40 = 210 and bottom is 310.
			var rect = new Rectangle(centerX - contentWidth / 2, centerY - previewHeight / 2 - spacing, contentWidth, previewHeight);
			SetChildBounds(previewFrame, rect);

			// Each row starts 20 below the previous bottom (spacing − 20), so the entry spans 330
			// to 350.
			rect.Top = rect.Bottom + spacing - 20;
			rect.Height = 20;
			SetChildBounds(passwordEntry, rect);

			rect.Top = rect.Bottom + spacing - 20;
			// The button is centred within the content width and keeps the 20-unit height.
			rect.Left = rect.Left + rect.Width / 2 - buttonWidth / 2;
			rect.Width = buttonWidth;
			SetChildBounds(unlockButton, rect);

			rect.Top = rect.Bottom + spacing - 20;
			rect.Left = centerX - contentWidth / 2;
			rect.Width = contentWidth;
			// The label keeps its current height rather than the row height.
			rect.Height = statusLabel.WindowBounds.Height;
			SetChildBounds(statusLabel, rect);
		}

		/// <summary>
		/// Show the encrypted archive at the provided path
		/// </summary>
		public void SetArchivePath(string path)
		{
			archivePath = path;

			var first = WelreLio.___xx_xxx_________xx_x__.__x__xxxxx__xx__xx__x__x._xxxx_____x___x___x__(path);
			preview._x__xxxx_x_x_xxx__x = first;
			// When there is no preview text the frame is hidden, and only the entry, button and
			// label remain.
			if (string.IsNullOrWhiteSpace(first)) 
			{
				previewFrame.Visible = false;
			}

			passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("rT%'=>N\"\0\u0016\u000Eúúå¶ÏÇÞÇÌ\u00AD»´", "\u000FÖsÜ\u0082\n´¨"), 0, false);
			
		}

		public void Cleanup()
		{
			
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			Cleanup();
		}
	}

}
