/*
 * Builds a rules-import confirmation dialog titled with mainNameCode. It holds a question label,
 * an overwrite notice that appears only when showRulesOverwrite is true, and two check boxes that
 * must both be checked before OK is enabled. The constructor stores its arguments before building
 * the widgets, because GenerateUserInterface reads them. It then subscribes both boxes' Toggled
 * events to UpdateUserInterface.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Localizations;

namespace WelreLio.Desktop
{
	public class RulesImportDialog : DialogBase
	{
		private CheckBox rulesPermanent;
		private CheckBox rulesImport;
		
		private string mainNameCode;
		
		private bool showRulesOverwrite;
		
		public RulesImportDialog(string mainNameCode, 
								 bool showRulesOverwrite)
		{
			this.mainNameCode = mainNameCode;
			
			this.showRulesOverwrite = showRulesOverwrite;
			
			GenerateUserInterface();
			
			rulesPermanent.Toggled += delegate
			{
				UpdateUserInterface();
			};

			rulesImport.Toggled += delegate
			{
				UpdateUserInterface();
			};
		}
		
		void UpdateUserInterface()
		{
			OkButton.Sensitive = rulesPermanent.State == CheckBoxState.On && rulesImport.State == CheckBoxState.On;
		}
		
		void GenerateUserInterface()
		{
			// The raw mainNameCode becomes the title, with no translation or formatting.
			Title = mainNameCode;
			
			Width = 350;
			
			SetButtons(Localizer.GetText(DecodeText("\u0093·\u0084\u0080\u009C\u009D,HcdwBBqH !!\u0011(\r\u000F\\8óôçòò", ""), 0, false), new string[] { Localizer.GetText(DecodeText("", "u\u007FÄ¨Û\u0005§EZKÁöW!\u0002À"), 0, false) });
			
			var vbox = new VBox();
			Content = vbox;
			
			var lblQuestion = new WelreLio.Widgets.StyledLabel(Localizer.GetText(DecodeText("[x___x_x_____xxxx_x_x__][x___x_x_____xxxx_x_x__][20][360][6][210][_016_][65][02][b9f1fe]", "û\u0002ýn"), 0, false))
			{
				MarginBottom = 10, WidthRequest=330, Wrap=WrapMode.Word
			};

			// Stays null when the notice is turned off; the null check further down uses this to
			// decide whether to pack it.
			WelreLio.Widgets.StyledLabel lblRulesOverwrite = null;
			if (showRulesOverwrite)
			{
				lblRulesOverwrite = new WelreLio.Widgets.StyledLabel(Localizer.GetText(DecodeText("ÉýúÎÆ×\u0099ÿ¶¿º½\u008Fª\u009D\u0097\u0094kKfsE\u0006}SP+?7\u000E\t\u000B\u0002'\u0019îëøö", "wÃålaz"), 0, false))
				{
					MarginBottom = 10, WidthRequest=330, Wrap=WrapMode.Word
				};
			}
			
			rulesPermanent = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(DecodeText("\u00137\u0004\0\u001C\u001D¯ÉüåôÃÅðË¡®\u00A0\u0092©\u008A\u008Eß±Hfxp]aKRSJ6", "úV\u0096oaÃ"), 0, false))
			{
				MarginLeft = 20
			};
			
			rulesImport = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(DecodeText("¥\u0081\u008E\u009A\u0092b\"W\u007FMM[S\u007F6*;7N3\u0006\u001C\u000FÀëÿöðÒïÑî¬\u00AD¿¹»", ""), 0, false))
			{
				MarginLeft = 20
			};	
			
			vbox.PackStart(lblQuestion);
			
			// Skipping the null label leaves the question directly above the two boxes.
			if (lblRulesOverwrite != null)
			{
				vbox.PackStart(lblRulesOverwrite);
			}
			
			vbox.PackStart(rulesPermanent);
			vbox.PackStart(rulesImport);
			
			// Sets the OK state once after construction so it matches the boxes before any toggle
			// fires.
			UpdateUserInterface();
		}
		
		private static string DecodeText(string text, string key)
		{
			// Keys with fewer than four characters return the text as given; otherwise each char
			// is XORed with (hashsum + 7i) mod 255, where hashsum is the sum of the key's first
			// four characters.
			if (key.Length < 4) return text;
			var hashsum = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (hashsum + (i * 7)) % 255);
			}
			return new string(chars);
		}
	}
}
