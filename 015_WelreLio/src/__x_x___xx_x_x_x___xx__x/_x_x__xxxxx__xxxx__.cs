/*
 * Builds a settings window whose controls start from public static fields and write their states
 * back into those fields when the action handed to the base class runs, so the chosen values carry
 * over to the next instance. Each display string is decoded with a key, then passed through
 * GetText before it is shown. One checkbox governs another: while the controlling box is on, the
 * dependent box is cleared and disabled. That rule is applied on every toggle and once after the
 * window is built.
 */
using System;

using Xwt;
using Xwt.Drawing;

using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
	public class _x_x__xxxxx__xxxx__ : ___xx____x_x_x_________
	{
		/// <summary>
		/// These shared values seed the controls when the window is built; an instance overwrites
		/// them only inside the commit delegate below.
		/// </summary>
		public static bool _xxxxx___x_x___x_____x__ = true;
		public static bool _x_xxxxx___x__xxx_xxx = false;
		public static bool _xx_x_xxxx_x__x_x__x___ = false;
		public static bool _x_____x___x_xx_x_xx___x = true;
		public static bool ___x_x_x_x__x___xx_ = false;
		public static bool _xx_x_x_xx__xxxx_____xxx = false;
		public static bool _x_x_xx__x_xxx___x_xxx__ = false;
		/// <summary>
		/// Holds the chosen count itself, 1 to 20, not a list index.
		/// </summary>
		public static int _x_xx_x_xx___x__xxx = 1;
		public static bool _x_x__x__xxx_xxx___x = true;
		Xwt.CheckBox controllingCheck;
		Xwt.CheckBox dependentCheck;

		public _x_x__xxxxx__xxxx__(____x_____xx_x_x_xx___xx context)
		{
			BuildContent();
		}

		void BuildContent()
		{
			Title = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText (Decode ("»\u008a\u009a\u0098fxA\u007fMI[SY\0\"35\u000f\0@!\u0015÷æô", ""));
			Width = 280;

			VBox layout = new VBox();
			Content = layout;
			layout.PackStart(CreateSectionLabel (Decode ("ûÊÚØ§¿\u0080¼\u008c\u0086\u009a\u0090\u0098@bsuO@\0gY/+%=;2\u0005\u001b\u000eåáää", "î\u0011QW9\u0019¤?½ó\u009f©;"), true));

			ComboBox modeCombo = new _____xxx__x___xxxx__x_x() ;
			modeCombo.Items.Add(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText (Decode ("", "±\u0005|hï®MB"), 0, false));
			modeCombo.Items.Add(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText (Decode ("", "ÛÚ\u009e¤þ4Ñw\u001b],"), 0, false));
			// A false flag selects the second item and a true flag the first; the commit delegate
			// reverses this mapping.
			modeCombo.SelectedIndex = !_x_x__x__xxx_xxx___x ? 1 : 0;
			layout.PackStart(modeCombo);

			HBox countRow = new HBox();
			countRow.PackStart(new ___x_____xx_x_x_x_xx_x__ (_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText (Decode ("ÚõûûÆØáß\u00ad©»³¹\u00a0\u0082\u0093\u0095no!CmpDbK%!'-", "øÍÆûþêz\u0011\u001c_qÔäo\u0004"))));
			ComboBox countCombo = new _____xxx__x___xxxx__x_x();
			// Items are the strings 1 through 20, so an item's index is its value minus one; a
			// stored value of 3 selects index 2.
			for(int i = 1; i < 21; ++i)
			{
				countCombo.Items.Add(i.ToString());
			}
			countCombo.SelectedIndex = _x_xx_x_xx___x__xxx - 1;
			countRow.PackStart(countCombo);
			countRow.PackStart(new ___x_____xx_x_x_x_xx_x__ (_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText (Decode ("\u0081¼\u008c\u0082\u008d\u0081®agsmECj\\]/%6v\n\u00169\u001b(÷ïöþæ", ""))));
			layout.PackStart(countRow);

			layout.PackStart(CreateSectionLabel (Decode ("zU[[&8\u0001?\r\t\u001b\u0013\u0019ÀâóõÏÀ\u0080ñÕ±¯²¬¶\u0089\u0083", "\u0019\u000cYªMº\u009b1õ")));

			CheckBox firstCheck = CreateOptionCheck (Decode ("\u0085¸\u0088\u008e\u0091\u008dSmcwiAOvP!+!2r \u0002\u0018\u0014\u001bÒåûîÅÁÄÄ", "ÖÁ\u0013+\u001bæ¸®ø¦²Ôþ"), _xxxxx___x_x___x_____x__);
			controllingCheck = CreateOptionCheck (Decode ("3\u0002\u0002\u0010\u001f÷ØôôþÒÈÐÿ«¨¼¸¹Ë¼\u0092\u0088ggdCvJYTR5;", ""), _x_xxxxx___x__xxx_xxx);
			CheckBox thirdCheck = CreateOptionCheck (Decode ("ÅøÈÎÑÍ\u0092¢¢´¨\u0086\u008eµ\u0091akar2i_\\Hk.\"!<\n\u001d\u0003", "PÝ²µ\u001aÇº"), _xx_x_xxxx_x__x_x__x___);

			layout.PackStart(firstCheck);
			layout.PackStart(controllingCheck);
			layout.PackStart(thirdCheck);
			dependentCheck = CreateOptionCheck (Decode ("\u000b:\n\u0008\u0017\u000fÐìüöêÀÈ÷Ó\u00a0¤\u00a0±ó¡\u0093\u0091\u0095tljBuK^UQ44\u0019<(\u000b%\u0005\u0010\u001aôÝõéÇÇÄÄ", "\nñ..Õ\u0016d2ÃÏ="), _x_x_xx__x_xxx___x_xxx__);
			layout.PackStart(dependentCheck);
			layout.PackStart(CreateSectionLabel (Decode ("", "®³%ÁÂ½"), false));

			CheckBox fifthCheck = CreateOptionCheck (Decode ("ÍÀÀÖÙµ\u009aªº¼\u0090\u008e\u0096½hicyz\njQM)1+\u00014\u000c\u001f\u0016\u0010\u000b", "\u0005;kòÊ\u001b"), _x_____x___x_xx_x_xx___x);
			layout.PackStart(fifthCheck);

			CheckBox sixthCheck = CreateOptionCheck (Decode ("ÖéÿÿÂÜýÓÑ¥¿·½¤\u008e\u008f\u0099\u0093c%F`PB]", ""), _xx_x_x_xx__xxxx_____xxx);
			layout.PackStart(sixthCheck);

			CheckBox seventhCheck = CreateOptionCheck (Decode ("", "º²åHÀ¦a"), ___x_x_x_x__x___xx_);
			layout.PackStart(seventhCheck);
			// Control states reach the static fields only when this delegate runs; until then the
			// fields keep their earlier values.
			_xx_x__xx___x__x____xx__ (
				new Action (delegate {
					_x_x__x__xxx_xxx___x = modeCombo.SelectedIndex == 0;
					_xxxxx___x_x___x_____x__ = firstCheck.State == CheckBoxState.On;
					_x_xxxxx___x__xxx_xxx = controllingCheck.State == CheckBoxState.On;
					_xx_x_xxxx_x__x_x__x___ = thirdCheck.State == CheckBoxState.On;
					// Reverses the index mapping, so index 2 is stored as 3.
					_x_xx_x_xx___x__xxx = countCombo.SelectedIndex + 1;
					_x_x_xx__x_xxx___x_xxx__ = dependentCheck.State == CheckBoxState.On;
					_x_____x___x_xx_x_xx___x = fifthCheck.State == CheckBoxState.On;
					_xx_x_x_xx__xxxx_____xxx = sixthCheck.State == CheckBoxState.On;
					___x_x_x_x__x___xx_ = seventhCheck.State == CheckBoxState.On;
					_xxx__x_x_xx_x_xxxxx__xx = __xxx___xxx_xx_xxx_xx___.Label;
					Close();
				}
			));

			_x__xxx_xxx_xx___x_x_xxx();

			// The handler reapplies the rule on each toggle; the direct call afterwards applies it
			// to the starting state, since the controlling box may open already checked.
			controllingCheck.Toggled += delegate {
				UpdateDependentCheck();
			};
			UpdateDependentCheck();

		}

		/// <summary>
		/// Turning the controlling box off only re-enables the dependent box; its earlier checked
		/// state is not restored.
		/// </summary>
		void UpdateDependentCheck()
		{
			if (	controllingCheck.State == CheckBoxState.On)
			{
				dependentCheck.State = CheckBoxState.Off;
				dependentCheck.Sensitive = false;
			}
			else
				dependentCheck.Sensitive = true;

		}

		/// <summary>
		/// Every label except the first gets a top margin of 15 to separate sections, and every
		/// label is bold.
		/// </summary>
		Label CreateSectionLabel (string text, bool isFirst = false)
		{
			Label label = new ___x_____xx_x_x_x_xx_x__ (_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText (text));
			if(!isFirst)
				label.MarginTop = 15;
			label.Font = label.Font.WithWeight(FontWeight.Bold);
			return label;
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, truncated to a char. Each data
		/// character is XORed with (seed + index * 7) % 255, so the mask stays between 0 and 254;
		/// with a seed of 10, index 2 is XORed with 24. The mask depends only on the key and the
		/// position, so applying it twice with the same key returns the input.
		/// </summary>
		static string Decode (string data, string key) {
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = data.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
				chars [index] = (char)(chars [index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}
		/// <summary>
		/// Option boxes are indented 20 units under their section labels and start on or off from
		/// the given flag.
		/// </summary>
		CheckBox CreateOptionCheck (string text, bool isChecked)
		{
			return new _x_xxxxx_x____x_x_xx_x_x (_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText (text)) {State = isChecked ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off, MarginLeft = 20};
		}

	}
}
