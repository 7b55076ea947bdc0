/*
 * Shows a popup that hosts a view, fills it with content from the owner, sizes itself to the
 * content and closes on the first navigation. The constructor creates and configures the view,
 * lays it out, loads the content and then lets size reports from the view set the height.
 * Navigation may pass a target back to the owner before the popup disposes itself.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using Ixlerio._x_x;
using Ixlerio._x___xxx_xxxx_xxx_x_x__;
using Ixlerio._xx__xx_x_x_x_x_xx_xxx_;
using Ixlerio._x_xxxx___x_x_x___xxx_;
using Ixlerio._xxxxxxx__x_xx_xxxxxxx_;
using Ixlerio._x_xxxx___x____x__xx_x__;
using Ixlerio._x_xxx_x_xxxxxxxxx_xxx_;
using Ixlerio._x_x_____xx_x__xxx_x__x;
using Ixlerio._____xx__xx_xxxxxx__x_xx;
using WelreLio.Core.Resources;
using WelreLio._x_xxx_xx_x_x__xx_xxx;
namespace WelreLio.Popups
{
	public class NotePopup : _____x______x_xxxx_x_x_
	{

		#region [Global variables].............................................
		private _x___xxx_xxxx_xxx_x_x__x _owner;
		private Ixlerio._____xx__xx_xxxxxx__x_xx.IIxlerioWrapperView _view;
		private Xwt.Widget _viewWidget;
		/// <summary>
		/// Added to the height the view reports, and the ceiling for the popup height.
		/// </summary>
		private const int PopupHeightPadding = 10;
		private const int MaxPopupHeight = 400;
		#endregion

		#region [Initialization methods].......................................
		public
		NotePopup (
			_x___xxx_xxxx_xxx_x_x__x owner)
				: base(owner)
		{
			_owner = owner;
			// Also returns the view through the out parameter, and every later setting goes
			// through _view, so this call must come first.
			_viewWidget = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_
				._x____xx__x_x__x___xx_xx(Ixlerio.___xxx____xx___xxxxx_x_x.Absolute,
				                 true, out _view);
			_view._xx___x_xx____x__xxx__x.____x_x__xxxxxx__xx_x._____xx_x__x__x_x___x = Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_._xx__xx_xx_xxx_xxx_x;
			_view._xx___x_xx____x__xxx__x.____x_x__xxxxxx__xx_x._xx_xxx____x_xxxxx_____ = true;
			_view._xx___x_xx____x__xxx__x.__xx_x__xx__xxx_xx_xxxx_ = true;
			_view._xx___x_xx____x__xxx__x._x____x____x_xx_xxx__x_ = true;
			_view._xx___x_xx____x__xxx__x._____x__xx_xxxx__xxx__xx = false;
			_view._xx___x_xx____x__xxx__x.___x_____x_x___xxx_x__xx = true;
			_view._xx___x_xx____x__xxx__x.____x____xxx_x = 90;
			_view._xx___x_xx____x__xxx__x.____x_xx_x_x___xxx___xx(_owner.___xxx_xxx_xxx_x_xx_x_x_.__xxxxxx__x_xx_xxxx__xxx, false);
			_view._xx___x_xx____x__xxx__x._x_x_xxxx__x___xxx__(5, 5, 5, 5);
			// Every navigation request from the view goes to OnNavigating, which closes the popup.
			_view.__xx_____xx_x___x_x_x___ += OnNavigating;

			BuildLayout();

			var source =
				_owner._x___xx__xxxxxx_xxxxxx;

			var content = source.___x___xx__x_x___xx_xx_x(
				_owner.__x____x_x_x__x_x______.__x_x__x___xx__x_xx_xx_,
				0);
			_view._xx___x_xx____x__xxx__x.____x_x__xxxxxx__xx_x._x___x_xx_xx___x__x_xx_(
				_view._xx___x_xx____x__xxx__x.____x_x__xxxxxx__xx_x.__xx_xx_xx_xxxxx__x__xx,
				content);
			// The popup follows its content height, so a reported 150 gives 160, while 500 would
			// give 510 and is capped at 400.
			_view._x_x___xxxxxx_xx_xx___x_ +=
				(sender, e) =>
				{
					Height = Math.Min(MaxPopupHeight, PopupHeightPadding + e.__xxxx___x_x___x__x_x_x_);
				};
		}
		#endregion

		#region [Events].......................................................
		private void OnNavigating(
			object sender,
			Ixlerio._____xx__xx_xxxxxx__x_xx.__x___xx____x__xx_____xx e)
		{
			// Only targets with this prefix go to the owner, and they lose their first character
			// on the way.
			if (e._x_x__x_xxx__xxxx_xx_x_.StartsWith(Unscramble("\u0087", "X\u00bd\u00b7\u00d6\u0081\u00baoJ\u009b\n\u00c7")))
			{
				_owner.___xxx_xxx_xxx_x_xx_x_x_.___x_____xx__xx___x_x_xx(
					e._x_x__x_xxx__xxxx_xx_x_.Substring(1));
			}
			// Every navigation, whether forwarded or not, sets this flag and then disposes the
			// popup.
			e._xx__x_x_xx_xxx_x__ = true;
			Dispose();
		}
		#endregion

		#region [GUI methods]..................................................
		private void
		BuildLayout()
		{
			// This is only the starting height, which the size handler replaces.
			Height = 10;
			Width = 250;
			_viewWidget.Margin = 4;

			BackgroundColor = _x__x_x_xx__xxxxxx_xxx_._xxxx__x_x_xxx_x_x___xx_(_view.
				_xx___x_xx____x__xxx__x.__xxxxxx__x_xx_xxxx__xxx.
				_____x___x_x_x_xxxx_xxx_);
			var hbox = new HBox();
			hbox.PackStart(_viewWidget, true, true);
			Content = hbox;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (_view != null)
				_view._xx_x_x_x__x___xxx_xxx_x();
		}

		private static string Unscramble(string text, string key)
		{
			// The seed is the sum of the first four key characters, so the key needs at least
			// four, and character i is XORed with (seed + 7i) mod 255, so a seed of 100 gives
			// masks 100, 107 and 114.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
