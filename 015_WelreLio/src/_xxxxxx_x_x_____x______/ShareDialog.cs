/*
 * Dialog that asks whether to share, with an optional multi-line message and a row showing an ID
 * that a button copies to the clipboard. The checkbox drives the rest: each toggle enables or
 * disables the message entry and the copy button, and recolours the dependent labels. The
 * constructor picks one or two buttons from hasSingleButton. A close handler vetoes closing while
 * ___x_xx____x_xxxxxx_x_ is null or empty.
 */
using System;
using Xwt;
using Xwt.Drawing;
using Xwt.Backends;
using CalsaVia;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using static WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____;

namespace WelreLio._xxxxxx_x_x_____x______
{
    internal sealed class ShareDialog : _x_xx____x_xxx_____xxx__
    {
		private readonly CheckBox _shareCheckBox;
		private Button _copyButton;
		private Label _messageLabel;
		private readonly TextEntry _messageEntry;
		private Label _detailLabel;
		private Label _introLabel;
		private Label _idCaptionLabel;
		private Label _idLabel;

		/// <summary>
		/// Only the On state counts as shared; Off and Mixed both read as false.
		/// </summary>
		internal bool IsShareChecked
        {
			get
            {
                return _shareCheckBox.State == CheckBoxState.On;
            }
        }

		internal string Message
        {
			get
            {
                return _messageEntry.Text;
            }
        }

		internal ShareDialog(
			bool hasSingleButton,
			System.Guid id)
		{
			// Spacing between the stacked rows is 5 on Windows and 0 elsewhere.
			var main = new VBox
			{
				Spacing = __xxx_xxx___x_x_____xxx_.IsWindows 
                    ? 5 
                    : 0
			};
						
			_introLabel = new __x_xx_x_x__xxxxxxxx___x
			{
				Wrap = WrapMode.Word,
				Text = GetText(Decode("OcjpT\u0003f^2&\"#\u000E\u0017\t\u0003\u001BóíëÁòÑÇÖõ©¬«\u0081³°\u0082\u0090\u008Ae", "»ÁM?µï·¢EÆ¦x"), 0, false),
				MarginBottom = 10
			};

			// The checkbox starts unchecked when that flag is true and checked otherwise.
			_shareCheckBox = new _xx____xxx_xx_x_x_xxxx_x
			{
				State = ___xxxx_x_x_xx__x_____x._______xxx_xx_xx_x_x___x 
                    ? CheckBoxState.Off 
                    : CheckBoxState.On,
				Label = GetText(Decode("3\u000Föäà·ùÂÝüë¬¿½¼\u0093\u008F\u0086\u0091¯lYtv{", "ýÇêÅ¤\u0083þ"), 0, false),
				MarginBottom = 10
			};

			_messageLabel = new __x_xx_x_x__xxxxxxxx___x
			{
				Text = GetText(Decode("" + (char)40, ""), 0, false),
				MarginLeft = 20,
				MarginBottom = 5
			};

			_messageEntry = new TextEntry
			{
				MultiLine = true,
				HeightRequest = 100,
				MarginLeft = 20
			};

			_detailLabel = new __x_xx_x_x__xxxxxxxx___x
			{
				Wrap = WrapMode.Word,
				Text = GetText(Decode("" + (char)229 + (char)159 + (char)227 + (char)171 + (char)209 + (char)181 + (char)218 + (char)219 + (char)92 + (char)31 + (char)52 + (char)26 + (char)78 + (char)18 + (char)75 + (char)66 + (char)51 + (char)33 + (char)57 + (char)51 + (char)29 + (char)31 + (char)20 + (char)80 + (char)97 + (char)120 + (char)162 + (char)156 + (char)139 + (char)219 + (char)210 + (char)97 + (char)234 + (char)184 + (char)195 + (char)181 + (char)220 + (char)202 + (char)174 + (char)197 + (char)106 + (char)83 + (char)79 + (char)92 + (char)57 + (char)60 + (char)27 + (char)10 + (char)11 + (char)47 + (char)37 + (char)33 + (char)15 + (char)20 + (char)14 + (char)21 + (char)120 + (char)63 + (char)62, "" + (char)4), 0, false),
				MarginLeft = 20
			};

			var buttonBox = new HBox
			{
				MarginLeft = 20
			};

			_idCaptionLabel = new __x_xx_x_x__xxxxxxxx___x
			{
				Text = GetText(Decode("\u0087»¢¸¬Ë¾\u0096\u008Am{d^z", "42ùb}Õ"), 0, false)
			};

			// Guid.ToString() gives the hyphenated 36-character form, which is the same text the
			// copy button puts on the clipboard.
			_idLabel = new __x_xx_x_x__xxxxxxxx___x(id.ToString());

			_copyButton = new ___x__xxxx_x_x___xxx_xx_(GetText(Decode("" + (char)40 + (char)224 + (char)160 + (char)131 + (char)251 + (char)227 + (char)246 + (char)252 + (char)226 + (char)78 + (char)125 + (char)130 + (char)102, "{½\u0015kE7Î"), 0, false))
			{
				MarginTop = __xxx_xxx___x_x_____xxx_.IsMac ? 4 : 0
			};
			_copyButton.Clicked += delegate {
				Clipboard.SetText(id.ToString());
			};
			
			buttonBox.PackStart(_idCaptionLabel);
			buttonBox.PackStart(_idLabel);
			buttonBox.PackStart(_copyButton);

			// Pack order sets the vertical layout: intro, checkbox, detail text, ID row, then the
			// message caption and entry.
			main.PackStart(_introLabel);
			main.PackStart(_shareCheckBox);
			main.PackStart(_detailLabel);
			main.PackStart(buttonBox);
			main.PackStart(_messageLabel);
			main.PackStart(_messageEntry);

			// The handler is subscribed first and then called once by hand, so the initial
			// checkbox state is applied to the widgets. The handler reads neither argument, so the
			// nulls go unused.
			_shareCheckBox.Toggled += OnShareToggled;
			OnShareToggled(null, null);
			Title = GetText(Decode("JdoKY\u001Cl.\"6%9\0\u001E\u0014\u001C:ôÿûé", "" + (char)13), 0, false);
			
			// One confirm button when requested, otherwise two buttons.
			if (hasSingleButton)
			{
				__x_x__xx__xx__xxx_x_xx_(GetText(Decode("ÂüçóÑ\u0084ãÝÌ²¬¦¯", "¼\u0086sÐ¥Ç&+ÄÖ"), 0, false));
			}
			else
			{
				__x_x__xx__xx__xxx_x_xx_(GetText(Decode("2\u000C÷ãá´âÇÁÂÔª¾·", "\u0008°ïÎ¦\u0094"), 0, false), GetText(Decode("\u0086¸£·\u00ADÈ¿\u0091\u0088wkcl", "\u000EÙûßLíjyªÀ#¶óÐ"), 0, false));
			}

			Content = main;
			Width = 400;
			
			CloseRequested += OnCloseRequested;
		}

