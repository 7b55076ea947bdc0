/*
 * Hosts a dialog built around one search-box widget and reports how the dialog closed. The
 * constructor stores three flags and builds the widget using two of them. It then hooks the
 * widget's events and colors it from the owner's current style. The dialog's height follows the
 * height the widget reports, plus padding. Dispose raises the first handler, or the second one if
 * the cancel method ran first; the public text properties read straight from the widget.
 */
using Ixlerio;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using System;
using System.Collections.Generic;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._xxx__xxxxxx___xx____xx;
using WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class __x_xx_x____xx_____x_xxx : _xxxx_xx__x_xxx___x_xx_x, CancellableDialog
	{
		public __x_xx_x____xx_____x_xxx(__x_xxxx_x__xxx_xx_ owner, bool primaryOption, bool secondaryOption, bool wideLayout)
			: base(owner)
		{
			// _owner must be set before BuildLayout, which passes it to the search box, and before
			// the style lookup, because CurrentBrain reads through it.
			_owner = owner;
			__xxxxx_xxxxxxx_x_xxxx_x = primaryOption;
			____xx__xx___xxx_xxxx = secondaryOption;
			___xx___x_x___x_ = wideLayout;
			// BuildLayout creates the search box, so it must run before ConfigureSearchBox and
			// ApplyColors, which both dereference it.
			BuildLayout();
			ConfigureSearchBox();
			var style = CurrentBrain.___x_x_xx__x___x_______x._xxx__xxx_x_x_____x__xx_;
			_textColor = style._x_x_xxx_x_xx_x_xxxxx_x_._xxxxxxxx_____x__xxxx_x;
			_backgroundColor = style._x_x_xxx_x_xx_x_xxxxx_x_.__xx__xx___xx__xxx_xx_x_;
			ApplyColors();
		}

		public bool __xxx___xx__x___xxx__x_ { get; set; }
		private bool _cancelled;
		public bool __xxxxx_xxxxxxx_x_xxxx_x { get; private set; }
		public bool ____xx__xx___xxx_xxxx { get; private set; }
		public bool ___xx___x_x___x_ { get; private set; }

		public WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._____xxxxx__x_xx__xx____ __x_x__xxx_xxx___x_x___x { get; private set; }

		public EventHandler _xxx_x__x_xxxxx______x;
		public EventHandler _xx_x_xxxx_x_x_x_x_xx__;

		private int _platformOffset = global::WelreLio.Common.RuntimeOptions.IsWindows ? 6 : 0;
		private __x_xxxx_x__xxx_xx_ _owner;
		private _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ _textColor, _backgroundColor;
		private const int VerticalPadding = 16;
		private float _contentHeight;
		private _xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx CurrentBrain => _owner._xxx_xxxx_x_x_x_x_xxx___;

		private void UpdateHeight()
		{
			// Height is the widget height plus 16. Until the widget reports a height,
			// _contentHeight is 0, so the first call gives 16; a reported 38 gives 54.
			var height = _contentHeight +
				VerticalPadding;
			Height = height;
		}

		private void BuildLayout()
		{
			// The search box later requests Width - 16 (484 or 304), which leaves room for its
			// margin of 8 on each side.
			Width = ___xx___x_x___x_ ? 500 : 320;
			__x_x__xxx_xxx___x_x___x = new WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._____xxxxx__x_xx__xx____(
				_owner,
				WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._____xxxxx__x_xx__xx____.
					_xx_x_xxxx____x______x_x.__x_xx_xxxx__x_xx_x__x_,
				true, true, false, false, false, __xxxxx_xxxxxxx_x_xxxx_x, ____xx__xx___xxx_xxxx, false, false);
			// The text depends on secondaryOption; each key passed to GetText is produced at run
			// time by Decode.
			__x_x__xxx_xxx___x_x___x.__x_x__x__xxxxx_x_x_x_x_ = ____xx__xx___xxx_xxxx ?
				WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
					Decode("Uq~JBS\u0015\u0001;56*\08\u001B\u0015ôïçâ³ðÃÝÌ§¯º\u009B½\u008E\u008F¾\u008AWblYuMA", "2rüo\r\u000Cr(u\u0084"), 0, false) :
				WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "(øl\u001D"), 0, false);

			__x_x__xxx_xxx___x_x___x.__xxx_xxxx_xx_x____x_x_x = -8;
			__x_x__xxx_xxx___x_x___x.WidthRequest = Width - 16;
			__x_x__xxx_xxx___x_x___x.Margin = 8;
			__x_x__xxx_xxx___x_x___x._________xx__xx__x___x__ += OnSearchBoxHeightChanged;

			Content = new VBox
			{
				VerticalPlacement = WidgetPlacement.Center,
				HeightRequest = 38,
				MarginTop = 8,
				MarginBottom = 8
			};
			((VBox)Content).PackStart(__x_x__xxx_xxx___x_x___x);

			UpdateHeight();
		}

		private void OnSearchBoxHeightChanged(object sender, _xx__xxxxxx__xxxxxx____ e)
		{
			_contentHeight = e.__x__x_x_xx________x__x;
			UpdateHeight();
		}

		protected override void _xx______xx__x_xx_x__()
		{
			__x_x__xxx_xxx___x_x___x.SetFocus();
			__x_x__xxx_xxx___x_x___x.___xxx_xx_x____x_x__x_xx(null);
		}

		private void ConfigureSearchBox()
		{
			__x_x__xxx_xxx___x_x___x.__xxxxxx_xxxx_xx_x__xxxx = WelreLio._xxxx__xxx_x___x__xx_xx._x___x_____xx_x_x____xx_._xxx_xx__x__xx___x_x__;
			// When the search box raises this event the dialog disposes itself, so Dispose raises
			// one of the two completion handlers.
			__x_x__xxx_xxx___x_x___x._x_____x_______x__x_x_x_ += (sender, e) => this.Dispose();
			__x_x__xxx_xxx___x_x___x.____xx____x___x____x_xx_(1024);
		}

		public void __x____xxx_x__x_x____()
		{
			__x_x__xxx_xxx___x_x___x.____xx_xx_xx_xx_x_xx__ = "";
			__x_x__xxx_xxx___x_x___x.____xx_xxx_x_xxxxx__x_();
			// With this flag set, Dispose raises the second handler instead of the first; the text
			// was cleared just before.
			_cancelled = true;
		}

		public List<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x> _x__xxxxxxx___x__x____x => __x_x__xxx_xxx___x_x___x._x____xx_x__x_xx___;

		/// <summary>
		/// Returns the widget text only when its current member's kind equals this enum value. If
		/// that member is null, ?. yields null, the comparison is false, and the result is null.
		/// </summary>
		public String _x__x_x_______xx_x__xxx_ => __x_x__xxx_xxx___x_x___x.___x_xxxx__xxx__x_x___?.
			_x__xx__xxx_x_x________x == __x_xxx__xxxxx_x_x_x__x._x_xxxxx__x_____x_xx__x_ ?
				__x_x__xxx_xxx___x_x___x.____xx_xx_xx_xx_x_xx__ : null;

		public String __x__xx_xx_xx_xxx_xx => __x_x__xxx_xxx___x_x___x.___x_xxxx__xxx__x_x___?.
			_x__xx__xxx_x_x________x == __x_xxx__xxxxx_x_x_x__x._xxxx___xx__x___x_xx_x_x ?
				__x_x__xxx_xxx___x_x___x.____xx_xx_xx_xx_x_xx__ : null;

		public String ______xxxxx__xx_x__x_x_x => __x_x__xxx_xxx___x_x___x.____xx_xx_xx_xx_x_xx__;

		private void ApplyColors()
		{
			ApplyTextColor();
			ApplyBackgroundColor();
		}

		private void ApplyTextColor()
		{
			__x_x__xxx_xxx___x_x___x.TextColor = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(_textColor);
		}

		private void ApplyBackgroundColor()
		{
			__x_x__xxx_xxx___x_x___x.BackgroundColor =
_x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(_backgroundColor);
		}

		/// <summary>
		/// seed is the sum of the key's first four chars, so the key needs at least four. Because %
		/// binds tighter than ^, char i is XORed with (seed + 7i) % 255; seed 300 gives 45 at index
		/// 0 and 52 at index 1. Running the method again with the same key restores the input.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// The handler call comes first, then the widget call is queued through
		/// Xwt.Application.Invoke, and only then does the base class dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!_cancelled)
			{
				_xxx_x__x_xxxxx______x?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				_xx_x_xxxx_x_x_x_x_xx__?.Invoke(this, EventArgs.Empty);
			}

			Xwt.Application.Invoke(delegate
			{
				__x_x__xxx_xxx___x_x___x.___x___x__xx_x_x___xx_x();
			}, true);

			base.Dispose(disposing);
		}

		private static readonly ILogger Logger =
WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("", "\rY®.\u0014\u007F±^\u008B}ÄÜ¤"));
	}
}
