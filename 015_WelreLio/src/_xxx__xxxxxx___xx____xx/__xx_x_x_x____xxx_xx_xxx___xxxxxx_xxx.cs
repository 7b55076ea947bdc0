/*
 * Builds four dialog classes from one pattern, with every visible string passed through a local
 * Decode and then through _xx___x_xx__x__xx_xxxxx_.GetText. Three subclasses of
 * __x___xx_____x_x___x___x stack labels and two checkboxes in a VBox. The inherited
 * _x__xx_xxx_x_x___x_xxxx_ member is made sensitive only while both boxes are On, and it is
 * re-evaluated on every toggle. The fourth class hands decoded texts, a width of 140 and a
 * callback to its base, then registers a delegate that closes it and passes a new object to a
 * method reached through _x_xxxxxxxxx_xxx_x_xx_x.
 */
using System;
using Xwt.Drawing;
using Xwt;
using System.Runtime.CompilerServices;
using WelreLio;
using WelreLio._x_xxx__xx_xxx___;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	/// <summary>
	/// Takes a title and a flag; when the flag is true, an extra label appears between the message
	/// and the checkboxes.
	/// </summary>
	public class __x__xx__xxx_x_xxxxx__ : __x___xx_____x_x___x___x
	{

		/// <summary>
		/// Both checkboxes stay null until BuildUi creates them, so nothing may read them before
		/// BuildUi has run.
		/// </summary>
		private CheckBox _firstCheckBox = null;
		private CheckBox _secondCheckBox = null;
		private string _title;
		private bool _showNote;

		public __x__xx__xxx_x_xxxxx__(string title, bool showNote) : base()
		{
			_title = title;
			_showNote = showNote;
			// BuildUi must run before the Toggled handlers are attached, because it is what
			// creates the checkboxes; in the other order the subscriptions would dereference null.
			BuildUi();
			_firstCheckBox.Toggled += delegate (object sender, EventArgs e)
			{
				UpdateConfirmSensitivity();
			};
			_secondCheckBox.Toggled += delegate (object sender, EventArgs e)
			{
				UpdateConfirmSensitivity();
			};
		}

		/// <summary>
		/// The gate is an AND of the two states: with only one box On, or either in any other
		/// state, the member stays insensitive.
		/// </summary>
		void UpdateConfirmSensitivity()
		{
			_x__xx_xxx_x_x___x_xxxx_.Sensitive = _firstCheckBox.State == CheckBoxState.On && _secondCheckBox.State == CheckBoxState.On;
		}

		void BuildUi()
		{
			// The title is the constructor argument as given and is not decoded; the width of 350
			// leaves room for the 330-wide labels.
			Title = _title;
			Width = 350;
			_xx_x__xxxxx_xx__x___(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("7\u0013àäàñ³åØÁÐ§©\u008C§½\u008A\u0084¶\u008Dic ToPCVV", "µé¿\u0014B\u000BíÐxÖ_YL"), 0, false),
				new string[] { _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "Â.æÈóS$o\u0007\u0005"), 0, false) });
			VBox box = new VBox();
			Content = box;
			Label messageLabel = new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("/+048<8D<L\"\";&3+\t19)9", "M}XyUVp}A\u001F"), 0, false)) {
				MarginBottom = 10,
				WidthRequest = 330,
				Wrap = Xwt.WrapMode.Word,
			};
			Label noteLabel = null;
			// noteLabel stays null when the flag is false, and that null is what skips packing it
			// below.
			if (_showNote)
			{
				noteLabel = new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("&7*,>-66;>1", "ÓD\u001C·\u00AD<Òd÷"), 0, false)) {
					MarginBottom = 10,
					WidthRequest = 330,
					Wrap = Xwt.WrapMode.Word,
				};
			}
			_firstCheckBox = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("-\u0019\u0016\u0012êë½ÛÒÛÆÑÓ\u0086¹³°\u008E\u00A0\u009B\u009C\u0098*BZxVBow] !$(", ""), 0, false)) { MarginLeft = 20};
			_secondCheckBox = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "ÉÍ{ïd\u008Aâ^íÉo"), 0, false)) { MarginLeft = 20};
			box.PackStart(messageLabel);
			// The pack order sets the top-to-bottom layout: message, optional note, then the two
			// checkboxes.
			if (noteLabel != null)
			{
				box.PackStart(noteLabel);
			}
			box.PackStart(_firstCheckBox);
			box.PackStart(_secondCheckBox);
			// This syncs the gate once with the initial checkbox states, since no Toggled event
			// fires during construction.
			UpdateConfirmSensitivity();
		}

		/// <summary>
		/// XORs each char with (seed + i*7) % 255, where seed is the sum of key's first four chars,
		/// truncated to 16 bits by the char cast. For example, with a seed of 100, index 2 uses
		/// mask 114. Each mask is 0–254, so only the low byte changes, and applying the same key
		/// again restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i += 1)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

	}

	/// <summary>
	/// Mirrors the first class, but isAlternate picks between two texts for the title, the header
	/// and the message; the title and header texts are formatted with subject.
	/// </summary>
	public class _x_xxx__x_xx____xxx_xxxx : __x___xx_____x_x___x___x
	{
		private CheckBox _firstCheckBox = null;
		private CheckBox _secondCheckBox = null;
		private string _subject;
		private bool _isAlternate;

		public _x_xxx__x_xx____xxx_xxxx(string subject, bool isAlternate) : base()
		{
			_subject = subject;
			_isAlternate = isAlternate;
			BuildUi();
			_firstCheckBox.Toggled += delegate (object sender, EventArgs e)
			{
				UpdateConfirmSensitivity();
			};
			_secondCheckBox.Toggled += delegate (object sender, EventArgs e)
			{
				UpdateConfirmSensitivity();
			};
		}

		void UpdateConfirmSensitivity()
		{
			_x__xx_xxx_x_x___x_xxxx_.Sensitive = _firstCheckBox.State == CheckBoxState.On && _secondCheckBox.State == CheckBoxState.On;
		}

		void BuildUi()
		{
			// The title uses the GetText overload that takes subject, unlike the (0, false) form
			// used elsewhere.
			Title = (_isAlternate ? _xx___x_xx__x__xx_xxxxx_.GetText(Decode("6\u0010áëáò²çÏÝÝË£\u008F¦º\u008B\u0087Þ£\u0097raqIGD_C[", "².¶Ú\u007Fë°K\u000C×\u0084\u008FK\u0001wN6"), 	_subject) : _xx___x_xx__x__xx_xxxxx_.GetText(Decode("sW$ <=O,\n\u001A\u0018ðîÐëÁÎÀ\u009Bèª¾½½", "ÕÀo1Ï\u0087b)Fä"), 	_subject));
			Width = 350;
			_xx_x__xxxxx_xx__x___(_xx___x_xx__x__xx_xxxxx_.GetText(Decode(";õóúúò\u008DîÔÔÚ²¨", ""), 0, false), 
				new string[] { _xx___x_xx__x__xx_xxxxx_.GetText(Decode(";õóúúò\u008DéÐÖÜ£¡", "|Ñ\u009F\u008B¢{Xõ"), 0, false) });
			VBox box = new VBox();
			Content = box;
			Label headerLabel = new __xxx__x______x_x__x(_isAlternate ? 
					_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 	_subject) : 
					_xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÛÏÌØÔ¥ç\u0094²²\u0080\u0098\u0096¸phyy0rMAT(&(", "\n8O\u000Egr-¸"), _subject)) {
				Margin = 10,
				WidthRequest = 330,
				Wrap = Xwt.WrapMode.Word,
				TextAlignment = Xwt.Alignment.Center,
			};
			// This is applied after construction because it derives from the label's current font,
			// bumping it to size 14 and bold; the colour comes from a static member of
			// _x_xxx_x_xxx_xx_xx__x_x_.
			headerLabel.Font = headerLabel.Font.WithSize(14).WithWeight(Xwt.Drawing.FontWeight.Bold);
			headerLabel.TextColor = _x_xxx_x_xxx_xx_xx__x_x_.____x_x_____xxxx_xx_xx_;
			Label messageLabel = new __xxx__x______x_x__x(_isAlternate ? _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "£3:0Ôp"), 0, false) : 
					_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "\u0091vlà\u0087*'f"), 0, false)) {
				MarginBottom = 10,
				WidthRequest = 330,
				Wrap = Xwt.WrapMode.Word,
			};
			_firstCheckBox = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u0086\u00A0±»±\u0082Â·\u009Fnldr\\WMZTo\u000C*:8\u0010\u000E3\u0015ìÎàóóÑÇÐÌÖ©£", "xj\u001AÅ£dª"), 0, false)) { MarginLeft = 20};
			_secondCheckBox = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("\t=:\u000E\u0006\u0017Y:ààöîÄêÝ×Ôªå\u0086±\u0089\u0094\u00AD\u0094\u0092jdf[Er@QS-/", "Us£à¤«å¢\u0001þÈ\u0014j"), 0, false)) { MarginLeft = 20};
			// The header goes first and has a uniform margin of 10, while the other labels set
			// only a bottom margin.
			box.PackStart(headerLabel);
			box.PackStart(messageLabel);
			box.PackStart(_firstCheckBox);
			box.PackStart(_secondCheckBox);
			UpdateConfirmSensitivity();
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i += 1)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

	}


	/// <summary>
	/// Takes no arguments, so its title, message and both checkbox texts are fixed.
	/// </summary>
	public class __x_x__x___xx_xx_x_xx_ : __x___xx_____x_x___x___x
	{
		private CheckBox _firstCheckBox = null;
		private CheckBox _secondCheckBox = null;

		public __x_x__x___xx_xx_x_xx_() : base()
		{
			BuildUi();
			_firstCheckBox.Toggled += delegate (object sender, EventArgs e)
			{
				UpdateConfirmSensitivity();
			};
			_secondCheckBox.Toggled += delegate (object sender, EventArgs e)
			{
				UpdateConfirmSensitivity();
			};
		}

		void UpdateConfirmSensitivity()
		{
			_x__xx_xxx_x_x___x_xxxx_.Sensitive = _firstCheckBox.State == CheckBoxState.On && _secondCheckBox.State == CheckBoxState.On;
		}

		void BuildUi()
		{
			Title = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u0005!.:2\u0003E1\u0011áééðÞÑËØÖÌ\u0082¤¦¾\u0081\u009D\u009F\u0085\u0087I{qiP@TRl /<7\u000C\r\u0001\u0012\u001Cðâý÷\u008EóÇÁÐ¦", "xdU\u000Fß\u00AD^\u0015¿/\\Q"), 0, false);
			Width = 350;
			_xx_x__xxxxx_xx__x___(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "×bi\u0007HÓH"), 0, false), 
				new string[] { _xx___x_xx__x__xx_xxxxx_.GetText(Decode(">öþå÷ñ\u0088îÕÕ¡¬¼", "Ê×òæá!õí"), 0, false) });
			VBox box = new VBox();
			Content = box;
			Label messageLabel = new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode
				("éÝÚ®¦·ù\u009D\u008D\u008D\u009D\u009DgKbvwK_wS3-,\"2\u0016\u0012=\u000FåõüüøÆøÔÛÐ«\u00A0±µ\u0086\u0088\u0084\u009E\u0091h#CzPGYYY", "õéÚ\u007FÿÕ\u008D\u00BFî\u00AD¦½\u0001\u0003ÿ\u007FR\u008CÒçû÷é\u0088Ãûì\u008E§\u0081\u0089\u0085\u008Dµ{&s8c]V]<Q,U#]1R90m"), 0, false)) {
				MarginBottom = 10,
				WidthRequest = 330,
				Wrap = Xwt.WrapMode.Word,
			};
			_firstCheckBox = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("z,-?5\u0006F,\u001E\u001Cêì÷ÛÒÆÇÛÏ\u0087££½¼\u0092\u0082\u0086\u0082L|tjmOIQi'*?:3\0\u0002\u0017\u001Bõáàø³ôÄÝË\u0090¢¼³³\u0091\u0087\u0090\u0096cb", "\u0016°A6)V|Et¦"), 0, false)) { MarginLeft = 20};
			_secondCheckBox = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("Uq~JBS\u0015\u0001!199\0.\u0001\u001BèæüÒôÖÎÑÍ¯µ·\u009Aª\u0086\u0098\u0083\u0091db\\p\u007FLG\\]Q\", 2\r\u0007^'\u0011öÿúøÍÍìÙÏ¶¾¢\u00AD\u0089\u0088\u0080", "ÆÚ\u0018Wùz\u0087"), 0, false)) { MarginLeft = 20};
			box.PackStart(messageLabel);
			// The second checkbox is packed above the first, so on screen they appear in reverse
			// order of their fields; the AND gate does not depend on this order.
			box.PackStart(_secondCheckBox);
			box.PackStart(_firstCheckBox);
			UpdateConfirmSensitivity();
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i += 1)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	/// <summary>
	/// Unlike the others, this one builds nothing itself: it passes two decoded texts, null, 140,
	/// the caller's callback and false to the _x_xxx_____x_x_x__x____x constructor.
	/// </summary>
	public class __x_x_x____x__x__x_____x : _x_xxx_____x_x_x__x____x
	{
		public __x_x_x____x__x__x_____x(Action<string> callback) : base(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÞÈÉÃÙÚê\u0088\u00A0¼\u0081\u0093\u008B·\u008Eeb|7tNZYY", "FtÓ\u000C)\u009E\u000B"), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(Decode("bDUW-.~\u0014,\0\r\u0007\u001FÃúîÿó\u008AéÀØ©©\u0080´±\u0086", "± `óO"), 0, false), null, 140, callback, false)
		{
			// The delegate calls Close first and only then constructs the object it passes on, so
			// that call runs after this instance has been closed.
			_x_xx_xxxxx_x_x__xxx_x_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÖðÁËÁÒ\u0092\u0080¸´¹«\u0083¯\u0086\u009Ajd?QrVBFO", ""), 0, false), delegate
			{
				Close();
				_x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_.____x__x_xxxxxx_xx>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));
			});
		}

		/// <summary>
		/// This is an identical copy of the XOR routine above, kept private to this class; only the
		/// first four characters of key affect the result.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i += 1)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
