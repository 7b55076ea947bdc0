/*
 * Builds indented Xwt form rows for a tabbed window: text rows, combo-box rows, rows wrapping any
 * widget, and slider rows. Each helper packs an HBox into a caller-supplied VBox. Captions are
 * looked up through GetText from a key and an index. While a static flag is clear, the slider
 * builder also records each row's value, key and suffix in a static list shared by all instances.
 */
using System.Collections.Generic;
using WelreLio.__x_xx____x_____x__xx__x___x_x_;
using WelreLio.__x_xx____x_____x__xx__x___x_x_._x_x_x___x_x__;
using WelreLio.____x__xx_x_xxxxxxxx_xx__.__xx_x__x__xx___xx_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x__xx____x_x__xxx_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xx_xx_xx_xxxxxxxx_x_;
using WelreLio.____x__xx_x_xxxxxxxx_xx__.x__xx__xx_x____xxx__;
using WelreLio.__xx_x_x___x__xx_x_x__xx.__x_x___xx_x_xxx___xx_x;
using WelreLio.__x_xxx__x_xx__x_x_xxxx;
using WelreLio.__x_xxx__x_xx__x_x_xxxx.__xxxxx_x_x__x__x_xx_;
using WelreLio.___x_x__x____x_x__xx__x.____x_x_x__x_xx_;
using WelreLio._x__x_x_x___x_xxx_x_._xxxx_x_xx___x_x_x__;
using WelreLio.__x_xx____x_____x__xx__x___x_x_._xx_x___xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_xxxx_x__xxx____x_x_;
using WelreLio.__xx_x_x___x__xx_x_x__xx._xx___x____x_x__x_x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.xx_xxxxxx____xxx_x_xxx;
using WelreLio._xx__xx_x___xx.__x_x___x_x_xxxx;
using WelreLio.__x_xxx__x_xx__x_x_xxxx.__xxx_xx_x______x_;
using WelreLio._x_xx_xxx__x_x.__xxxx_x_xx_xxxx_x_x_xxx;
using WelreLioWindows._xxx_x__xx____x_x__xxx_x._x_xx_x______xx__x_;
using Xwt;
using Widget = Xwt.Widget;

