/*
 * Shows a popup that hosts a wrapper view, configures it, loads text from the owner into it, and
 * then resizes to fit the content up to a cap. Links that start with a decoded prefix are passed
 * on to the owner, and any link click closes the popup. Disposing the popup also releases the
 * wrapper view.
 */
using System;
using Ixlerio;
using Ixlerio._x______xx__xxxxxxx_xxx;
using Ixlerio._x__xx__x_xxxxx_xx______;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class NotesPopup : _x__xxx_xxx_x_x_x__x
	{
		private _xx__x_x__x_xxx_x___xxxx owner;

		private IIxlerioWrapperView wrapperView;

		private Widget viewerWidget;

		/// <summary>
		/// Added to the content height the view reports, so content of 150 gives a popup height of
		/// 160.
		/// </summary>
		private const int HeightPadding = 10;

		/// <summary>
		/// Caps the popup height, so content reporting 500 still yields a height of 400.
		/// </summary>
		private const int MaxHeight = 400;

		public NotesPopup(_xx__x_x__x_xxx_x___xxxx owner)
			: base(owner)
		{
			this.owner = owner;
			// The factory also returns the wrapper view through the out parameter, so this call
			// must come before every wrapperView setting below.
			viewerWidget = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xxx_x___x____x_xx__x((_____xx_____x_x___xxxx_x)1, true, out wrapperView);
			wrapperView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._x__xx_x_xx_x_xxx____xx = _x_xxx_xxxx_xx__x_x_x_x.___x_____xxxx____xxxx_x;
			wrapperView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__.____x___x__x_xxx_x_ = true;
			wrapperView.___xxx_xx_xx_x___x_xxxx_._x_x_____x_x_x_x_x___x_ = true;
			wrapperView.___xxx_xx_xx_x___x_xxxx_._xxx_xxxx_xx_x_____xx = true;
			wrapperView.___xxx_xx_xx_x___x_xxxx_._x_____xxx_____x_x__xx__ = false;
			wrapperView.___xxx_xx_xx_x___x_xxxx_._x__x_x_xx_______xx_ = true;
			wrapperView.___xxx_xx_xx_x___x_xxxx_.__xxxxx_xxxx_xxx____x__ = 90;
			wrapperView.___xxx_xx_xx_x___x_xxxx_._xxxxxx_x_x_x__xxxx___x(this.owner._x__x___x___xx_xx_xx_._x_xxx_xx__x____xx_xx, false);
			wrapperView.___xxx_xx_xx_x___x_xxxx_._xx_xx___x___xxx_____x_x(5.0, 5.0, 5.0, 5.0);
			wrapperView.__xxxxx__x_x_x__xx_____ += OnLinkClicked;
			BuildLayout();
			string text = this.owner.__x__xx_______xx___x_xx._x__x_x_xxx___xxx_xxx_x_(this.owner.__x__xxx_x__xx_xxxx____x.__xx_x__xx_xxxxxxxx_, 0);
			wrapperView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._x___xx____x_xxx_x_xx__x(wrapperView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._xx_xxx__xx____x___xx__, text);
			wrapperView.__xx_xx_xxxx____xx_xx___ += ((object sender, _xx_x__x__xx__x_____x_x_ e) =>
			{
				base.Height = (double)Math.Min(MaxHeight, HeightPadding + e._xxx_x_xxx_x__x__x___x_);
			});
		}

		private void OnLinkClicked(object sender, _xxx_x_xxxx___x_xxx__ e)
		{
			// Only links with the decoded prefix go to the owner, and the link is passed with its
			// first character removed.
			if (e._xx_x_xxx__xx_x___xx_x_x.StartsWith(DecodeString("\\", "µ\u0018¼ô'\u0013")))
			{
				owner._x__x___x___xx_xx_xx_._x_xxx__xx_x__xxxx____xx(e._xx_x_xxx__xx_x___xx_x_x.Substring(1));
			}
			// Every click is marked handled and closes the popup, whether or not the link was
			// passed on.
			e.__xxxx__x___xxx____xxx = true;
			Dispose();
		}

		private void BuildLayout()
		{
			// Starts at the padding height until the content-size handler reports the real height.
			base.Height = 10.0;
			base.Width = 250.0;
			viewerWidget.Margin = 4.0;
			BackgroundColor = _xx_xxx__x___x_x_____x._xx_______xxx___xx__xx_x(wrapperView.___xxx_xx_xx_x___x_xxxx_._x_xxx_xx__x____xx_xx._xxxxx_xx__x_____x_xx_);
			HBox hBox = new HBox();
			hBox.PackStart(viewerWidget, expand: true, fill: true);
			Content = hBox;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (wrapperView != null)
			{
				wrapperView.___x___xx__x_xx__xx__x();
			}
		}

		/// <summary>
		/// Sums the key's first four characters into a 16-bit seed and XORs character i with (seed
		/// + 7i) mod 255. With seed 100, index 3 uses 121. Keys shorter than four characters throw,
		/// and applying the function twice with the same key restores the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
