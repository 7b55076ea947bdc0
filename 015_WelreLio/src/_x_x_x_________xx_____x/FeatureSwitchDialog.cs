namespace WelreLio._x_x_x_________xx_____x {
	using Xwt;
	using WelreLio.Common;
	public class FeatureSwitchDialog : __xx__x__x_xx__x_x__xxx_ {
		private CheckBox optionCheckBox;
		private _x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___ view;
		private readonly bool isEnabling;
		public FeatureSwitchDialog(bool enabling) {
			isEnabling = enabling;
			__x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x__xx____x__x__x__xxxxx(this, true);
			BuildContent();
		}
		private void BuildContent() {
			Title = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___("ÔjpjqQU{<6754:9}u2,:<34:3:5:6úØßYm6.0.0»Ä­­­ÃÏú–—˜™š\\mxozy", 0, false);
			Width = 450;
			_x_x_xxx_x__xx___x__(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___("Ôp{}´ÄÅÃÂÓv@DESLPQ", 0, false), new[] { _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ÿ±¿¦¶\u008EÉ\u00A0\u009A", "¦°}ès\u0099 \u0087"), 0, false) });
			var box = new VBox() { Spacing = 20 };
			Content = box;
			var label = new __xx_xx___xx_xx__xx___(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(isEnabling ? DecodeString("\u00160\u0001\u000B\u0001\u0012RÄøðè÷ÏÎÇÿ°\u00A0¦²¬±\u0089\u0080\u008E,Zet}@_@", "ãüU\u001C\u0088:Ù\u001B;") : DecodeString("«\u009F\u009Cict4fZNFU-(!\u001D\u0012\u000E\u0018\u0010\u000E×ïâì±àÌÝ×·»µ", "½QmsqÏæ\\Õ\"ï"), 0, false));
			box.PackStart(label);
			var buttonRow = new HBox();
			box.PackStart(buttonRow);
			var button = new _xxxx__xx_xx_x__x_x____x(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("\u0096°\u0081\u008B\u0081\u0092ÒCysiHNMFx1#'=-2\u0008\u0007\u000F¬ÅõöìËáÜÈ¤", "Ø¸\u008A¶lÏþ\u0004}"), 0, false));
			button.Clicked += (sender, e) => {
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities._xx_xx__x___xxxx_xxx_x_x(DecodeString("9,+\u0016\u001ENT\u00ADþçà°ÑÄÖØ³©¦¸ó\u0087\u0084\u009FÖegle2SB\\]/0=x;\u0011\u000B\u0001\u0010\u0016åþ¹ÿÐÀÆÒÌè¥\u00A0©\u0094\u008D", "{ÖS«OËR!\u0015\u0099º"));
			};
			buttonRow.PackStart(button);
			optionCheckBox = new __xx___xx_xx__xxxxxx(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___("ÔZ663456Zor4-/o+,))+<=37p9A7B<<úÊËÑÅ¥¥ÕÙÛÎÚÌÊ¥®¬«¥¨¦}ZalgcÎA.&)õ", 0, false));
			optionCheckBox.Toggled += (sender, e) => {
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xx_x__x____x__x_ = optionCheckBox.State == CheckBoxState.On;
			};
			box.PackStart(optionCheckBox);
		}
		internal static void _xxx__x___xxxxx_xx_x___x(bool enable) {
			if (enable && __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxxxx__xx_x_x____x_xx || !enable && !__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxxxx__xx_x_x____x_xx) {
				var dialog = new FeatureSwitchDialog(enable);
				if (dialog.___xx_x_xxx_xx_x___x_xxx(__x_xx__xxxx_x___xxxx__.Current) == _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("7\t÷þþö±ÿÈÇ", "§\u00A0eÇ1\u0084\u0088"), 0, false)) {
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxxxx__xx_x_x____x_xx = !enable;
					__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.___x__xxxxx_xx_xx__x_x_(!enable);
				}
			}
		}
		private static string DecodeString(string text, string key) {
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

			return new(chars);
		}
	}
}
