/*
 * Builds a confirmation dialog with two check boxes, and enables its OK button only once both are
 * checked. The title and main warning label depend on isReimport and are filled in with
 * mainNameCode. The constructor stores both arguments before calling GenerateUserInterface,
 * because that method reads them. It then hooks each box's Toggled event to UpdateUserInterface.
 * The warning label is drawn larger, in bold and in the app's warning color.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Localizations;

namespace WelreLio.Desktop
{
	public class ReimportDialog : DialogBase
	{
		private CheckBox rulesPermanent;
		private CheckBox rulesImport;
		
		private string mainNameCode;
		
		private bool isReimport;
		
		public ReimportDialog(string mainNameCode, 
								 bool isReimport)
		{
			// Must be set before GenerateUserInterface, which uses it to format the title and the
			// question text.
			this.mainNameCode = mainNameCode;
			
			this.isReimport = isReimport;
			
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
			// Both branches pass mainNameCode as the only format argument; isReimport selects only
			// which text key is used.
			Title = isReimport ? Localizer.GetText(DecodeText("K\u007F|HDU\u0017\u0004\"\"0(\u0006(\u0003\u0019\u0016è£ÀòÖÅÕåÛ¨£§¿", "û´,2\u009A-"), new string[] { mainNameCode }) : Localizer.GetText(DecodeText("^HICYZj\u000F75\u0005\u0013\u000B7\u000Eâãÿ¶ËÏÙØÞ", "á¤q\"QÇ_"), new string[] { mainNameCode });
			
			Width = 350;
			
			SetButtons(Localizer.GetText(DecodeText("[x_x___x_____xxxx_x_x__][x__x___xxx_x_xxx_xx][541][362][6][4][_4_4_][00][02][001b35]", "ïI®çVy[å7"), 0, false), new string[] { Localizer.GetText(DecodeText("3\r\u000BòâúµáÈÞÔÛ©", "øHÞQÎ\u000B\u00AD²¤\u009Cò"), 0, false) });
			
			var vbox = new VBox();
			Content = vbox;
			
			var lblQuestion = new WelreLio.Widgets.StyledLabel(isReimport ? Localizer.GetText(DecodeText("\u000E893\t\nZ?çåõãûçÞÒÓ¯æ\u0098·¯\u008A\u0082\u009C\u009ESmbyiA", ""), new string[] { mainNameCode }) : Localizer.GetText(DecodeText("[x__x___xxx_x_xxx_xx][_xx_xxx_x__x____x__x][7][a2][17][98][_134_][48][02][cacdc5]", "Q1ÌzÜ÷"), new string[] { mainNameCode }))
			{
				Margin=10, WidthRequest=330, Wrap=WrapMode.Word, TextAlignment=Alignment.Center
			};
			// WithSize and WithWeight return a derived font, so the result has to be assigned back
			// for the label to change.
			lblQuestion.Font = lblQuestion.Font.WithSize(14).WithWeight(FontWeight.Bold);
			lblQuestion.TextColor = AppColors.WarningColor;
			
			// This explanatory label also switches on isReimport but takes no format arguments.
			var lblReimport = new WelreLio.Widgets.StyledLabel(isReimport ? Localizer.GetText(DecodeText("[x__x___xxx_x_xxx_xx][x__x___xxx_x_xxx_xx][x][c0][x][0][_0_0_][00][02][b398be]", ""), 0, false) : Localizer.GetText(DecodeText("j\\]/%6v\u001B\u0003\u0001\u0011\u000FçËâö÷Ë\u0082ðÕ¯®¦¤°\u0085\u009F\u009B\u0096oX}ypT_", "\u0018P_fÓ\u00ADç"), 0, false))
			{
				MarginBottom = 10, WidthRequest=330, Wrap=WrapMode.Word
			};
			
			rulesPermanent = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(DecodeText(",\u0006\u0017\u0011ëì¼ÝÅËËÁÙ\u0081¸°±±È©\u0091\u0097f~tYsJdZ]-;=6*\u000C\u0003\u001D", "\u0091äà\u0011 T\\µ"), 0, false))
			{
				MarginLeft = 20
			};
			
			rulesImport = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(DecodeText("\u008E¸¹³\u0089\u008AÚ¿fftlzd_UR,g\u0004?7\u0016/\u0012\u0014ïçûÔøñÅÖÖ®¢", "/\u0092ÀH[[V"), 0, false))
			{
				MarginLeft = 20
			};	
			
			vbox.PackStart(lblQuestion);
			vbox.PackStart(lblReimport);
			// The order of packing sets the order on screen: warning, explanation, then the two
			// boxes.
			vbox.PackStart(rulesPermanent);
			vbox.PackStart(rulesImport);
			
			// Runs once after the boxes exist so that OK starts out matching their initial state.
			UpdateUserInterface();
		}
		
		private static string DecodeText(string text, string key)
		{
			// A key shorter than four characters returns the text unchanged, so the indexing below
			// never goes past the key's end; with longer keys, only the first four characters
			// count.
			if (key.Length < 4) return text;
			var hashsum = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The mask is (hashsum + 7i) mod 255; for a hashsum of 300, characters 0, 1 and 2
				// are XORed with 45, 52 and 59.
				chars[i] = (char)(chars[i] ^ (hashsum + (i * 7)) % 255);
			}
			return new string(chars);
		}
	}
}
