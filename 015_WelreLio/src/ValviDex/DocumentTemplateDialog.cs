/*
 * Shows a warning-style confirmation about a named item, with a bold centered heading, a message
 * and two checkboxes that must both be ticked to enable OK. The alternateWording flag picks
 * between two sets of localized texts for the title, heading and message, and the name is passed
 * to the title and heading texts as their single argument. The constructor stores both values
 * before BuildContent reads them, then wires each checkbox's Toggled event to UpdateConfirmButton.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Localizations;

namespace WelreLio.ValviDex
{
	public class DocumentTemplateDialog : ConfirmDialogBase
	{
		private CheckBox _firstCheckBox;
		private CheckBox _secondCheckBox;
		private string _name;
		private bool _alternateWording;

		public DocumentTemplateDialog(string name, bool alternateWording)
		{
			_name = name;
			_alternateWording = alternateWording;
			BuildContent();
			_firstCheckBox.Toggled += delegate(object sender, System.EventArgs e)
			{
				UpdateConfirmButton();
			};
			_secondCheckBox.Toggled += delegate(object sender, System.EventArgs e)
			{
				UpdateConfirmButton();
			};
		}

		void UpdateConfirmButton()
		{
			this.OkButton.Sensitive = (_firstCheckBox.State == CheckBoxState.On && _secondCheckBox.State == CheckBoxState.On);
		}

		void BuildContent()
		{
			// This GetText overload takes the name in an argument array instead of the 0, false
			// pair used for the other texts.
			this.Title = _alternateWording ? Localizer.GetText(Decode("ÒôÅÇÝÞî\u0083«¹¹\u0097\u008F³\u008Aan`;HJ^]]m# ;/\u0007", " 9§\u0095\u008C:M¦"), new string[]{_name}) : Localizer.GetText(Decode("¯±ºðæÉíàýçÍûýë×", "{ÄX\u008C¼"), new string[]{_name});
			this.Width = 350;
			this.SetButtons(Localizer.GetText(Decode("µ½Â¼Áh_\u00adÑ×]\\PMMOlÖ", "îZí¢h\u008AÐÊë_"), 0, false), new string[]
			{
				Localizer.GetText(Decode("ªõí¸õòôÇÔç©´T", "²:bü\u009D7{%"), 0, false)
			});
			var box = new VBox();
			this.Content = box;
			var headingLabel = new DialogLabel(_alternateWording ? Localizer.GetText(Decode("qU\"&>?q\"\u0008\u0018\u001EöìÒåÿÌÂ\u009Dí\u00A0º¡¿³\u0083¹\u0097\u0094n|j", "/Þ©}"), new string[]{_name}) : Localizer.GetText(Decode("&\0\u0011\u001B\u0011â¢×ÿÍÍÛÓÿ¶ª»·Î°\u008F\u0087\u0092meu", ""), new string[]{_name}))
			{
				Margin = 10,
				WidthRequest = 330,
				Wrap = WrapMode.Word,
				TextAlignment = Alignment.Center
			};
			// The font is derived from the label's current font, changing only its size to 14 and
			// its weight to bold.
			headingLabel.Font = headingLabel.Font.WithSize(14).WithWeight(FontWeight.Bold);
			headingLabel.TextColor = DialogColors.Warning;
			// Unlike the title and heading, the message text takes no name argument in either
			// wording.
			var messageLabel = new DialogLabel(_alternateWording ? Localizer.GetText(Decode("", ".>¬¦\u001CA"), 0, false) : Localizer.GetText(Decode("\u000B?<\u0008\u0004\u0015WÄââðèÆèÃÙÖ¨ã\u0097´\u008C\u008F\u0099\u0085\u0093gy}tLyBXS58", "x.¤\u0004·a|\u0014"), 0, false))
			{
				MarginBottom = 10,
				WidthRequest = 330,
				Wrap = WrapMode.Word
			};
			_firstCheckBox = new DialogCheckBox(Localizer.GetText(Decode("ñýØΩøϡ®£¯Ãñè¿ýæÑÙùÜÑàú", "28ÆØ~\u0081s´]e\u0013"), 0, false))
			{
				MarginLeft = 20
			};
			_secondCheckBox = new DialogCheckBox(Localizer.GetText(Decode("ÛÏÌØÔ¥ç\u0094²²\u0080\u0098\u0096¸phyy0qDZI\u0002)!82\u0010)\u0017,îãáûù", "Ð÷\u0012Äwñ"), 0, false))
			{
				MarginLeft = 20
			};
			box.PackStart(headingLabel);
			box.PackStart(messageLabel);
			box.PackStart(_firstCheckBox);
			box.PackStart(_secondCheckBox);
			// Runs once after layout so OK starts with the sensitivity that matches the initial
			// checkbox states.
			UpdateConfirmButton();
		}

		static string Decode(string text, string key)
		{
			if (key.Length < 4) return text;
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