namespace WelreLio.____xxxxx_x_xxx___x__x_ {
	public partial class _xxx_xxxxx_xxx_xxxxx__x_ : _x_x_xxxx_x__xxx____x_x_, ITabbedWindow {
		/// <summary>
		/// Packs a single text widget into the VBox, indented 20 on the left and spaced 5 above and
		/// below. Its text comes from GetText with index 0 for the given key.
		/// </summary>
		private void _____x_xx_x__xxxx_x_xx__(VBox __xxx__xxxxxx_x_, string __xx_x__xxx_xxxxxxxxxxx) {
			var __x_x_xx_ = new HBox {MarginLeft = 20};
			__x_x_xx_.MarginTop = 5;
			__x_x_xx_.MarginBottom = 5;
        	__x_x_xx_.PackStart(new __xx____x_x_xxx____x_xxx(_xxx__x__x__x_x_xx_x_x__.GetText(__xx_x__xxx_xxxxxxxxxxx, 0, false)));
			__xxx__xxxxxx_x_.PackStart(__x_x_xx_);
		}
		/// <summary>
		/// Hands the text and the optional flag (false unless passed) to ___x_x__x_x_xxxxx_x_xx and
		/// packs the widget it returns straight into the VBox.
		/// </summary>
		private void __xx_x_____xxx__x___xxx_(VBox __xx_x_xx_xx_____x_x_xx_, string _x____xx___xxx_xx_xxx_x, bool _xx__xxx_xxxx_x_xx_xxx_ = false) {
			__xx_x_xx_xx_____x_x_xx_.PackStart(___x_x__x_x_xxxxx_x_xx(_x____xx___xxx_xx_xxx_x, _xx__xxx_xxxx_x_xx_xxx_));
		}
		/// <summary>
		/// Always returns false for every instance of this window.
		/// </summary>
		public override bool _xx___xxxxx_xx____xx_x_ => false;
		/// <summary>
		/// Shared by all instances. Each slider row adds one entry here, but only while
		/// _xxx___xx_xx___x_x_x__xx is false.
		/// </summary>
		private static List<__x_xxxxx_xx_xx_x_xxxx__> _xxx_xx_xxxxx___x_x__x_x = null;
		/// <summary>
		/// Pairs a value with display text. ToString returns that text, so anything that shows the
		/// object through ToString shows the text rather than the value.
		/// </summary>
		public class __xx______xxx___x_xxxx {
			public _xx__xx_x___xx____x_x_x_ _x_xxxx__xx__x_x__x_xxx { get; private set; }
			private string _xx_xx_x_xxxx__xxx____x_ { get; set; }
			public __xx______xxx___x_xxxx(_xx__xx_x___xx____x_x_x_ value, string ___x_xx______xx__x_____) {
				_x_xxxx__xx__x_x__x_xxx = value;
				_xx_xx_x_xxxx__xxx____x_ = ___x_xx______xx__x_____;
			}
			public override string ToString() {
				return _xx_xx_x_xxxx__xxx____x_;
			}
		}
		/// <summary>
		/// One recorded slider row: its value and the two strings passed to the slider builder.
		/// </summary>
		public class __x_xxxxx_xx_xx_x_xxxx__ {
			public __x_x_x_____xx____xxx__x _x_xxx______xxx_xx_xxxx;
			public string _xxxxxxx_xx__xxxxxx__xx_;
			public string __xxx_xxx__xx_xx__xx_x_;
			public __x_xxxxx_xx_xx_x_xxxx__(__x_x_x_____xx____xxx__x __xx___xxxxxxx__x_x__x_, string __x_____x_x_x_xx__x__x, string ___x_______x____xx_x_x_) {
				_x_xxx______xxx_xx_xxxx = __xx___xxxxxxx__x_x__x_;
				_xxxxxxx_xx__xxxxxx__xx_ = __x_____x_x_x_xx__x__x;
				__xxx_xxx__xx_xx__xx_x_ = ___x_______x____xx_x_x_;
			}
		}
        /// <summary>
        /// Computed once, when the class is first used, from the two-string helper.
        /// </summary>
        static readonly string _____x__xxxxx____x_x____ = _x___x_xxxxxx__xx_xx__x("Ä¯\u00AD~W9", "[J`ær&ñôv¯\u008F");
		/// <summary>
		/// Controls whether slider rows are added to the static list; rows are recorded only while
		/// this is false.
		/// </summary>
		private static bool _xxx___xx_xx___x_x_x__xx = false;
        /// <summary>
        /// Packs a label and then the combo box, left to right, into an HBox indented by the margin
        /// (20 by default). The label is made with a default width value of 250. It is returned so
        /// the caller can change it later.
        /// </summary>
        private Label _xxxx__x_x_xxx_x__xx__x(VBox _________x_xx_xx__xxxx_, ComboBox _x_x_x_x_xx_x_xx_xx_xx_x, __x_x_x_____xx____xxx__x _xx_xx_xx_xx_xx__xxx_xxx, string ___xxxxxx___xxx_x____xx, string ___xxx__xx___x__x____xx_, int _xx_xxxxx_x_x__x_x__xx_x = 250, double _xxx_xx__xxx__xx___x_ = 20) {
			var __xx_xx_x_xxxx_xxx___x____ = new HBox {
				MarginLeft = _xxx_xx__xxx__xx___x_
			};
            var __xx_xxxxxxx__xx_x___x___ = _xx______xxx__xxx_x____x(_xx_xx_xx_xx_xx__xxx_xxx, ___xxxxxx___xxx_x____xx, ___xxx__xx___x__x____xx_, _xx_xxxxx_x_x__x_x__xx_x);
            __xx_xx_x_xxxx_xxx___x____.PackStart(__xx_xxxxxxx__xx_x___x___);
            __xx_xx_x_xxxx_xxx___x____.PackStart(_x_x_x_x_xx_x_xx_xx_xx_x);
            _________x_xx_xx__xxxx_.PackStart(__xx_xx_x_xxxx_xxx___x____);
            return __xx_xxxxxxx__xx_x___x___;
        }
		/// <summary>
		/// Passing false hides the wrapping HBox rather than the widget, so the row stays in the
		/// VBox but is not shown.
		/// </summary>
		private void ___x___x_xxxxx_xx_xxx(VBox _____x_____xx_xxxx____, Widget _x___x___xx______xxx_x_, bool _xxx_xx_x_x__x__x_x_x_ = true) {
			var ____xx_x_x_ = new HBox {
				MarginLeft = 20
			};
			____xx_x_x_.PackStart(_x___x___xx______xxx_x_);
			_____x_____xx_xxxx____.PackStart(____xx_x_x_);
			if (!_xxx_xx_x_x__x__x_x_x_) {
				____xx_x_x_.Visible = false;
			}
		}
		/// <summary>
		/// Makes a caption 140 wide from GetText (index 0) of a helper prefix joined with the key,
		/// plus a helper suffix. It then hands the caption to the overload that builds the row.
		/// </summary>
		private HBox _xxx__x_xxx_x_xxx___x___(VBox ______xx_x_x____xxxxxxx_, HSlider _x___x_xxxxx_xx__x_x__x_, __x_x_x_____xx____xxx__x ____x_xx_xxxxx_xx_xx__, string __xx___x___xxxxx____x___, string _____xx_x__xx_x_xx_x___x) {
			var __x_x___xx = new __xx____x_x_xxx____x_xxx(_xxx__x__x__x_x_xx_x_x__.GetText(_x___x_xxxxxx__xx_xx__x("F`q{qB\u0002cH$.*$8\n\b\u0017\n®", "\u008Eô\rq¹±\u008D·~3") + _____xx_x__xx_x_xx_x___x, 0, false) + _x___x_xxxxxx__xx_xx__x("/", "â¿¦Ëá\tpwÂ")) {
				WidthRequest = 140
			};
			return _xxx__x_xxx_x_xxx___x___(______xx_x_x____xxxxxxx_, _x___x_xxxxx_xx__x_x__x_, ____x_xx_xxxxx_xx_xx__, __xx___x___xxxxx____x___, _____xx_x__xx_x_xx_x___x, __x_x___xx);
		}
		private HBox _xxx__x_xxx_x_xxx___x___(VBox ______xx_x_x____xxxxxxx_, HSlider _x___x_xxxxx_xx__x_x__x_, __x_x_x_____xx____xxx__x ____x_xx_xxxxx_xx_xx__, string __xx___x___xxxxx____x___, string _____xx_x__xx_x_xx_x___x, Label _xxx__xx___xxx___xxxxxx) {
			// Recording depends on the static flag, so every instance appends to the same list
			// while the flag stays false.
			if (!_xxx___xx_xx___x_x_x__xx) {
				_xxx_xx_xxxxx___x_x__x_x.Add(new __x_xxxxx_xx_xx_x_xxxx__(____x_xx_xxxxx_xx_xx__, __xx___x___xxxxx____x___, _____xx_x__xx_x_xx_x___x));
			}
			var __x_x___ = new HBox {
				Spacing = 0,
				MarginLeft = 20
			};
			// When the key equals _xx_x_xx_xx__x_x_x____x_, this row is kept in
			// ___x____xx__xxx__xxxxx_ so that it can be reached after building.
			if (_____xx_x__xx_x_xx_x___x == _xx_x_xx_xx__x_x_x____x_) {
				___x____xx__xxx__xxxxx_ = __x_x___;
            }
			__x_x___.PackStart(_xxx__xx___xxx___xxxxxx);
			// Row order is caption, GetText index 1 text, slider, then GetText index 2 text. Each
			// text key is a helper prefix joined with the row key.
			__x_x___.PackStart(____x__x_xx_xxxx___xx_x_(_xxx__x__x__x_x_xx_x_x__.GetText(_x___x_xxxxxx__xx_xx__x("", "dÉ¾;.sãG`\u0081Kº\u000CÐ\u0094") + _____xx_x__xx_x_xx_x___x, 1, false), true));
			// Packed with expand set to true, so the slider takes the width the texts on either
			// side leave free.
			__x_x___.PackStart(_x___x_xxxxx_xx__x_x__x_, true);
			__x_x___.PackStart(____x__x_xx_xxxx___xx_x_(_xxx__x__x__x_x_xx_x_x__.GetText(_x___x_xxxxxx__xx_xx__x("", "​") + _____xx_x__xx_x_xx_x___x, 2, false)));
			______xx_x_x____xxxxxxx_.PackStart(__x_x___);
			return __x_x___;
		}
	}
}
