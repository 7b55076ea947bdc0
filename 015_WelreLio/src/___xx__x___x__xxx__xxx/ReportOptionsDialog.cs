/*
 * A dialog that asks whether to include optional details with a report. It shows an identifier
 * with a button that copies it to the clipboard, plus a multi-line details field. The include
 * check box drives OnIncludeToggled, which enables or disables the details field and copy button
 * and recolours the dependent labels. The constructor calls that handler once so the initial state
 * matches the check box. Callers read IncludeDetails and Details afterwards.
 */
using System;
using WelreLio._x_x___xxx_xx___xxx__x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	internal sealed class ReportOptionsDialog : _x____xx_xx_xxx__xxxx_x_
	{
		private readonly CheckBox includeCheckBox;
		private readonly TextEntry detailsEntry;
		private Button copyButton;
		private Label detailsLabel;
		private Label idLabel;
		private Label introLabel;
		private Label idCaptionLabel;
		private Label noteLabel;

		/// <summary>
		/// True only for the On state. Details returns the typed text even when the box is off, so
		/// check this first.
		/// </summary>
		internal bool IncludeDetails => includeCheckBox.State == CheckBoxState.On;
		internal string Details => detailsEntry.Text;

		internal ReportOptionsDialog(bool informational, Guid id)
		{
			var box = new VBox { Spacing = _______x_xx__xx_x.IsMac ? 5 : 0 };

			introLabel = new ___xx_____x_x_x__xx_x_
										 { Wrap = WrapMode.Word, Text = __xx_xx_x_x_xx__x___xx__.GetText(Decode("", "1\u0084ùÕ\u001C4°bå%Þ"), 0, false), MarginBottom = 10 };
			// Starts unchecked when the static flag is set, otherwise checked.
			includeCheckBox = new __xxx_x___xxxx_____x_xxx
			{ State = _xx_____xx_xxxx_xx__xxx_._x___x__xx___x__x____xx ? CheckBoxState.Off : CheckBoxState.On, Label = __xx_xx_x_x_xx__x___xx__.GetText((Decode("UelJ^\u001Dc$;\u0006\u00012\u0011\u0007\u00165éìëÁóðÏßÜ", "t\u00ADÊ#")), 0, false), MarginBottom = 10 };
			detailsLabel = new ___xx_____x_x_x__xx_x_ { Text = __xx_xx_x_x_xx__x___xx__.GetText((Decode("×ëÒÈÜ\u009Bè¦¦½\u008D¬±\u0085\u0095\u008FZedOzTHpT+'7", "gtµ\u00010b\u0003tÐ")), 0, false), MarginLeft = 20, MarginBottom = 5 };
			detailsEntry = new TextEntry { MultiLine = true, HeightRequest = 100, MarginLeft = 20 };
			noteLabel = new ___xx_____x_x_x__xx_x_ { Wrap = WrapMode.Word, Text = __xx_xx_x_x_xx__x___xx__.GetText(Decode(")\u0001\u0008îú¡ÅèÔÛÝË´\u008E\u00A0³³", ""), 0, false), MarginLeft = 20 };

			var idBox = new HBox { MarginLeft = 20 };
			idCaptionLabel = new ___xx_____x_x_x__xx_x_ { Text = __xx_xx_x_x_xx__x___xx__.GetText((Decode(":<:4=;N=4>7A\t", "ºG°û÷XPÉÖË2_\u0001$(\n")), 0, false) };
			idLabel = new ___xx_____x_x_x__xx_x_(id.ToString());
			copyButton = new _xxx__xxxx__xxxx_xx_xx__(__xx_xx_x_x_xx__x___xx__.GetText((Decode("¼sz`d3gDB@", "")), 0, false)){ MarginTop = _______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx ? 4 : 0 };
			// Copies the same Guid string that idLabel displays.
			copyButton.Clicked += (sender, args) => Clipboard.SetText(id.ToString());
			idBox.PackStart(idCaptionLabel);
			idBox.PackStart(idLabel);
			idBox.PackStart(copyButton);

			// The packing order fixes the vertical layout, so the note and the id row sit between
			// the check box and the details label.
			box.PackStart(introLabel);
			box.PackStart(includeCheckBox);
			box.PackStart(noteLabel);
			box.PackStart(idBox);
			box.PackStart(detailsLabel);
			box.PackStart(detailsEntry);

			includeCheckBox.Toggled += OnIncludeToggled;
			// Called once with null arguments to sync the initial state; the handler never reads
			// either argument.
			OnIncludeToggled(null, null);

			Title = __xx_xx_x_x_xx__x___xx__.GetText(Decode("\u008A¤¯\u008B\u0099Ü¬omwfxG_W]\u00055<:.", "¶´É\u009AÆ÷"), 0, false);
			// The informational variant passes an empty array as the second argument; the other
			// passes one translated string.
			if (informational)
				_x__x__x_x__xxx______x_x(__xx_xx_x_x_xx__x___xx__.GetText(Decode("M}drV\u0005`\\33/'(",
										"ìIjg\u0018¡"), 0, false), new string[0]);
			else
				_x__x__x_x__xxx______x_x(__xx_xx_x_x_xx__x___xx__.GetText(Decode("",
											""), 0, false), new string[] { __xx_xx_x_x_xx__x___xx__.GetText(Decode("°\u008Evd`7rB]A]1>",
											"õÓp»\u00A0yG;n"), 0, false) });
			Content = box;
			Width = 400;

			CloseRequested += (sender, args) =>
							  {
								  // Refuses every close request while that string is null or
								  // empty, so the dialog stays open.
								  if (String.IsNullOrEmpty(__xx_xxxxxxx_xx__x_____))
									  args.AllowClose = false;
							  };
		}

		void OnIncludeToggled(object sender, EventArgs e)
		{
			var on = includeCheckBox.State == CheckBoxState.On;
			detailsEntry.Sensitive = on;
			copyButton.Sensitive = on;
			// When the box is on, the labels take the intro label's colour; when it is off, they
			// take the fixed alternative colour.
			var color = on ? introLabel.TextColor : _x_x_____x____xx___xx_.____xxx_xx__x__x_x___;
			detailsLabel.TextColor = color;
			noteLabel.TextColor = color;
			idCaptionLabel.TextColor = color;
			idLabel.TextColor = color;
		}

		/// <summary>
		/// Same XOR routine as in KeyEntryDialog: character i is XORed with (seed + 7i) mod 255,
		/// where the seed is the 16-bit sum of the key's first four characters.
		/// </summary>
		static string Decode(string s, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = s.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}
	}
}
