/*
 * Builds an error report prompt that shows a report id, lets the user opt in or out of sending it,
 * and collects free-text comments. The constructor lays out every widget and wires the checkbox to
 * OnSendToggled. It then calls OnSendToggled once, so the enabled states and label colours match
 * the checkbox before the dialog is shown. Callers read SendReport and UserComments afterwards.
 * OnCloseRequested vetoes closing while a member string is empty. Every shown string is passed
 * through DecodeString and then Localization.GetText.
 */
using System;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using _x_xx__xx_x__xxx_xx_x_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	internal sealed class ErrorReportDialog : _x_xxx_xx_____x____x___x
	{
		private readonly Xwt.CheckBox _sendCheckBox = null;
		private readonly Xwt.TextEntry _commentsEntry = null;
		private Xwt.Button _copyButton;
		private Xwt.Label _commentsLabel;
		private Xwt.Label _detailsLabel;
		private Xwt.Label _introLabel;
		private Xwt.Label _reportIdCaptionLabel;
		private Xwt.Label _reportIdLabel;
		/// <summary>
		/// True only when the checkbox is exactly On; any other checkbox state counts as not
		/// sending.
		/// </summary>
		internal bool SendReport
		{
			get
			{
				return this._sendCheckBox.State == Xwt.CheckBoxState.On;
			}
		}
		internal string UserComments
		{
			get
			{
				return this._commentsEntry.Text;
			}
		}
		internal ErrorReportDialog(bool singleButton, Guid reportId)
		{
			// Vertical spacing between the stacked widgets is 5 on Windows and 0 on other
			// platforms.
			Xwt.Box mainBox = new Xwt.VBox {
                Spacing = (double)(WelreLio.Common.ClientInfo.IsWindows ? 5 : 0)
			};
			this._introLabel = new _x_xx__xx_x__xxx_xx_x_x {
                Wrap = Xwt.WrapMode.Word,
                Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("\u000f~~$|(Y\u0002EFK]\\\u0012\\;kp~Wc,fkVazeB`Yn", ""), 0, false), 
                MarginBottom = 10.0
			};
			// Starts unchecked when the static flag
			// ___xx__xx__xx___xxx_x_x.__xx__xx__xxx_xx___xx_x_ is true, otherwise checked; the
			// first OnSendToggled call then sets the dependent widgets to match.
			this._sendCheckBox = new __x__x_x______xxxxxxx__x {
                State = (___xx__xx__xx___xxx_x_x.__xx__xx__xxx_xx___xx_x_ ? Xwt.CheckBoxState.Off : Xwt.CheckBoxState.On), 
                Label = WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString (">x", ""), 0, false), 
                MarginBottom = 10.0
			};
			// The comments label, comments entry, details label and report id row share a left
			// margin of 20, which indents them under the checkbox.
			this._commentsLabel = new _x_xx__xx_x__xxx_xx_x_x {
                Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("-", ""), 0, false), 
                MarginLeft = 20.0, 
                MarginBottom = 5.0
			};
			this._commentsEntry = new Xwt.TextEntry {
                MultiLine = true, 
                HeightRequest = 100.0, 
                MarginLeft = 20.0
			};
			this._detailsLabel = new _x_xx__xx_x__xxx_xx_x_x {
                Wrap = Xwt.WrapMode.Word, 
                Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("<", ""), 0, false), 
                MarginLeft = 20.0
			};
			Xwt.Box reportIdRow = new Xwt.HBox {
                MarginLeft = 20.0
			};
			this._reportIdCaptionLabel = new _x_xx__xx_x__xxx_xx_x_x {
                Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("]^\u001d\n\u0006jH='\u0012\u0015=lVh!\u001f\u000e'\u0013\t\u001d", ""), 0, false)
			};
			this._reportIdLabel = new _x_xx__xx_x__xxx_xx_x_x (reportId.ToString ());
			// The copy button gets a top margin of 4 on macOS and 0 elsewhere.
			this._copyButton = new __x_xx___xx_x___x__x_xx_ (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("QiPFB\u0019}*<*", ""), 0, false)) {
                MarginTop = (double)(WelreLio.Common.ClientInfo.IsMacOS ? 4 : 0)
			};
			// The handler captures reportId, so the clipboard receives the same Guid text that the
			// id label shows (32 hex digits with hyphens).
			this._copyButton.Clicked += delegate(object sender, EventArgs e)
			{
				Xwt.Clipboard.SetText (reportId.ToString ());
			};
            reportIdRow.PackStart(_reportIdCaptionLabel);
            reportIdRow.PackStart(this._reportIdLabel);
            reportIdRow.PackStart(this._copyButton);
            // Packing order fixes the on-screen order: intro, checkbox, details, id row, then the
            // comments label and entry.
            mainBox.PackStart(this._introLabel);
            mainBox.PackStart(this._sendCheckBox);
            mainBox.PackStart(this._detailsLabel);
            mainBox.PackStart(reportIdRow);
            mainBox.PackStart(this._commentsLabel);
            mainBox.PackStart(this._commentsEntry);
            // OnSendToggled ignores its arguments, so calling it directly with nulls just applies
            // the initial checkbox state once.
            this._sendCheckBox.Toggled += this.OnSendToggled;
			this.OnSendToggled (null, null);
			base.Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString (",.5\u0003?{:y", "\u0004\u001E©\\ÞG¿|uKSÎñ"), 0, false);
			// Both branches call the same inherited method with one text. The two-button form
			// passes a second text in the array, and the single-button form passes an empty array.
			if (singleButton)
			{
				this._xx_xx_xx__x__xx______xx (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("bd::74rO<", "\u001CËàçègáj$¸\u001A"), 0, false), new string[0]);
			}
			else
			{
				this._xx_xx_xx__x__xx______xx (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("IahNZ\u0001uR*?;7\u0015\u0002", "¹`×\u001A\u0087/"), 0, false), new string[]
				{
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("lfw9\"\r\u001f", ""), 0, false)
				});
			}
			base.Content = mainBox;
			base.Width = 400.0;
			base.CloseRequested += this.OnCloseRequested;
		}


	    /// <summary>
	    /// Enables the comments entry and the copy button only while sending is on. When it is off,
	    /// the four dependent labels take a fixed alternate colour. When it is on, they copy the
	    /// intro label's colour, which this method never changes.
	    /// </summary>
	    void OnSendToggled (object sender, EventArgs e)
		{
			bool flag = this._sendCheckBox.State == Xwt.CheckBoxState.On;
			this._commentsEntry.Sensitive = flag;
			this._copyButton.Sensitive = flag;
			Xwt.Drawing.Color textColor = flag ? this._introLabel.TextColor : __x_____x_x_xxx__x_x_x_._x_x_xx___x_x__x_xxx;
			this._commentsLabel.TextColor = textColor;
			this._detailsLabel.TextColor = textColor;
			this._reportIdCaptionLabel.TextColor = textColor;
			this._reportIdLabel.TextColor = textColor;
		}
		/// <summary>
		/// Refuses every close request while ___xxx_x___xx____x____x is null or empty; once that
		/// string holds text, closing goes ahead.
		/// </summary>
		private void OnCloseRequested (object sender, Xwt.CloseRequestedEventArgs args)
		{
			if (string.IsNullOrEmpty (___xxx_x___xx____x____x))
			{
				args.AllowClose = false;
			}
		}


	    /// <summary>
	    /// XORs each character with a mask that depends on its position and the key, so running it
	    /// again with the same key returns the input.
	    /// </summary>
	    static string DecodeString (string encoded, string key)
	    {
            // Calculate a key for decrypting the text
	        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            // Convert the string to a character array
	        var chars = encoded.ToCharArray ();

            // Decrypt every character using a simple XOR with its index and the key
	        for (int i = 0; i < chars.Length; i++)
	        {
	            // Example: with seed 100, position 3 uses (100 + 21) % 255 = 121. The mask is
	            // always between 0 and 254, so only the low byte of each char changes.
	            chars[i] ^= (char)((seed + i * 7) % 255);
	        }

            // Re-create the decrypted string
	        return new string (chars);
	    }
	}
}
