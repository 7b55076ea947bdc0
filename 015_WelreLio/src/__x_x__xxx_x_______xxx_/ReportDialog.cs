/*
 * Builds a dialog that offers to send a report tied to a Guid, with an optional comments box and a
 * button that copies the id to the clipboard. One checkbox drives the rest: OnSendToggled enables
 * or greys out the comments and id widgets to match its state, and it runs once at construction so
 * the first state is applied. Callers read the choice back through SendReport and Comments.
 * Closing is vetoed while an inherited string member is null or empty.
 */
using System;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio.__xx_________xxxx___xxxx;
using WelreLio._x__x_x__x_x_x__x____x;
using WelreLio._x__x_xx___x___xxx__xxx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	internal sealed class ReportDialog : _xxx_x_xx_x_xx_x___x_x
	{
		/// <summary>
		/// These two fields are readonly because they are assigned only in the constructor, and the
		/// public getters read them.
		/// </summary>
		private readonly CheckBox _sendCheckBox;
		private readonly TextEntry _commentsEntry;
		private Button _copyButton;
		private Label _commentsLabel;
		private Label _infoLabel;
		private Label _introLabel;
		private Label _idCaptionLabel;
		private Label _idLabel;

		/// <summary>
		/// True only when the checkbox state is exactly On.
		/// </summary>
		internal bool SendReport
		{
			get
			{
				return this._sendCheckBox.State == CheckBoxState.On;
			}
		}

		internal string Comments
		{
			get
			{
				return this._commentsEntry.Text;
			}
		}

		/// <summary>
		/// Spacing between stacked widgets is 5 on Windows and 0 on other platforms. The comments,
		/// info and id widgets are indented by 20 so they read as belonging under the checkbox.
		/// </summary>
		internal ReportDialog(bool singleButton, Guid reportId)
		{
			Box box = new VBox
			{
				Spacing = (double)(global::WelreLio.Common.PlatformInfo.IsWindows ? 5 : 0)
			};
			this._introLabel = new _x_xx___xxx___xx__xx_x
			{
				Wrap = WrapMode.Word,
				Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("\u009C\u0092\u0095\u0081\u0087ÒVnbvRS~GY3+#=;1\u0002\u0001\u0017æÅùüûñÃàÒ\u00A0ºª", "läBF*¾\u00076¨\u008B"), 0, false),
				MarginBottom = 10.0
			};
			// The checkbox starts Off when the static flag is true and On otherwise.
			this._sendCheckBox = new __xxx__x___xxxxxx__x_x_x
			{
				State = (_x_x__x_xx_xx_xx__xx._x___xxxxxxx______xxx__x ? CheckBoxState.Off : CheckBoxState.On),
				Label = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("c_FT0g\t2-,;\u001C\u000FíìÃÿöÁÿÝê¥©ª", "+'M\u0086Kbí#A¸"), 0, false),
				MarginBottom = 10.0
			};
			this._commentsLabel = new _x_xx___xxx___xx__xx_x
			{
				Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("\u00A0\u009E\u0081\u0095p'DrrIy@m));\u000F2\u0011<\u0017\u000BåÃáüòÄ", ""), 0, false),
				MarginLeft = 20.0,
				MarginBottom = 5.0
			};
			this._commentsEntry = new TextEntry
			{
				MultiLine = true,
				HeightRequest = 100.0,
				MarginLeft = 20.0
			};
			this._infoLabel = new _x_xx___xxx___xx__xx_x
			{
				Wrap = WrapMode.Word,
				Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("pN1%#v\u000C\u0013\u001D\u0004\u0014ðýÙùøÊ", "\u0012£\u0091í\u001B}lÎ"), 0, false),
				MarginLeft = 20.0
			};
			HBox hbox = new HBox
			{
				MarginLeft = 20.0
			};
			this._idCaptionLabel = new _x_xx___xxx___xx__xx_x
			{
				Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("Æøã÷í\u0088ÿÑË\u00AD»¤\u009Eº", ""), 0, false)
			};
			this._idLabel = new _x_xx___xxx___xx__xx_x(reportId.ToString());
			this._copyButton = new ____xx_xxxxxx_____xxxxx(_x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "ÕÖãÔºm"), 0, false))
			{
				MarginTop = (double)(global::WelreLio.Common.PlatformInfo.IsMac ? 4 : 0)
			};
			// The lambda captures the reportId parameter, so the clipboard always receives the id
			// the dialog was built with.
			this._copyButton.Clicked += delegate(object sender, EventArgs e)
			{
				Clipboard.SetText(reportId.ToString());
			};
			hbox.PackStart(this._idCaptionLabel);
			hbox.PackStart(this._idLabel);
			hbox.PackStart(this._copyButton);
			// Widgets are stacked top to bottom in this order: intro, checkbox, info text, id row,
			// comments label, comments box.
			box.PackStart(this._introLabel);
			box.PackStart(this._sendCheckBox);
			box.PackStart(this._infoLabel);
			box.PackStart(hbox);
			box.PackStart(this._commentsLabel);
			box.PackStart(this._commentsEntry);
			this._sendCheckBox.Toggled += this.OnSendToggled;
			// The handler ignores its arguments, so passing nulls is enough to sync the dependent
			// widgets with the checkbox's initial state.
			this.OnSendToggled(null, null);
			base.Title = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "\u009F¸Ã\u000Ci_\u0017"), 0, false);
			// When singleButton is true, the call gets a caption and an empty array. Otherwise it
			// also gets one extra translated caption.
			if (singleButton)
			{
				this._______xx__x__x_xx____x_(_x__x__xx_______xxxxx__x.Translator.GetText(Decode("»t\u007F{i\u000C{UDJ$>'", "Æ\u001BÅWÇ\u0081²è"), 0, false), new string[0]);
			}
			else
			{
				this._______xx__x__x_xx____x_(_x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "ëÜ:\u0014=¡õ\u008F\u0097£ýºh"), 0, false), new string[]
				{
					_x__x__xx_______xxxxx__x.Translator.GetText(Decode("M}drV\u0005`\\33/'(", "v\"F)á"), 0, false)
				});
			}
			base.Content = box;
			base.Width = 400.0;
			base.CloseRequested += this.OnCloseRequested;
		}

		/// <summary>
		/// The intro label is never recoloured, so its colour serves as the enabled colour. When
		/// the box is unchecked, the four dependent labels switch to the other colour, and the
		/// comments entry and copy button are disabled.
		/// </summary>
		private void OnSendToggled(object sender, EventArgs e)
		{
			bool sensitive = this._sendCheckBox.State == CheckBoxState.On;
			this._commentsEntry.Sensitive = sensitive;
			this._copyButton.Sensitive = sensitive;
			Xwt.Drawing.Color color = sensitive ? this._introLabel.TextColor : __xxxxxxxxxxx_x___xx.__xx_xxx___x____xx__x_x;
			this._commentsLabel.TextColor = color;
			this._infoLabel.TextColor = color;
			this._idCaptionLabel.TextColor = color;
			this._idLabel.TextColor = color;
		}

		/// <summary>
		/// Setting AllowClose to false cancels the close whenever the inherited string is null or
		/// empty.
		/// </summary>
		private void OnCloseRequested(object sender, CloseRequestedEventArgs args)
		{
			if (string.IsNullOrEmpty(this._xx__xxxx___x_xxxxxxx_xx))
			{
				args.AllowClose = false;
			}
		}

		/// <summary>
		/// Works like the other dialog's routine, c = sum of key[0..3], then char XOR ((c + 7i) %
		/// 255), but here the length check is absent. A key shorter than four characters therefore
		/// raises IndexOutOfRangeException.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