        /// <summary>
        /// When sharing is off, the dependent labels take a fixed colour. When it is on, they copy
        /// the intro label's colour, which nothing here changes, so they match it.
        /// </summary>
        void OnShareToggled(object sender, EventArgs e)
		{
			var enabled = _shareCheckBox.State == CheckBoxState.On;

			_messageEntry.Sensitive = enabled;
			_copyButton.Sensitive = enabled;
			
			var color = enabled ? _introLabel.TextColor : _x_x_xx_x__xx___x_xxx_.__x__xx__xx__x__x__x__xx;
			_messageLabel.TextColor = color;
			_detailLabel.TextColor = color;
			_idCaptionLabel.TextColor = color;
			_idLabel.TextColor = color;
		}
		
		/// <summary>
		/// Setting AllowClose to false keeps the window open while that value is null or empty;
		/// otherwise the request is left as it came.
		/// </summary>
		void OnCloseRequested(object sender, CloseRequestedEventArgs args)
		{
			if (string.IsNullOrEmpty(___x_xx____x_xxxxxx_x_))
			{
				args.AllowClose = false;
			}
		}

        /// <summary>
        /// Same XOR scheme as in OpenCacheDialog: the seed comes from the first four key
        /// characters, and character i is XORed with (seed + 7i) % 255.
        /// </summary>
        static string Decode(string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i ++)
			{
				chars [i] =(char)(chars [i] ^(seed + i * 7) % 255);
			}
			return new string(chars);
		}
    }
}
