/*
 * A modal Xwt dialog that asks the user to confirm switching a setting on or off, with an OK
 * button and an option check box. Every visible string is first run through Decode and then passed
 * to GetText. The constructor stores the direction, registers the dialog with a shared object,
 * then builds its content. The static entry point shows the dialog only when the shared flag
 * already equals the requested value, and writes back the opposite value only when the returned
 * result matches one decoded label.
 */
using Xwt;
using WelreLioCore.res;
using WelreLio;
using ___x_x__x____xxx_x_x__xx = WelreLioCore._xx__xxx_xxxxx.___x_x__x____xxx_x_x__xx;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class _xx_xxx__xx_xxxxx_xx_x_x : ___x_x__x____xxx_x_x__xx
	{
		CheckBox _optionCheckBox;
		_xx_xxxx_x_xxxx__xx____.__x__xxx__xxx_x_x_x____ _extraWidget;
		/// <summary>
		/// Chooses which description text is shown; it is fixed for the dialog's lifetime.
		/// </summary>
		readonly bool _isEnabling;

		public _xx_xxx__xx_xxxxx_xx_x_x (bool enabling)
		{
			_isEnabling = enabling;
			// Runs before Build, so the dialog is registered before any of its content exists.
			__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_xxx__x__x_x__x_x__x (this, true);
			Build ();
		}

		void Build ()
		{
			Title = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText (Decode ("", "Ê\u001D\u0016lÝe>gò/\u0019I ß¥g¹/f'"));  
			Width = 450;
			______x_xx___xx_x_ (____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText (Decode ("", "èe¦^}âÚ;Ä\u0001")), new string [] { ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText (Decode ("2\u0002\nñãý´ïÇ", "ô\u0098Ó\u000F|{µWF ")) });
			VBox vBox;
			Content = vBox = new VBox { Spacing = 20 };

			var description = new ____x_x_xx_x_x_xxx__x__x (____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_isEnabling ? Decode ("ÅáîúòÃ\u0085õË¡·¦¼¿\u0090®\u0083\u0091vb|AyP^\u001FkJ%.1(\u0011", "") : Decode ("", "§Ù\u009D\n")));
			vBox.PackStart (description);

			var buttonBox = new HBox ();
			vBox.PackStart (buttonBox);

			var okButton = new _x_x_xx__x_xxxx_x__xxxxx (____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode ( "J|}OEV\u0016x4,$3\u000B\n\u00033\u000CìúöèõÍÜÂ\u0093\u0088®³«\u008Eª\u0081\u0087\u0099", "")));
            okButton.Clicked += (sender, e) =>
			{
				__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___x_x___xx__xx_xxxx (Decode ("adcnV\u0016\u001C\u00156?8x)\u000C\u000E\u0010\u000Báîà»ÿÌÇ\u009EÜÐ¥¾û¬\u008B\u0087\u0094\u0098\u0089u siCYX^]6a7(\u0008\u001E\n\u0004PíøáìÅ", "\u000BªF\r£,Ã\u0081\u001AJù")); 
			};
			buttonBox.PackStart (okButton);

			_optionCheckBox = new ___x__x_xxxx_____x__ (____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode ("öÐ¡«¡²ò¤\u0098\u0090\u0088hnmfXQCG]M\u0012('/L-\u001F9\u0011ñÞö÷ÈÆË÷Ú¥¢¼", "")));
			_optionCheckBox.Toggled += (sender, e) =>
			{
				// Copies the check box state into the shared settings object on every toggle, not
				// only when the dialog closes.
				__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x_xxxxx_______xx__ = _optionCheckBox.State == CheckBoxState.On;
			};
			vBox.PackStart (_optionCheckBox);
		}

		internal static void _xxx_x_xx_xx___xx_xx__xx (bool enable)
		{
				// The condition reduces to the flag being equal to enable, so the dialog opens
				// only in that case.
				if ((enable && __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_ )
						||
						( !enable && !__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_ )
						)
				{
					_xx_xxx__xx_xxxxx_xx_x_x md = new _xx_xxx__xx_xxxxx_xx_x_x (enable);
					if (md.__xxxxxxxx___xx__x_xxxxx (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x) == ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode ("", "¥ØoÛ\u0019*æé")))
                    {
						// The flag and the following call both receive !enable, keeping the stored
						// value and the applied state in step.
						__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_ = !enable;
						__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x____x_x_x__xxxx___x__(!enable);
					}
				}
		}

		static string Decode(string text, string keySource) {
			// Needs a keySource of at least four characters; their sum wraps into a single char
			// key.
			char key = (char)(keySource[0] +
			  keySource[1] + keySource[2] + keySource[3]);
			char[] chars = text.ToCharArray();
			// Each character is XORed with a mask that grows by 7 per position modulo 255. For
			// example, with a key of 300, position 0 uses 45 and position 1 uses 52. XOR is its
			// own inverse, so the same key turns encoded text back into plain text.
			for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
			return new string(chars);
		}

	}
}
