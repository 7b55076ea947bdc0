/*
 * Builds a confirmation dialog with a wrapped question label and two check boxes, and enables its
 * OK button only while both boxes are checked. GenerateUserInterface creates the widgets and must
 * run before the constructor subscribes to their Toggled events, because the check box fields are
 * null until then. Each toggle re-checks the OK state through UpdateUserInterface. Every visible
 * text is unmasked by DecodeText and then translated.
 */
using Xwt;
using WelreLio.Localizations;

namespace WelreLio.Desktop
{
	public class ConfirmationDialog : BaseDialog
	{
		private CheckBox firstConfirmation;
		private CheckBox secondConfirmation;
		
		public ConfirmationDialog()
		{
			GenerateUserInterface();
			
			firstConfirmation.Toggled += delegate
			{
				UpdateUserInterface();
			};

			secondConfirmation.Toggled += delegate
			{
				UpdateUserInterface();
			};
		}
		
		void UpdateUserInterface()
		{
			// Both boxes must be On; any other state of either box, including Mixed, keeps OK
			// disabled.
			dialogOK.Sensitive = firstConfirmation.State == CheckBoxState.On && secondConfirmation.State == CheckBoxState.On;
		}
		
		void GenerateUserInterface()
		{
			Title = LANG.Translate(DecodeText("QuBF^_\u0011\u0005%55\u0005\u000C2\u0005\u001FìâàÞÈÚÊÕÉ«¹«\u0096\u0096\u0082\u009C\u0087\u0095`n@|CHCXY-.0,6\t\u0003Z/ëýüò", ""), 0, false);
			Width = 350;
			
			add_buttons(LANG.Translate(DecodeText("[xx____xxxx___xxxx___xxx_][1][540][97][386][1][4][_1_1_][23][05][0708ff]", "\u000Cy¥0\u0080\u0019"), 0, false), new string[] { LANG.Translate(DecodeText("[xx____xxxx___xxxx___xxx_][xx____xxxx___xxxx___xxx_][10][e1][312][629][_3_4_][00][02][e3c080]", ""), 0, false) });
			
			var vbox = new VBox();
			Content = vbox;
			
			var lblQuestion = new MyLabel(LANG.Translate(DecodeText("^HICYZj\u0008:8\u000E\0\u000B7\u000EâãÿëÛÏßÑØ¶¦¢®\u0091\u0093\u0089\u0081\u0088kmuE{FC^W$&+7)\r\u0004\u001CW×æüûõÍÍ", "w[mÙ\u0092ãoÑ"), 0, false))
			{
				MarginBottom = 10, WidthRequest=330, Wrap=WrapMode.Word
			};
			
			firstConfirmation = new MyCheckBox(LANG.Translate(DecodeText("¬\u0086\u0097\u0091jk=YIIAQX\u0006930\u000E\u0014*\u001C\u000Eæéå÷íßâÂÞ°»¹³»·\u0089\u0090\u0095oduyzDXZU/f\u001F92\u0016;\u0017\u000BæèüøýÍÉÔ", "×><\u0096²-£e^Ù\u008A"), 0, false))
			{
				MarginLeft = 20
			};
			
			secondConfirmation = new MyCheckBox(LANG.Translate(DecodeText("ÿ«¨¼¸¹Ë¯\u009B\u009BlnuUlDE]I\u0005!=3>\u0010\u0004\0\0ÏñëçîÊÎÔêÚ¥¢¹¶\u0087\u0087\u0094\u0096\u008Aobz5rFCDW' 6\u0019\u000E\u001A\u001D\u0003\rðâý÷", ""), 0, false))
			{
				MarginLeft = 20
			};
			
			vbox.PackStart(lblQuestion);
			// The second box is packed above the first, so it appears first on screen; the OK rule
			// is the same whichever box is checked first.
			vbox.PackStart(secondConfirmation);
			vbox.PackStart(firstConfirmation);
			
			// Called once here so that OK matches the boxes' starting state before any toggle
			// happens.
			UpdateUserInterface();
		}
		
		private static string DecodeText(string text, string key)
		{
			// The key needs at least four characters, since they are indexed with no length check;
			// their sum is cut to 16 bits by the char cast, and any further characters are
			// ignored.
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
