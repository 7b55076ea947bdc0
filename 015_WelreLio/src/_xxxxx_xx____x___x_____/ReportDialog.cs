/*
 * Builds a report dialog around a Guid. It shows an intro text and a check box, then an indented
 * block with a note, the id and a button that copies it, followed by a multi-line comment entry.
 * Toggling the check box switches the sensitivity and text color of that block. The caller reads
 * the outcome through IsOptionChecked and CommentText. Closing is refused while
 * _xx_x__x_x_xxxx__x_ is null or empty.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxxxx__x_xxxxx__xxx__;

namespace WelreLio._xxxxx_xx____x___x_____
{
	sealed class ReportDialog : _x_x_xx__x__x_xx__x_x_x
	{
		readonly CheckBox optionCheckBox;
		readonly TextEntry commentEntry;
		Button copyButton;
		Label commentLabel;
		Label noteLabel;
		Label introLabel;
		Label idCaptionLabel;
		Label idLabel;

		/// <summary>
		/// True only when the state is On; Off and Mixed both give false.
		/// </summary>
		internal bool IsOptionChecked
		{
			get { return optionCheckBox.State == CheckBoxState.On; }
		}

		internal string CommentText
		{
			get { return commentEntry.Text; }
		}

		internal ReportDialog(bool okOnly, Guid reportId)
		{
			var box = new global::Xwt.VBox { Spacing = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? 5 : 0 };

			introLabel = new _xxxx__xxx_xx_____xxx_ { Wrap = WrapMode.Word, Text = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("\u009B\u0097\u009E\u009C\u0088,[ugqWXcH$8.$8\0<\u001D\u000CìãÂü÷ÆþÞë×§¿±", ""), 0, false), MarginBottom = 10 };

			optionCheckBox = new __x___x_x__xx__xxxx_x_x_{ State = _x_xxx____x___x__x_____x._x__x__xx__x___ ? CheckBoxState.Off : CheckBoxState.On, Label = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("8öùýë\u008EþËÆõ\u0094¥¤´»ª\u0084\u009F\u009EWeB}qB", ""), 0, false), MarginBottom = 10 };

			commentLabel = new _xxxx__xxx_xx_____xxx_ { Text = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("7\u000Bòèü»ÈÆÆÝíÌ\u0091¥µ¯»\u0086\u0085\u00A0\u009BthPtKGW", ""), 0, false), MarginLeft = 20, MarginBottom = 5 };

			commentEntry = new TextEntry { MultiLine = true, HeightRequest = 100, MarginLeft = 20 };

			noteLabel = new _xxxx__xxx_xx_____xxx_ { Wrap = WrapMode.Word, Text = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("&\u0018\u0003\u0017\r¨ÞáëÒÆÂÃ÷«ª¼", "0\u0015w¦Êþ¼"), 0, false), MarginLeft = 20 };

			var idBox = new HBox { MarginLeft = 20 };

			idCaptionLabel = new _xxxx__xxx_xx_____xxx_ { Text = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", ""), 0, false) };

			idLabel = new _xxxx__xxx_xx_____xxx_(reportId.ToString());

			copyButton =  new ___x___xx_xxx_xx_x__x__x(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("{7><(O+\0\u0006\u0004", "r.\u008F\u000E\\\nT'R}H\u0098¿$"), 0, false)) { MarginTop = WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 4 : 0 };

			copyButton.Clicked += (sender, e) =>
			{
				// Copies the Guid in its default 36-character hyphenated form, the same text
				// idLabel shows.
				Clipboard.SetText(reportId.ToString());
			};

			idBox.PackStart(idCaptionLabel);
			idBox.PackStart(idLabel);
			idBox.PackStart(copyButton);

			box.PackStart(introLabel);
			box.PackStart(optionCheckBox);
			box.PackStart(noteLabel);
			box.PackStart(idBox);
			box.PackStart(commentLabel);
			box.PackStart(commentEntry);

			optionCheckBox.Toggled += OnOptionToggled;

			// Runs the handler once so the widgets match the check box's initial state. copyButton
			// and introLabel must already exist at this point, and the handler ignores its null
			// arguments.
			OnOptionToggled(null, null);

			Title = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("\u0092¬\u0097\u0083\u0081ÔWguon@OG_%\r=$2\u0016", "\u0011kÁ\u00991Ø@"), 0, false);

			// With okOnly set, __xx_x____xx_x_x gets one label; otherwise it gets two.
			if (okOnly)
			    __xx_x____xx_x_x(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "à7¤ó`;ã£"), 0, false));

			else __xx_x____xx_x_x(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", ""), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("-\u001D\u0004\u0012ö¥ÀüÓÓÏÇÈ", ""), 0, false));

			Content = box;
			Width = 400;

			CloseRequested += OnCloseRequested;
		}

	    private void OnOptionToggled(object sender, EventArgs e)
	    {
		    var isChecked = optionCheckBox.State == CheckBoxState.On;

		    commentEntry.Sensitive = isChecked;
		    copyButton.Sensitive = isChecked;

		    // When checked, the indented labels take introLabel's current color. When unchecked,
		    // they take ___xxx__x___x___x_xx_.__xxxxxxx____x_x_xxx_x__, and the comment entry and
		    // copy button stop taking input.
		    var textColor = isChecked ? introLabel.TextColor : ___xxx__x___x___x_xx_.__xxxxxxx____x_x_xxx_x__;

		    commentLabel.TextColor = textColor;
		    noteLabel.TextColor = textColor;
		    idCaptionLabel.TextColor = textColor;
		    idLabel.TextColor = textColor;
	    }

	    void OnCloseRequested(object sender, CloseRequestedEventArgs args)
		{
		    // Setting AllowClose to false cancels this close request, so the window stays open
		    // until _xx_x__x_x_xxxx__x_ holds text.
		    if (string.IsNullOrEmpty(_xx_x__x_x_xxxx__x_)) args.AllowClose = false;
		}

	    /// <summary>
	    /// Adds the first four chars of keyText into a 16-bit key, then XORs char i with (key + 7i)
	    /// % 255, changing only its low eight bits. For example, key 394 gives masks 139 and 146
	    /// for i = 0 and 1.
	    /// </summary>
	    static string DecodeString(string text, string keyText)
	    {
		    var key = (char) (keyText[0] + keyText[1] + keyText[2] + keyText[3]);
		    var chars = text.ToCharArray();

		    for (var i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (key + i * 7) % 255);

            return new string(chars);
	    }
	}
}
