using System;
using WelreLio._x_x___xxx_xx___xxx__x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	internal sealed class ReportOptionsDialog : WelreLio.Dialogs.DialogBase
	{
		private readonly CheckBox includeCheckBox;
		private readonly TextEntry detailsEntry;
		private Button copyButton;
		private Label detailsLabel;
		private Label idLabel;
		private Label introLabel;
		private Label idCaptionLabel;
		private Label noteLabel;

		internal bool IncludeDetails => includeCheckBox.State == CheckBoxState.On;
		internal string Details => detailsEntry.Text;

		internal ReportOptionsDialog(bool informational, Guid id)
		{
			var box = new VBox { Spacing = WelreLio.Platform.NeedsBoxSpacing ? 5 : 0 };

			introLabel = new WelreLio.DialogLabel
										 { Wrap = WrapMode.Word, Text = Localizer.GetText(Decode("", "1\u0084ùÕ\u001C4°bå%Þ"), 0, false), MarginBottom = 10 };
			includeCheckBox = new DialogCheckBox
			{ State = WelreLio.Dialogs.AppSettings.ReportingDisabled ? CheckBoxState.Off : CheckBoxState.On, Label = Localizer.GetText((Decode("UelJ^\u001Dc$;\u0006\u00012\u0011\u0007\u00165éìëÁóðÏßÜ", "t\u00ADÊ#")), 0, false), MarginBottom = 10 };
			detailsLabel = new WelreLio.DialogLabel { Text = Localizer.GetText((Decode("×ëÒÈÜ\u009Bè¦¦½\u008D¬±\u0085\u0095\u008FZedOzTHpT+'7", "gtµ\u00010b\u0003tÐ")), 0, false), MarginLeft = 20, MarginBottom = 5 };
			detailsEntry = new TextEntry { MultiLine = true, HeightRequest = 100, MarginLeft = 20 };
			noteLabel = new WelreLio.DialogLabel { Wrap = WrapMode.Word, Text = Localizer.GetText(Decode(")\u0001\u0008îú¡ÅèÔÛÝË´\u008E\u00A0³³", ""), 0, false), MarginLeft = 20 };

			var idBox = new HBox { MarginLeft = 20 };
			idCaptionLabel = new WelreLio.DialogLabel { Text = Localizer.GetText((Decode(":<:4=;N=4>7A\t", "ºG°û÷XPÉÖË2_\u0001$(\n")), 0, false) };
			idLabel = new WelreLio.DialogLabel(id.ToString());
			copyButton = new DialogButton(Localizer.GetText((Decode("¼sz`d3gDB@", "")), 0, false)){ MarginTop = WelreLio.Platform.NeedsButtonTopMargin ? 4 : 0 };
			copyButton.Clicked += (sender, args) => Clipboard.SetText(id.ToString());
			idBox.PackStart(idCaptionLabel);
			idBox.PackStart(idLabel);
			idBox.PackStart(copyButton);

			box.PackStart(introLabel);
			box.PackStart(includeCheckBox);
			box.PackStart(noteLabel);
			box.PackStart(idBox);
			box.PackStart(detailsLabel);
			box.PackStart(detailsEntry);

			includeCheckBox.Toggled += OnIncludeToggled;
			OnIncludeToggled(null, null);

			Title = Localizer.GetText(Decode("\u008A¤¯\u008B\u0099Ü¬omwfxG_W]\u00055<:.", "¶´É\u009AÆ÷"), 0, false);
			if (informational)
				SetButtons(Localizer.GetText(Decode("M}drV\u0005`\\33/'(",
										"ìIjg\u0018¡"), 0, false), new string[0]);
			else
				SetButtons(Localizer.GetText(Decode("",
											""), 0, false), new string[] { Localizer.GetText(Decode("°\u008Evd`7rB]A]1>",
											"õÓp»\u00A0yG;n"), 0, false) });
			Content = box;
			Width = 400;

			CloseRequested += (sender, args) =>
							  {
								  if (String.IsNullOrEmpty(result))
									  args.AllowClose = false;
							  };
		}

		void OnIncludeToggled(object sender, EventArgs e)
		{
			var on = includeCheckBox.State == CheckBoxState.On;
			detailsEntry.Sensitive = on;
			copyButton.Sensitive = on;
			var color = on ? introLabel.TextColor : WelreLio.ThemeColors.DisabledText;
			detailsLabel.TextColor = color;
			noteLabel.TextColor = color;
			idCaptionLabel.TextColor = color;
			idLabel.TextColor = color;
		}

		static string Decode(string s, string key)
		{
			if (key.Length < 4) return s;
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
