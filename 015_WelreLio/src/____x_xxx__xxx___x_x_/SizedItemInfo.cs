/*
 * Defines an immutable record of an item's index, width, height and style snapshot, and a popup
 * that hosts an HTML-mode wrapper view. The popup's constructor configures the view, subscribes to
 * its link event, builds the layout, loads placeholder text into the first block and resizes the
 * popup whenever a view event supplies a value. A link click forwards the URL, minus a
 * one-character prefix, to the owner only when that decoded prefix matches. Every click then marks
 * the event handled and disposes the popup, which also releases the view.
 */
using System;
using WelreLio.____x_xx__xxx_xx__x____;
using WelreLio.__xx_xx_x___xx_xx_x_xx_;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class SizedItemInfo
	{
		public readonly int Index;

		public readonly float Width;

		public readonly float Height;

		public readonly Ixlerio._x__xx__xx__x_x___xx_x_x.SelectionStateSnapshot Style;

		public SizedItemInfo(int index, float width, float height, Ixlerio._x__xx__xx__x_x___xx_x_x.SelectionStateSnapshot style)
		{
			Index = index;
			Width = width;
			Height = height;
			Style = style;
		}
	}

	public class NotePreviewPopup : _x___x_xx_xxx___xx__xx__
	{
		private _______x__xx_x_xx______x owner;

		private Ixlerio.IIxlerioWrapperView contentView;

		private Xwt.Widget contentWidget;

		private const int ContentPadding = 10;

		private const int MaxHeight = 400;

		public NotePreviewPopup(_______x__xx_x_xx______x owner) : base(owner)
		{
			this.owner = owner;
			// The returned widget is what gets packed into the layout, while contentView, from the
			// out parameter, is what gets configured; BuildLayout needs both, so it runs after
			// this line.
			contentWidget = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xxxxx_xx_x__xx_xx__xx(Ixlerio.___x___x_x___xx__xx_xxx.Html, true, out contentView);
			contentView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.Mode = Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.Automatic;
			contentView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.____x_____x__x____x___ = true;
			contentView.__xxxxxx__x_xx_x_x___x_.__xx_____xxxx_x_xxx___x_ = true;
			contentView.__xxxxxx__x_xx_x_x___x_.__x_xx___x__x_x__x__ = true;
			contentView.__xxxxxx__x_xx_x_x___x_.__xx_xx_xxx_xxx_x_x__x_x = false;
			contentView.__xxxxxx__x_xx_x_x___x_._x__xx____x_____x____x_x = true;
			contentView.__xxxxxx__x_xx_x_x___x_._x__x_x_x_x_x_x_xx__x_x = 90;
			contentView.__xxxxxx__x_xx_x_x___x_.______xx___x_x____xxxx(owner._x___x____xxx__x_x__x._xx__xxxx_xxxxxxx_xxxxxx, false);
			contentView.__xxxxxx__x_xx_x_x___x_._______x______x_xx__x(5, 5, 5, 5);
			contentView.___x_xx__xxxx_xxx______ += OnLinkClicked;
			BuildLayout();
			string content = owner.___x_xxxxxx_x__x_x_x__x_.GetPlaceholderText(owner.___xxx_xx_xx__________._x_xx__xxx_____xxx_x__x_, 0);
			contentView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(contentView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.FirstBlock, content);
			contentView._x_xxxx___x__xx_xxx_x += (object sender, Ixlerio._xx__xxxx_xxxxx_xxx_____.___xxxxxxx_x__xx__x___ e) =>
			{
				// Height follows the reported value plus 10 padding, capped at 400; a value of 150
				// gives 160, and 500 gives 400.
				Height = Math.Min(MaxHeight, ContentPadding + e.___x_xxx__x_xxxxx_x__xx_);
			};
		}

		private void OnLinkClicked(object sender, Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_x__xxxxx__x__xx_xx e)
		{
			if (e._x_x_x__xxxx_xx___xxx.StartsWith(DecodeString("\u0016", "")))
			{
				// Substring(1) drops the prefix character before the owner receives the rest.
				owner._x___x____xxx__x_x__x.__xx__x_x_xxxx___x_____(e._x_x_x__xxxx_xx___xxx.Substring(1));
			}
			// This runs whether or not the prefix matched, so any link click closes the popup.
			e._xxx_x__x______xx_xx_x_ = true;
			Dispose();
		}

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

		private void BuildLayout()
		{
			// A small starting height that the view's event replaces once it reports a value.
			Height = 10;
			Width = 250;
			contentWidget.Margin = 4;
			BackgroundColor = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(contentView.__xxxxxx__x_xx_x_x___x_._xx__xxxx_xxxxxxx_xxxxxx.______x__x_x__xx__xxx_xx);
			Xwt.HBox box = new Xwt.HBox();
			box.PackStart(contentWidget, true, true);
			Content = box;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (contentView != null)
			{
				contentView.___x_xxx__x__x_xx__xx_();
			}
		}
	}
}
