/*
 * Shows a small popup bar with three buttons that act on a fixed list of item ids shown in the
 * parent view. The constructor stores the mode in a shared static, passes the ids to the parent
 * view and builds the layout. Cancel calls the parent view and closes the popup. Open and Apply
 * first check the store's permission, then hand the ids to the store and close; Open also shows
 * another window first. Closing clears a static reference and passes null back to the parent view.
 */
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class __x__xxx_xx____x__x_xxx : _xxxx_xx__x_xxx___x_xx_x
	{
		private Screen _screen;
		private _x__x_xxxxx___xx_x_x____._x_x___x__xxxx____xxxx _session;
		private _x_x___xxxxx_x_x___x_xxx _store;
		private __x_xxxx_x__xxx_xx_ _parentView;
		private List<System.Guid> _itemIds;
		private bool _pending;
		private bool _actionTaken;
		private VBox _layoutBox;
		private HBox _buttonRow;
		private _x_x___x__xx___xx___x__x _cancelButton;
		private _x_x___x__xx___xx___x__x _openButton;
		private _x_x___x__xx___xx___x__x _applyButton;
		private Canvas _canvas;

		/// <summary>
		/// Asks the store about a fixed kind value (2) and the Id of an entity taken from the
		/// shared static mode. Open and Apply do nothing when this is false.
		/// </summary>
		private bool CanEdit
		{
			get
			{
				return _store._____xx_xx_xxx______x_((_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x)2, ((_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)__x__x_xx__x_x_xx___x_x.__x__xxxx_xx__xx_x_xx_.__x__xxx_x_x_x_x__xx__x_).Id);
			}
		}

		public override bool __xxx__x_____x__x_x_xx_x
		{
			get
			{
				return false;
			}
		}

		public override bool _x_xx_____x__x__x__x_x_
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Becomes true when any of the three buttons is clicked, even if a later permission check
		/// stops the action.
		/// </summary>
		public override bool ___x___x_x__x______xx_x_
		{
			get
			{
				return _actionTaken;
			}
		}

		public __x__xxx_xx____x__x_xxx(Screen screen, _x__x_xxxxx___xx_x_x____._x_x___x__xxxx____xxxx session, Widget parentWidget, _x_x___xxxxx_x_x___x_xxx store, List<System.Guid> itemIds, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x__xx_x_x____x___x_xx mode)
			: base(parentWidget)
		{
			_screen = screen;
			_session = session;
			// The parent widget must be of the parent-view type; otherwise the `as` cast gives
			// null and the next call that uses it throws.
			_parentView = (object)parentWidget as __x_xxxx_x__xxx_xx_;
			_store = store;
			_itemIds = itemIds;
			// The mode is written to a static, so it is shared with CanEdit and OnOpenClicked and
			// with any other popup of this kind.
			__x__x_xx__x_x_xx___x_x.__x__xxxx_xx__xx_x_xx_ = mode;
			_parentView.___xxx___xxx_x__xx_____x(new HashSet<System.Guid>(itemIds));
			BuildLayout();
			AttachEvents();
		}

		/// <summary>
		/// Cancel skips the permission check and only calls the parent view before closing.
		/// </summary>
		private void OnCancelClicked(object sender, System.EventArgs e)
		{
			_actionTaken = true;
			_parentView.___x___xxxxxx_x_xxxx_xx_();
			Dispose();
		}

		/// <summary>
		/// The new window is set up and shown, and the ids are given to the store, before Dispose
		/// runs. Dispose raises OnDisposed, which passes null to the parent view.
		/// </summary>
		private void OnOpenClicked(object sender, System.EventArgs e)
		{
			_actionTaken = true;
			if (!CanEdit)
			{
				return;
			}
			___xxx_xxx_x_x_x_xxx___ window = new ___xxx_xxx_x_x_x_xxx___(_screen, _session, _parentView, _store, __x__x_xx__x_x_xx___x_x.__x__xxxx_xx__xx_x_xx_);
			window.____x_x_x_xxxx_x_xxxx__x(_parentView, _session);
			window.__x_xx____x_x__xxxx__xx(_screen);
			window.Show();
			_store._xx_x__xxx____xx_xx_xx_x(_itemIds);
			Dispose();
		}

		private void OnApplyClicked(object sender, System.EventArgs e)
		{
			_actionTaken = true;
			if (!CanEdit)
			{
				return;
			}
			_store._xx_x__xxx____xx_xx_xx_x(_itemIds);
			Dispose();
		}

		/// <summary>
		/// Only the Disposed event is wired here. Button clicks are attached in BuildLayout.
		/// </summary>
		private void AttachEvents()
		{
			Disposed += OnDisposed;
		}

		/// <summary>
		/// Runs on every close path: Cancel, Open and Apply. It passes null where the constructor
		/// passed the id set, and clears the static reference if one is set.
		/// </summary>
		private void OnDisposed(object sender, System.EventArgs e)
		{
			if (______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx != null)
			{
				______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx.___xx__x_xx_x_xxxx_x((_x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x)null);
			}
			_parentView.___xxx___xxx_x__xx_____x(null);
		}

		/// <summary>
		/// Uses the same scheme as DecodeText. The seed is the sum of the key's first four chars,
		/// so the key needs at least four chars. Because XOR undoes itself, the same routine both
		/// encodes and decodes.
		/// </summary>
		private static string DecodeLoggerName(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// `%` binds tighter than `^`, so each char is XORed with (seed + 7·i) mod 255.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private void BuildLayout()
		{
			base.Width = 350.0;
			// Sizes are smaller when UI testing is on: the popup is 30 high instead of 40, and the
			// buttons are 80 wide instead of 100.
			base.Height = (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 30 : 40);
			_layoutBox = new VBox();
			_buttonRow = new HBox();
			_buttonRow.Spacing = (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 40 : 20);
			_buttonRow.HorizontalPlacement = WidgetPlacement.Center;
			_buttonRow.VerticalPlacement = WidgetPlacement.Center;
			_buttonRow.HeightRequest = (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 30 : 40);
			double buttonWidth = (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 80 : 100);
			_cancelButton = new _x_x___x__xx___xx___x__x(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("\u00151>\n\u0002\u0013UÃàÄÿñÐËÛÎ\u0086\u00AD¡³¯\u0085\u009F\u009B\u0096oK`x{MY_})&\":;M+\u0012\u001B\u001Aöù", "ærv\u0081ù¸E5¾à5:ß"), 0, false))
			{
				WidthRequest = buttonWidth
			};
			_cancelButton.TooltipText = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("\u0001%26\u000E\u000FA7\u0014ÐãýìÇÏÚòÙ\u00AD¯£¹«\u008F\u0082\u009A¸ldwqmKi]Z.&7y\u001F\u0006\u000F\u0016\nõÜàùñÐÂÂ", "<ªá|\u0015Öt±ü\u0083R"), 0, false);
			_cancelButton.Clicked += OnCancelClicked;
			_cancelButton.VerticalPlacement = WidgetPlacement.Center;
			_buttonRow.PackStart(_cancelButton);
			_openButton = new _x_x___x__xx___xx___x__x(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("", ""), 0, false))
			{
				WidthRequest = buttonWidth
			};
			_openButton.TooltipText = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("", "d\u008Fø1òó\u009Fhû"), 0, false);
			_openButton.Clicked += OnOpenClicked;
			_openButton.VerticalPlacement = WidgetPlacement.Center;
			_buttonRow.PackStart(_openButton);
			_applyButton = new _x_x___x__xx___xx___x__x(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("$\u000E\u000F\u0019\u0013ä¤ÐñËÎÂÁÜª½\u0097²°\u0080\u009E\u0092\u008Ekf~TqKJZH,\u000C&71\u000B\u000C\\=éôíôîÇ", ">¯99\u000Céë\u009D"), 0, false))
			{
				WidthRequest = buttonWidth
			};
			_applyButton.TooltipText = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("®\u0098\u0099lhi;]J~YWJ!% \u001C\u0007\u0007\u0015\u0005\u001FñåüôâÇÁÐÔ¶¦\u0096°\u0081\u008B\u0081\u0092Ò@bazAUJaS,&%1/", "¨På\u000C\u0094Ò®"), 0, false);
			_applyButton.Clicked += OnApplyClicked;
			_applyButton.VerticalPlacement = WidgetPlacement.Center;
			_buttonRow.PackStart(_applyButton);
			_layoutBox.PackStart(_buttonRow);
			_canvas = new Canvas();
			double offset = (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 10 : 19);
			// The row's top edge is Height/2 − offset. Normally that is 40/2 − 19 = 1; with UI
			// testing it is 30/2 − 10 = 5.
			_canvas.AddChild(_layoutBox, new Rectangle(0.0, base.Height / 2.0 - offset, base.Width, base.Height));
			Content = _canvas;
		}

		/// <summary>
		/// Converts a point of the given view through the platform layer and places the popup 5
		/// units right and 5 units below it.
		/// </summary>
		public void ____xxx___x_xx_xx_x(__x_xxxx_x__xxx_xx_ view)
		{
			Point position = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(view._x___x__x_xxx_x__x_x__);
			double x = position.X + 5.0;
			double y = position.Y + 5.0;
			base.Location = new Point(x, y);
		}

		/// <summary>
		/// The seed (the sum of the key's first four chars, cut to a char) plus 7·i, mod 255, is
		/// XORed into the char at index i. For example, the char at index 3 uses (seed + 21) % 255.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(DecodeLoggerName("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1gD`S-<7?*\"\t\u001D\u001FóéûÿòÊïÛØ¬¨©", "vjÎþÙÓÉ×"));
	}
}
