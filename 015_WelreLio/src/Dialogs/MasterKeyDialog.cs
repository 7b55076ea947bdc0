/*
 * Builds a dialog where the user chooses whether to use their own master key and types it as text,
 * while the current key id is shown with a button that copies it to the clipboard. The constructor
 * stacks the widgets in a vertical box and hooks the checkbox to a handler that enables or greys
 * out the key controls. It runs that handler once so the starting state is right. The buttons
 * offered depend on the constructor flag, and close requests are refused until a result is set.
 * Callers read UseMasterKey and KeyHex afterwards.
 */
using System;
using Xwt;
using WelreLio;

namespace WelreLio.Dialogs
{
	internal sealed class MasterKeyDialog : DialogBase
	{
		readonly CheckBox _useMasterKey;
		readonly TextEntry _keyText;
		Button button;
		Label label;
		Label label1;
		Label label2;
		Label Label3;
		Label label4;

		internal bool UseMasterKey
		{
			get
			{
				return _useMasterKey.State == CheckBoxState.On;
			}
		}

		internal string KeyHex
		{
			get
			{
				// Returns the raw entry text; no hex format is checked here.
				return _keyText.Text;
			}
		}

		internal MasterKeyDialog(bool useMasterKey, Guid currentKeyId)
		{
			VBox content = new VBox
			{
				Spacing = App.Config.UseNativeStyling ? 5 : 0
			};
			label2 = new LabelEx
			{
				Wrap = WrapMode.Word,
				Text = App.Resources.CommonGetString(Decrypter_("ÙÑØÞÊ\u0091\u0094¨¤´\u0090\u009D\u00A0\u0085\u009Bvlf~F~_BR!\0:1\u0004<\0%\u0015åù÷", "\u0008½¯'+\u0010_"), 0, false),
				MarginBottom = 10
			};
			// The starting state comes from Settings.UseDefaultMasterKey, inverted, not from the
			// useMasterKey argument, which only picks the buttons.
			_useMasterKey = new CheckBoxEx
			{
				State = Settings.UseDefaultMasterKey ? CheckBoxState.Off : CheckBoxState.On,
				Label = App.Resources.CommonGetString(Decrypter_("tJM)?z\u0002\u0007\u001A9 \u0011ðà÷ÖÈÃÊâÒ\u0097®¼½", "\\B¥ì:c\u0004"), 0, false),
				MarginBottom = 10
			};
			label = new LabelEx
			{
				Text = App.Resources.CommonGetString(Decrypter_("áÙÀÖ²é\u009A°°\u008F¿\u0082¯hfzLsV}TJZ\u0002\"=5\u0005", "Íà§N+ô\u0006\\Ø2\u0088\u0016:jäs@_"), 0, false),
				MarginLeft = 20,
				MarginBottom = 5
			};
			_keyText = new TextEntry
			{
				MultiLine = true,
				HeightRequest = 100,
				MarginLeft = 20
			};
			Label3 = new LabelEx
			{
				Wrap = WrapMode.Word,
				Text = App.Resources.CommonGetString(Decrypter_(".î>1.0-<á8ôú", "·8aÇêFé\u0013±Äó"), 0, false),
				MarginLeft = 20
			};
			HBox hBox = new HBox
			{
				MarginLeft = 20
			};
			label1 = new LabelEx
			{
				Text = App.Resources.CommonGetString(Decrypter_("\u0007;\"8,K>\u0016\nîúûßù", "6¼)&Eý"), 0, false)
			};
			label4 = new LabelEx(currentKeyId.ToString());
			button = new ButtonEx(App.Resources.CommonGetString(Decrypter_("¶\u0088pfb9]J\\J", "-oª¬«g~"), 0, false))
			{
				MarginTop = (double)(App.Config.KnobUsesBigTop ? 4 : 0)
			};
			// Copies the id captured from the constructor argument, not label4's text.
			button.Clicked += delegate (object _, EventArgs __)
			{
				Clipboard.SetText(currentKeyId.ToString());
			};
			hBox.PackStart(label1);
			hBox.PackStart(label4);
			hBox.PackStart(button);
			content.PackStart(label2);
			content.PackStart(_useMasterKey);
			content.PackStart(Label3);
			content.PackStart(hBox);
			content.PackStart(label);
			content.PackStart(_keyText);
			_useMasterKey.Toggled += MasterKeyDialog_Toggled;
			// Called with nulls to apply the enabled state and colours before the dialog shows;
			// the handler ignores its arguments.
			MasterKeyDialog_Toggled(null, null);
			Title = App.Resources.CommonGetString(Decrypter_("6\u0008óçý¸ÈÊÎÊÉ¥¤º°¸¦\u0098\u0083\u0097r", "U´\u00A0Èp\t\u0085"), 0, false);
			if (useMasterKey)
			{
				AddButtons(App.Resources.CommonGetString(Decrypter_("\u0084º½¹¯Ê¹\u0097\u008Aui}b", "\u0087Ã®ÇK"), 0, false));
			}
			else
			{
				AddButtons(App.Resources.CommonGetString(Decrypter_(".¸qá;ÌÏÃ°¼", "¢\u00A0\u0010XpÁø?"), 0, false), App.Resources.CommonGetString(Decrypter_(".\u009B²\u00002öÑÅÎ", "Õ®&³âË"), 0, false));
			}
			Content = content;
			Width = 400;
			base.CloseRequested += MasterKeyDialog_CloseRequested;
		}

		private void MasterKeyDialog_Toggled(object sender, EventArgs e)
		{
			bool flag = _useMasterKey.State == CheckBoxState.On;
			_keyText.Sensitive = flag;
			button.Sensitive = flag;
			// label2 is never greyed out, so its colour is the normal text colour that enabled
			// labels are reset to.
			Xwt.Drawing.Color color = flag ? label2.TextColor : SystemColors.DisabledText;
			label.TextColor = color;
			label1.TextColor = color;
			Label3.TextColor = color;
			label4.TextColor = color;
		}

		private void MasterKeyDialog_CloseRequested(object sender, CloseRequestedEventArgs args)
		{
			// While Result is null or empty the close is cancelled, so the window cannot be
			// dismissed without a result.
			if (string.IsNullOrEmpty(Result))
			{
				args.AllowClose = false;
			}
		}

		/// <summary>
		/// Each char is XORed with (s + 7k) % 255, where s is the sum of the first four key chars
		/// and k is the index. For example, s = 300 gives masks 45, 52, 59… Applying it again to
		/// the output gives back the input.
		/// </summary>
		private static string Decrypter_(string sectionStrokes, string sectionPappsi)
		{
			char num = (char)(((int)sectionPappsi[0] + (int)sectionPappsi[1] + (int)sectionPappsi[2] + (int)sectionPappsi[3]));
			char[] chars = sectionStrokes.ToCharArray();
			for (int k = 0; k < chars.Length; k++)
				chars[k] = (char)(chars[k] ^ (num + k * 7) % 255);

			return new string(chars);
		}
	}
}
