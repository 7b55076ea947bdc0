/*
 * A small popup holds a single text entry where the user types the name of a type for the given
 * item. Enter looks that name up through the type service, stores the matching id on the item and
 * saves it through the service, then closes the popup and raises the accepted event. Escape closes
 * the popup without changing anything. The constructor builds the layout before it attaches the
 * key handler, because the handler is hooked to the entry that the layout creates. The containers
 * collected during layout are all passed to the same call when the popup is shown.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._xxxxxxxxxx____xx_xxxxxx._xx____xxx_x__xxxxxx_x__x_x__xx._x__x_x___x_____xx________x__x___x___x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using Xwt;
using Xwt.Drawing;


namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class _xxxx_xx_xx___x___x_x_x_: ____x__x______xx_xxxx_x
	{
		/// <summary>
		/// Raised after the popup has been disposed, so handlers should not rely on its widgets.
		/// </summary>
		public EventHandler _xx__xxx____xxxxxx_xx__;
		private static readonly ILogger Logger = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("aT&\u0008#96\u0008C0\u001Eñâäøî\u008BïÁß\u00A0¼ª\u009A´\u008A\u0080¦\u0080qmK\u007F|HDU", ""));
		private __xxxxx_xxx__x_x_xxx_xxx _typeService;
		private _xx___xxxxxxxx_xx__x__xx _item;
		private TextEntry _typeEntry;
		public override bool __xxx_xx_x_xxxxx_x_xx___
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Filled by BuildLayout and walked by OnShown, which passes each container to the same
		/// call.
		/// </summary>
		private List<Widget> _widgets = new();

		public _xxxx_xx_xx___x___x_x_x_(Widget parentWidget, __xxxxx_xxx__x_x_xxx_xxx typeService, _xx___xxxxxxxx_xx__x__xx item): base(parentWidget)
		{
			_typeService = typeService;
			_item = item;
			BuildLayout();
			AttachEvents();
		}

		private void AttachEvents()
		{
			_typeEntry.KeyPressed += delegate (object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					Accept();
				}
				else if (e.Key == Key.Escape)
				{
					Cancel();
				}
			};
		}

		private void Accept()
		{
			// ApplyType runs before Dispose so the entry text can still be read. The event is
			// raised even when nothing was applied or the save failed.
			ApplyType();
			Dispose();
			RaiseAccepted();
		}

		private void RaiseAccepted()
		{
			_xx__xxx____xxxxxx_xx__?.Invoke(this, EventArgs.Empty);
		}

		private void Cancel()
		{
			Dispose();
		}

		private void ApplyType()
		{
			// Text of only spaces passes this check and is trimmed to an empty string before the
			// lookup.
			if (string.IsNullOrEmpty(_typeEntry.Text))
			{
				return;
			}
			___xx_xx___x_x_x_x__xxxx<____x___x____x___x_x__x_> typeResult = _typeService._xx_x__x_xxxx__xxx_x__(_typeEntry.Text.Trim());
			if (typeResult._x_xx_x__xx_xxx__xx_x())
			{
				_item.TypeId = typeResult.Link.Id;
				___xx_xx___x_x_x_x__xxxx<____x___x____x___x_x__x_> setResult = _typeService.__xx_xx_xx_____xx_____x_(_item.Id, typeResult.Link.Id);
				if (!setResult._x_xx_x__xx_xxx__xx_x())
				{
					// Only the first reported error is logged.
					Logger._xxxx________x_x_xxxxxx_(_x____xx_x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("¬\u0082\u0085\u0091t-g~V\t\\^P.l'#\u0011\rUV", "â\u0011j\u008BÝ") + setResult.Errors[0]));
					return;
				}
			}
			else
			{
				Logger._xxxx________x_x_xxxxxx_(_x____xx_x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", "\u001CÉB¥³½â") + typeResult.Errors[0]));
			}
		}

		private void BuildLayout()
		{
			base.Width = 320.0;
			base.Height = 38.0;
			HBox row = new();
			_widgets.Add(row);
			base.Content = row;
			if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
			{
				row.Spacing = 6.0;
			}
			else
			{
				row.Spacing = 3.0;
			}
			_typeEntry = new _____xx_xxxx______xx_xx();
			_typeEntry.PlaceholderText = _x__x__x_xx_x__x_x.GetText(Decode("ÉýúÎÆ×\u0099ý·©²®\u0084¤\u0086\u0098\u0096+@ztJ|VFX\n*?<", "çø®ý;jdÀµA"), 0, false);
			_typeEntry.MarginLeft = 8.0;
			// With a width of 320, the entry gets 304, which leaves room for its 8-unit left
			// margin.
			_typeEntry.WidthRequest = base.Width - 16.0;
			VBox column = new();
			_widgets.Add(column);
			column.VerticalPlacement = WidgetPlacement.Center;
			row.PackStart(column);
			column.PackStart(_typeEntry);
			base.Shown += OnShown;
		}

		private void OnShown(object sender, EventArgs e)
		{
			foreach (Widget widget in _widgets)
			{
				__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__x__xxx_x_xxxx___x_x(widget, true);
			}
		}
		private static string Decode(string text, string key)
		{
			// The seed is the sum of the first four key characters. Character i is XORed with
			// (seed + 7·i) % 255, so the same call both encodes and decodes.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((int)(seed + i * 7) % 255));
			}
			return new string(chars);
		}

		protected override void __x_x___x________xx___x_()
		{
			// Focus goes straight to the entry, so the user can type at once.
			_typeEntry.SetFocus();
		}
	}
}
