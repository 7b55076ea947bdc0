/*
 * Builds two small windows of text: a dialog whose layout stacks a wrapped title in a vertical box
 * and hands ShowCounts to an inherited member as a callback, and a fixed-size panel that pairs a
 * centered label with a link. ShowCounts reads two counts from the source given to the
 * constructor, closes the dialog, then reports both counts in a message. Every displayed string
 * passes through Unscramble and then GetText.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio._______x_x_x___xx_x_xxxxx_._xx_x_x___x_x__xxx_xx_xx_______x_____x__x_x_;

namespace WelreLio._xxxxx_xx____x___x_____
{
	using WelreLioCore;
	using static _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__;

	public class _xx_x_____x__x__x_xx___ : _xx___xx____x_xxx__x__x
	{
		private WelreLio.___xxxx____x___x___xx_x_._____xxx__x_x____x___x_ _source;
		public _xx_x_____x__x__x_xx___(WelreLio.___xxxx____x___x___xx_x_._____xxx__x_x____x___x_ source)
		{
			// The source is stored before BuildLayout runs, so it is already set when the layout
			// wires up ShowCounts, which reads it.
			_source = source;
			BuildLayout();
		}

		private void BuildLayout()
		{
			Title = GetText(Unscramble("1Ûd\u0095`F\u000F\u00ADË","6Ûd\u0095`F\u000F\u00ADË"), 0, false);
			Width = 600;

			var titleLabel = new _xxxx__xxx_xx_____xxx_(GetText(Unscramble("%\u000F\u00167ïóëæÞìçõÑÞª¢³õ¦\u008C\u0083\u0094\u008Co}`rMG","äGÝZ\u0084Ú\u009B"), 0, false))
						{

							Wrap = WrapMode.Word,
						};

			
			var contCotainer = new VBox();
			Content = contCotainer;
			contCotainer.PackStart(titleLabel);
			___xxxxxx_x_xx_(() => ShowCounts());
			__x_xx__xxxx_x_xx();
		}

		private void ShowCounts()
		{
			int numExes, numEssays;
			_source._x___xxxxx_xxx_______x_(out numExes, out numEssays);
			// This window is closed first, and then the message opens with both counts passed as
			// string arguments.
			Close();
			_x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(GetText(Unscramble("Å\u009E± \t³\u009F\u008F","K±{Û\u00A0£cÝ\u0019áa\u009Fp£"), 0, false),GetText(Unscramble("©\u008B\u0092³jxvicgbrT%'=>N(\u001E\u0010\u000Eâþø÷ñåÂÙË®¬¤²","Hû;i\u0011®\u0083Ð"),new string[] {numExes.ToString(Unscramble("N7","Q·¤R\u001B\u0012èO")), numEssays.ToString(Unscramble("R\u0013",""))}));
		}

		private static string Unscramble(string text, string key)
		{
			// The sum of the first four key characters is cast to char, which keeps only its low
			// 16 bits, so the key must have at least four characters. Each character is XORed with
			// (seed + 7 × index) mod 255, which means running the same key twice restores the
			// input. For example, a seed of 300 gives masks of 45 and then 52.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			return new string(chars);
		}

		private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Unscramble("+îèÖéÃÀÞ\u0099ú\u00A0¿¸®\u008E\u0098Á·\u0099aB|nD[myp\0\"35\u000F\0","ËÓ\u000CÓïÒÏé%\u0004ã¥J"));
	}
	public class __xx__x_x_x_x_x_xxx_xxx_ : VBox
	{
		public __xx__x_x_x_x_x_xxx_xxx_(AccountWindow host)
		{
			// The requested size is 400 by 170. The label is packed without expanding and the link
			// with expanding, so any extra height goes to the link.
			HeightRequest = 170;
			WidthRequest = 400;
			var titleLabel = new _xxxx__xxx_xx_____xxx_(GetText(Unscramble("ù\u00ADª¾¶\u0087É¢\u009A\u009Bme<NANZ\\R$\u000C>*\u001A\u000B\u000C\u001D\u0017Áæþñ÷×ÁÒÎ¨§¡","ôÛ\u0091[©ÑÂ"), 0, false)) 
				{ Wrap = WrapMode.Word, TextAlignment = Alignment.Center };
			var urlLink = new LinkLabel(GetText(Unscramble("F`q{qB\u0002\u007FU&!!x\u0011\u000B\u000C\u001B\u0017",".\u0014µ\n\u0011û®"), 0, false)) 
				{ HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
			// Navigation on the link calls a generic member of the host window with a fixed type
			// argument and value.
			urlLink.NavigateToUrl += (sender, args) => host._x___x_xxx___x__xx__xxx_<_x_xxx_xxxxxxx_xx__xx>(__xxx___xx___xxxx_x__x_x.___xx____x___xxxxx_x__x_);
			PackStart(titleLabel, false);
			PackStart(urlLink,true);
		}

		/// <summary>
		/// This duplicates the dialog's Unscramble, and this panel's strings depend only on this
		/// copy.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			return new string(chars);
		}
	}
}
