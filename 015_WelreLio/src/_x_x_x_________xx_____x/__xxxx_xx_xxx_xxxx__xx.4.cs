/*
 * Builds indented rows of settings controls for a tabbed window. Each helper wraps a label,
 * slider, combo box or other widget in a new HBox and packs it into the VBox it is given. The
 * slider-row helpers can also record each setting, key and name in a static list shared by all
 * instances, and keep a reference to the row whose name matches a given field. The two nested
 * classes are small holders: one pairs an AiModelKind with display text, the other pairs a setting
 * with its key and name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using __xxxx_x______x_x__xx_xx = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x {
	public partial class __xxxx_xx_xxx_xxxx__xx : _xxx__xxx___xx___x_xxx, ITabbedWindow {
		public class _x__x_xx__x_x_x_xxx___xx {
			public __xxxx_x______x_x__xx_xx.AiModelKind _xx_xx__x_x__xx___xxxx { get; private set; }
			private string _______xxx__x_xx______x { get; set; }

			/// <summary>
			/// ToString returns the text passed in here, so anywhere this item is turned into a
			/// string it shows that text rather than the kind.
			/// </summary>
			public _x__x_xx__x_x_x_xxx___xx(__xxxx_x______x_x__xx_xx.AiModelKind value, String text) {
				_xx_xx__x_x__xx___xxxx = value;
				_______xxx__x_xx______x = text;
			}

			public override string ToString() {
				return _______xxx__x_xx______x;
			}
		}
		public class ___xx_x_xxx_xx_x__xx__x {
			public ___x_xx_xx___xx____x_xxx ___xxx_x__x_x____x_xxxx;
			public String ___xx___xxx__x__xx_x__x;
			public string _x_x_x_xx___xxx_xx__x_x_;

			public ___xx_x_xxx_xx_x__xx__x(___x_xx_xx___xx____x_xxx setting, string key, string name) {
				___xxx_x__x_x____x_xxxx = setting;
				___xx___xxx__x__xx_x__x = key;
				_x_x_x_xx___xxx_xx__x_x_ = name;
			}
		}
		private void _x___x_x__x_x__xx__xxxx(VBox box, String text) {
			var row = new HBox();
			row.MarginLeft = 20;
			row.MarginTop = row.MarginBottom = 5;
			row.PackStart(new __xx_xx___xx_xx__xx___(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(text, 0, false)));
			box.PackStart(row);
		}
		private void __x_x___xxx_xx_x_xxxxx_x(VBox box, String text, bool flag = false) {
			box.PackStart(_x_x_xx_x_xx_x__xxxx_x_x(text, flag));
		}
		/// <summary>
		/// Starts null and is shared by every instance, so it must be assigned before a slider row
		/// is built while the flag below is false; otherwise the Add call throws.
		/// </summary>
		private static List<___xx_x_xxx_xx_x__xx__x> __xxxxx__xxx___x_xx_xxx_ = null;
		private static readonly string ____xx__x__x__x_______xx = _xx__xx_x___x_xx______x("ð\u0083±\u0091ªÒ", "");
		/// <summary>
		/// While false, every slider row built appends an entry to the static list; while true,
		/// rows are built without recording anything.
		/// </summary>
		private static bool _xxx______xxx__x_xxx____ = false;
		/// <summary>
		/// Builds a label 140 wide from the name and delegates to the overload that takes a ready
		/// label.
		/// </summary>
		private HBox ______xx__xxx_xxx_x____x(VBox box, HSlider slider, ___x_xx_xx___xx____x_xxx setting, String key, String name) {
			Label label = new __xx_xx___xx_xx__xx___(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "»`÷\u0095Ù\u001D") + name, 0, false) + _xx__xx_x___x_xx______x("\u0015", "+¿\u009E¥\u00A0ø|K")) { WidthRequest = 140 };
			return ______xx__xxx_xxx_x____x(box, slider, setting, key, name, label);
		}
		private HBox ______xx__xxx_xxx_x____x(VBox box, HSlider slider, ___x_xx_xx___xx____x_xxx setting, String key, String name, Label label) {
			if (!_xxx______xxx__x_xxx____) {
				__xxxxx__xxx___x_xx_xxx_.Add(new ___xx_x_xxx_xx_x__xx__x(setting, key, name));
			}

			HBox row = new HBox() { Spacing = 0, MarginLeft = 20 };

			// When more than one row has the matching name, the field keeps only the last one
			// built.
			if (name == __x_xx_x_xx__x_x_x__x_x) {
				_xxx__x_____xx__x__xx_ = row;
			}

			row.PackStart(label);
			// Packing order sets left-to-right layout: the name label, a text widget with index 1,
			// the slider (the only part that expands), then a text widget with index 2.
			row.PackStart(_x_xxx__x_xxx__xx___x_x(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "") + name, 1, false), true));
			row.PackStart(slider, expand: true);
			row.PackStart(_x_xxx__x_xxx__xx___x_x(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "+RCb£¶ £") + name, 2, false), false));

			box.PackStart(row);
			return row;
		}
		public override bool _xx_xxxx_xx__xx__x_ { get { return false; } }

		/// <summary>
		/// Returns the label so the caller can change it later.
		/// </summary>
		private Label ___x______xx_xx_x___xx(VBox box, ComboBox comboBox, ___x_xx_xx___xx____x_xxx setting, String key, String name, int width = 250, double marginLeft = 20) {
			var row = new HBox { MarginLeft = marginLeft };
			Label label = _xxx_____x___xx_x___xx__(setting, key, name, width);
			row.PackStart(label);
			row.PackStart(comboBox);
			box.PackStart(row);
			return label;
		}
		private void __xxx_____x_xxx_x_xx___x(VBox box, Widget widget, bool visible = true) {
			var row = new HBox();
			row.MarginLeft = 20;
			row.PackStart(widget);
			box.PackStart(row);
			// The row is packed first and then hidden, so it keeps its place in the box and can be
			// shown again.
			if (!visible) {
				row.Visible = false;
			}
		}
	}

}
