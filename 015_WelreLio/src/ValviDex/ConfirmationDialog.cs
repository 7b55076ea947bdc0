/*
 * Shows a confirmation window with a caller-supplied title, a message, an optional note and two
 * checkboxes, and enables OK only when both are ticked. The constructor stores the title and note
 * flag before calling BuildContent, which reads them, and then hooks each checkbox's Toggled event
 * to UpdateConfirmButton. Every shown text except the title goes through Decode and
 * Localizer.GetText.
 */
using System;
using Xwt;
using WelreLio.Localizations;

namespace WelreLio.ValviDex
{
	public class ConfirmationDialog : ConfirmDialogBase
	{
		private CheckBox _firstCheckBox;
		private CheckBox _secondCheckBox;
		private string _title;
		private bool _showNote;

		public ConfirmationDialog(string title, bool showNote)
		{
			// These fields must be set before BuildContent, which reads them for the title and to
			// decide on the note.
			_title = title;
			_showNote = showNote;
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
			this.Title = _title;
			this.Width = 350;
			this.SetButtons(Localizer.GetText(Decode("SwD@\\]o\t<%4\u0003\u00050\u000BáîàÒéÊÎ\u009FùÌµ¤³µ", "½\u008d«I¡¹ñ"), 0, false), new string[]
			{
				Localizer.GetText(Decode("IgmTH@\u001B\u007F\"$2=3", "\u0098^á2ê©JÏ¼\u0015\u0011¿þ"), 0, false)
			});
			var box = new VBox();
			this.Content = box;
			var messageLabel = new DialogLabel(Localizer.GetText(Decode("\u000E893\t\nZ:ñúùððçÞÒÓ¯\u008Fº¿¹Ê¦\u0097\u008Arihs", "¾£ÙÂåÓ²"), 0, false))
			{
				MarginBottom = 10,
				WidthRequest = 330,
				Wrap = WrapMode.Word
			};
			// noteLabel stays null when _showNote is false, and the null check below then leaves
			// it out of the layout.
			Label noteLabel = null;
			if (_showNote)
			{
				noteLabel = new DialogLabel(Localizer.GetText(Decode("", "¿÷\u0095\u0013"), 0, false))
				{
					MarginBottom = 10,
					WidthRequest = 330,
					Wrap = WrapMode.Word
				};
			}
			_firstCheckBox = new DialogCheckBox(Localizer.GetText(Decode("", ""), 0, false))
			{
				MarginLeft = 20
			};
			_secondCheckBox = new DialogCheckBox(Localizer.GetText(Decode("i]Z.&7y\u001A\0\0\u0016\u000EäÊý÷ôÊ\u0085æÑ©´\u008D´²\u008D\u0085\u0085ºeR`qsMO", "\u001D\u0013ºBH"), 0, false))
			{
				MarginLeft = 20
			};
			box.PackStart(messageLabel);
			if (noteLabel != null)
			{
				box.PackStart(noteLabel);
			}
			box.PackStart(_firstCheckBox);
			box.PackStart(_secondCheckBox);
			// Sets OK's starting sensitivity from the initial checkbox states before any Toggled
			// event fires.
			UpdateConfirmButton();
		}

		static string Decode(string text, string key)
		{
			// Keys shorter than four characters return the text unchanged; otherwise the seed is
			// the sum of the first four key characters, truncated to 16 bits.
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
