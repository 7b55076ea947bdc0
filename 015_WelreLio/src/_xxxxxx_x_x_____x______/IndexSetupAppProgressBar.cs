/*
 * Defines an immutable progress segment, a progress bar that adjusts its inner widget on
 * construction, and a popup that hosts a stylable view created by the platform. The popup
 * configures that view, subscribes to its link-click and size events, lays it out in a horizontal
 * box and releases the view when disposed. Clicking any link closes the popup, first forwarding
 * the link text to the context when it carries the expected prefix.
 */
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______
{
	/// <summary>
	/// All four fields are readonly and set only by the constructor, so a segment never changes
	/// after it is created.
	/// </summary>
	public class ProgressSegment
	{
		public readonly int Index;

		public readonly float Start;

		public readonly float Length;

		public readonly global::Ixlerio.__x__x_xx__xx___x_x__xx.__x_______xx__x___xxx___ Style;

		public ProgressSegment(int index, float start, float length, global::Ixlerio.__x__x_xx__xx___x_x__xx.__x_______xx__x___xxx___ style)
		{
			Index = index;
			Start = start;
			Length = length;
			Style = style;
		}
	}

	public class IndexSetupAppProgressBar : _____xxxxx_xx__x__xx_x_
	{
		public IndexSetupAppProgressBar(___x_x_xx_xx_x____xx__x owner)
			: base(owner)
		{
			// The inner widget is made sensitive and given zero left and right margins.
			_x____________xx_x____xx.Sensitive = true;
			_x____________xx_x____xx.MarginLeft = 0.0;
			_x____________xx_x____xx.MarginRight = 0.0;
		}

		protected override string __xxxxx_xx_x__xxxxx__x__
		{
			get
			{
				return DecodeString("PJXVI", "");
			}
		}

		private static string DecodeString(string encoded, string key)
		{
			// Only the first four key characters count; their sum, narrowed to a char, becomes the
			// seed.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with (seed + 7*i) % 255, so the mask stays within 0..254
				// and changes with position; for seed 10 and i = 2 the mask is 24. Running the
				// same transform again with the same key restores the input.
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}

	public class MessagePopup : _xx_x_x_____xx_xx_x___x_
	{
		private _xx__x_x__xxx___x_xxxxxx _context;

		private global::Ixlerio._xxxxxx_xxxxx_xx_xx.IIxlerioWrapperView _wrapperView;

		private Widget _contentWidget;

		private const int MinHeight = 10;

		private const int MaxHeight = 400;

		public MessagePopup(_xx__x_x__xxx___x_xxxxxx context)
			: base(context)
		{
			_context = context;
			_contentWidget = ___xxxx_x_x_xx__x_____x.
				Platform._____xx___xxxxx_x__xx_x((global::Ixlerio.__x_x__xxx__x___x_xxxxx_)1, stylable: true, out _wrapperView);
			_wrapperView.______xxx____xxxx_xx_x_.__xx___x_xxx__x_____._xxxxx_x_xxx__xxx_x_x = (global::Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x)2;
			_wrapperView.______xxx____xxxx_xx_x_.__xx___x_xxx__x_____.___xx__xxx_x______x_xx_x = true;
			_wrapperView.______xxx____xxxx_xx_x_._x____x__xx_x__x_x_x___ = true;
			_wrapperView.______xxx____xxxx_xx_x_._x__x_______x_x_xxx_x_ = true;
			_wrapperView.______xxx____xxxx_xx_x_.____xx____x____xx__xxx__ = false;
			_wrapperView.______xxx____xxxx_xx_x_._____x_xxx_____x__x_xx = true;
			_wrapperView.______xxx____xxxx_xx_x_.__xx____x_xxxxxxx__x__x_ = 90;
			_wrapperView.______xxx____xxxx_xx_x_.___xx_x_x_x_xx_xxx(_context.__x____x_____x_xx__x_x.
				___x_xx_x_xx___xx_xxx, userTriggered: false);
			_wrapperView.______xxx____xxxx_xx_x_._______xx_x_x____xxxxxx_(5, 5, 5, 5);
			_wrapperView.__xx_xxx_____x_x__x___x += OnLinkClicked;
			// BuildLayout must run after _wrapperView is assigned, because it reads that view's
			// style to set the background.
			BuildLayout();
			string cancelText = _context.__x__xx__x__xxx____xx.___xx__xx____xxxx_xx_xx(_context._xxxx_xxxx_xx_x_xx_xx_._xx_x__x___xx_x_xx___xxx, 0);
			_wrapperView.______xxx____xxxx_xx_x_.__xx___x_xxx__x_____._xxxxxx_xxx___xxxx_xx_x(_wrapperView.______xxx____xxxx_xx_x_.__xx___x_xxx__x_____._xxx_xx__x___xx_xxx_xx__, cancelText);
			_wrapperView.___xxx_______x___x_x_x__ += delegate(object sender, global::Ixlerio._xxxxxx_xxxxx_xx_xx._xxx__xxx__x_x____x_____ e)
			{
				// For a reported value of 50 the height becomes 60, while a value of 500 is capped
				// at 400.
				base.Height = global::System.Math.Min(MaxHeight, MinHeight + e._x__xxxx__x__xxxxxxx__xx);
			};
		}

		private void OnLinkClicked(object sender, global::Ixlerio._xxxxxx_xxxxx_xx_xx._xxx_xx_xx__xxx__xxx__ e)
		{
			// Substring(1) drops exactly one leading character, which matches the one-character
			// prefix because the transform keeps string length.
			if (e._x_x_xx____xx_x_________.StartsWith(DecodeString("C", "I_\u0003´\tÔ")))
			{
				_context.__x____x_____x_xx__x_x.__x___x___xxx_xx_xx___x_(e._x_x_xx____xx_x_________.Substring(1));
			}
			// The event is marked handled and the popup is disposed whether or not the link was
			// forwarded.
			e.____xx_x_x__xxxx__xx_x_x = true;
			Dispose();
		}

		private void BuildLayout()
		{
			// The starting height equals MinHeight; the size-change handler set in the constructor
			// resizes the popup later.
			base.Height = 10.0;
			base.Width = 250.0;
			_contentWidget.Margin = 4.0;
			BackgroundColor = ____xx___x_x__xxxxx_xx__
				.___xxxxxxxx___x_x__xxxx_(_wrapperView.______xxx____xxxx_xx_x_.
					___x_xx_x_xx___xx_xxx.__xx___x_x__x__xx__x_xxx);
			HBox hBox = new HBox();
			hBox.PackStart(_contentWidget, expand: true, fill: true);
			Content = hBox;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// This also runs on the link-click path, since OnLinkClicked calls Dispose.
			if (_wrapperView != null)
			{
				_wrapperView._____xx_x__x_x__x__x_xx();
			}
		}

		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
