/*
 * Extends a toolbar with a checkbox that shows how many of a filter's ids appear in a set of
 * entries. The checkbox stays hidden while that count is zero, and its toggles are forwarded to a
 * shared object. Both constructors let the base class set up its item lists first and then build
 * the checkbox from them, so filterCheckBox is created only if a matching item exists.
 * UpdateLayout places checkbox and label children left to right within the width the base reports
 * and hides any that do not fit. It then refreshes the checkbox count, visibility and label
 * through RefreshFilterCheckBox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ___x____x_x__x_x_x__xxx_;
using ___x____x_x__x_x_x__xxx_._xx_x__x__x_x__x__x____;
using _xx_xx_x__xx______x____x;
using _xx_xx_x__xx______x____x._xxx_x__x_xxx__x__x___x;
using _xx_xx_x__xx______x____x._xxx_x__x_xxx__x__x___x._x_x__xxxxxx__xx___;
using _xx_xx_x__xx______x____x._xxx_x__x_xxx__x__x___x._xxx______x_xxxx_xx;
using _xx_xx_x__xx______x____x._xxxxx_x__xxx_xx___xx;
using WelreLio;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
	public class FilterToolbar : ____x_x_x_x_xx_xx_xx_x_x {
		public bool IsChecked {
			get {
				// Only the On state counts; Off and Mixed both read as false.
				return filterCheckBox.State == Xwt.CheckBoxState.On;
			}
		}

		private Xwt.CheckBox filterCheckBox;

		#region public

		public FilterToolbar(IReadOnlyCollection<_xxx___xx_____xx> leftItems, IReadOnlyCollection<_xxx___xx_____xx> rightItems, double height) : base(leftItems, rightItems, height) {
			CreateFilterCheckBox();
		}

		public FilterToolbar(Guid id, WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx mode, IReadOnlyCollection<_xxx___xx_____xx> largeItems, IReadOnlyCollection<_xxx___xx_____xx> mediumItems, IReadOnlyCollection<_xxx___xx_____xx> smallItems, IReadOnlyCollection<_xxx___xx_____xx> leftItems, IReadOnlyCollection<_xxx___xx_____xx> rightItems, WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ owner, double height) : base(id, mode, largeItems, mediumItems, smallItems, leftItems, rightItems, owner, height) {
			CreateFilterCheckBox();
		}

		#endregion

		private void CreateFilterCheckBox() {
			// Each item of the matching kind gets a new checkbox registered in the item-to-widget
			// map, and the field keeps the last one created.
			foreach (var item in _xxx___x_xx__xxx__xxx__())
				if (item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._xx__x_x_x_xx______x_) {
					var matchCount = CountMatches(_xxxxx_____x_xxxx___x._x____xx___x______x_____);
					// The width is 132 or 135 px depending on a static flag, and UpdateLayout uses
					// this WidthRequest to decide whether the box fits.
					filterCheckBox = new Xwt.CheckBox() {
						TextColor = _x__xx__xx__xxxx_xx__x_._____xx_____x__x__xx_x,
						WidthRequest = WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx ? 132 : 135
					};
					filterCheckBox.State = Xwt.CheckBoxState.Off;
					filterCheckBox.Toggled += (sender, e) => OnFilterToggled(sender, e);
					// The box starts hidden when no ids match, the same rule RefreshFilterCheckBox
					// applies again later.
					filterCheckBox.Visible = matchCount > 0;
					UpdateCheckBoxLabel();
					_xxxxx_xx_x_____x_x__xxx.Add(item, filterCheckBox);
					AddChild(filterCheckBox);
				}
		}

		private void UpdateCheckBoxLabel() {
			var matchCount = CountMatches(_xxxxx_____x_xxxx___x._x____xx___x______x_____);
			// The label text comes from a localized lookup keyed by a decoded string, and the
			// count is formatted with a second decoded format string.
			filterCheckBox.Label = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("MzqNK_\\\u0011\u0004?52\u000CG#\u001F\u0011òÄúþÅÍÁôÏ¥¢¼ª", "ÃÖA2"), matchCount.ToString(DecodeString("2³", "EÖpï")));
		}

		protected override void UpdateLayout(out double availableWidth, out bool split, out double position) {
			base.UpdateLayout(out availableWidth, out split, out position);
			var width = base.Bounds.Width;
			var height = base.Bounds.Height;
			// When the toolbar is too small to lay out, the out values from the base call are
			// returned unchanged.
			if (width < 100 || height < 1)
				return;
			var maxWidth = availableWidth;
			// In split mode, only half the available width is used for these children.
			if (split)
				maxWidth /= 2;
			____x_x_x_x_xx_xx_xx_x_x._xxxxxxxxx___xxxxxxx_x_x layoutSize = ____x_x_x_x_xx_xx_xx_x_x._xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x;
			// Layout starts from a default set and switches to another when maxWidth is below the
			// width measured for the set being tested; the first test that fails to fit decides.
			if (maxWidth < ____xxxx__xxx__xx___x_(__xxxxx__x______x__xx___[____x_x_x_x_xx_xx_xx_x_x._xxxxxxxxx___xxxxxxx_x_x.__x_x_x_x___xx_xx_x__xx_]))
				layoutSize = ____x_x_x_x_xx_xx_xx_x_x._xxxxxxxxx___xxxxxxx_x_x._x___xxxxx__xxxx_x__x;
			else if (maxWidth < ____xxxx__xxx__xx___x_(__xxxxx__x______x__xx___[____x_x_x_x_xx_xx_xx_x_x._xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x]))
				layoutSize = ____x_x_x_x_xx_xx_xx_x_x._xxxxxxxxx___xxxxxxx_x_x.__x_x_x_x___xx_xx_x__xx_;
			var items = new List<_xxx___xx_____xx>();
			if (__xxxxx__x______x__xx___[layoutSize] != null) {
				items.AddRange(__xxxxx__x______x__xx___[layoutSize]);
				foreach (var item in items) {
					if (_xx_x___x_x_xxx____x____(item)) {
						if (_xxxxx_xx_x_____x_x__xxx[item] is Xwt.CheckBox) {
							var checkBox = _xxxxx_xx_x_____x_x__xxx[item] as Xwt.CheckBox;
							// Each child that fits is placed at the running position and advances
							// it. Example: position 200 with WidthRequest 132 gives a right edge
							// of 332, which is used only if maxWidth exceeds 332.
							var checkBoxRight = position + checkBox.WidthRequest;
							if (checkBoxRight < maxWidth) {
								// The checkbox is 15 px high and labels are 28 px, both centred
								// vertically. A child that does not fit gets an empty rectangle,
								// which hides it, and a narrower child after it can still be
								// placed.
								var checkBoxHeight = 15d;
								var checkBoxTop = height / 2 - checkBoxHeight / 2;
								base.SetChildBounds(checkBox, new Xwt.Rectangle(position, checkBoxTop, checkBox.WidthRequest, checkBoxHeight));
								position = checkBoxRight;
							} else
								base.SetChildBounds(checkBox, new Xwt.Rectangle(0, 0, 0, 0));
						} else if (_xxxxx_xx_x_____x_x__xxx[item] is Xwt.Label) {
							var label = _xxxxx_xx_x_____x_x__xxx[item] as Xwt.Label;
							var labelRight = position + label.WidthRequest;
							if (labelRight < maxWidth) {
								var labelHeight = 28d;
								var labelTop = height / 2 - labelHeight / 2;
								base.SetChildBounds(label, new Xwt.Rectangle(position, labelTop, label.WidthRequest, labelHeight));
								position = labelRight;
							} else
								base.SetChildBounds(label, new Xwt.Rectangle(0, 0, 0, 0));
						}
					}
				}
			}
			// While that object is set, the checkbox is refreshed on every layout pass.
			if (__x_xx_x_____xx_x_xxxx_x.__x_x_xx_xx_xxx_xx___xxx != null) RefreshFilterCheckBox();
		}

		public void RefreshFilterCheckBox() {
			var matchCount = CountMatches(_xxxxx_____x_xxxx___x._x____xx___x______x_____);
			var items = _xxx___x_xx__xxx__xxx__();
			filterCheckBox.Visible = matchCount > 0;
			UpdateCheckBoxLabel();
			// Hiding the box also unchecks it, so IsChecked reads false while the box is not
			// shown.
			if (!filterCheckBox.Visible)
				filterCheckBox.State = Xwt.CheckBoxState.Off;
			// The last separator-kind item is shown or hidden together with the checkbox.
			var lastSeparator = items.LastOrDefault(item => item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._x___x__x_xxxx__xx__x);
			if (lastSeparator != null)
				(_xxxxx_xx_x_____x_x__xxx[lastSeparator] as _____x__xx_______xxx_x_x).Visible = matchCount > 0;
			__x_x___x_xx______x_xx__();
		}

		private int CountMatches(Guid filterId) {
			// Starts from the ids for filterId and, unless filterId is the one special id, also
			// appends the ids for that special id.
			var ids = _xxxxx_____x_xxxx___x._x_x_x_x__x_x___xxxxx_xx._x__x___x_x_x___xx_____(filterId);
			var count = 0;
			if (filterId != WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__)
				ids.AddRange(_xxxxx_____x_xxxx___x._x_x_x_x__x_x___xxxxx_xx._x__x___x_x_x___xx_____(WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__));
			var entries = __x_xx_x_____xx_x_xxxx_x.__x_x_xx_xx_xxx_xx___xxx?.__x___xxxxxx_xxxxx_x_x__;
			// Ids are counted, not entries: an id listed twice counts twice, and null entries give
			// 0. Example: ids a, b and c with entries holding a and c give 2.
			if (entries != null)
				foreach (var id in ids)
					if (entries.Any(entry => entry.___xxx_xx_______xx___x__ == id))
						count++;
			return count;
		}

		private void OnFilterToggled(object sender, EventArgs e) {
			// The toggle is forwarded to the shared object without reading the new state;
			// IsChecked exposes that state.
			__x_xx_x_____xx_x_xxxx_x.__x_x_xx_xx_xxx_xx___xxx._x_xxxxx_x_xxxxxxx_x____();
		}

		/// <summary>
		/// Reverses a per-character XOR. The seed is the sum of the key's first four characters,
		/// and character i is XORed with (seed + 7i) mod 255, since % binds tighter than ^.
		/// Example: a seed of 100 gives masks 100, 107 and 114 for i from 0 to 2. Running it twice
		/// restores the input, and the key needs at least four characters.
		/// </summary>
		private static string DecodeString(string encoded, string key) {
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
