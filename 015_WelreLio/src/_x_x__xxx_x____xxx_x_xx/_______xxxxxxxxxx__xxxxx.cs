/*
 * Builds the whole widget tree of this VBox in one pass: a header whose column stacks labelled
 * filter rows, a vertically scrolling area around an inner VBox, a status row and, under one
 * condition, a prompt row. Each selector writes its chosen index plus one, cast to an enum, into a
 * field, and each text entry copies its text into a field on Changed, so those fields hold the
 * latest choices without reading the widgets back. Pressing Return or keypad Enter in any of the
 * three entries sets _xx_xx_xxxx___xx____xxx_ and calls _xx_xx_x__x__xxx___x__x, the same handler
 * submitButton raises. Scrolling recomputes _____x__xxx_____x_x_x from the visible rectangle and
 * then calls __xx_xx__x_x__x___x. Every widget field is assigned before the closing call to
 * _x_x_xxxxxx__xx_____x_xx.
 */
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	using Xwt;

	public partial class _______xxxxxxxxxx__xxxxx : VBox
	{
		/// <summary>
		/// Must run once, before anything reads the widget fields it assigns; a second call would
		/// pack a second header, scroll area and status row into this box and replace the fields
		/// with the new widgets.
		/// </summary>
		void ___xxxx_xxx_x__x_x__xx_x()
		{
			BackgroundColor = __xxx___x__xx__xx__x_._x__x__x_xx____x_xx_x__x;
			Spacing = 2;
			var headerBox =
				new HBox()
				{
					MarginLeft = 5,
					MarginRight = 5,
					MarginTop = ___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 0 : 5,
					MarginBottom = ___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 0 : 5
				};
			// Passing false keeps the header at its natural height, so the spare height goes to
			// the scroll area, which is packed later with true.
			PackStart(headerBox, false);

			var filterColumn =
				new VBox()
				{
					Spacing = ___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 0 : 5
				};
			headerBox.PackStart(filterColumn, true);

			var typeRow =
				new HBox();
				typeRow.Spacing = 5;
			// Each row starts with a caption 64 wide, built from GetText plus a suffix from
			// _xxx_x_xxx___x_x_x_x___x; the shared width lines the controls up in one column
			// across all rows.
			typeRow.PackStart(new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "JM×g×"), 0, false) + _xxx_x_xxx___x_x_x_x___x("ó", "@\u001C\u0092Ú_&¹Â")) { WidthRequest = 64 });
				
			_xxxxx_xxx___xxxx_______ =
				new _xxxxxx__x__x__xxxxxxx__();

			// Mac adds a left margin to each selector and entry, with a different amount per
			// control (8 here, 4 or 7 below).
			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
				_xxxxx_xxx___xxxx_______.MarginLeft = 8;

			// The order of these Add calls is the mapping used by the handler below: item index i
			// becomes enum value i + 1, so item 0 gives 1 and item 7 gives 8. Inserting or
			// reordering items shifts every later value.
			_xxxxx_xxx___xxxx_______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("\u0014($4\u0010\u001D^%\u001BõãáîõÑßÓÎ", "\u0096¡Ï>ã\t\u008Dí\u009D+zs¶²"), 0, false));
			_xxxxx_xxx___xxxx_______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("\u0003=/\t\u001F\0UÐìàøìÑøÊÊ¤»", "®a{Å~á½¯"), 1, false));
			_xxxxx_xxx___xxxx_______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("@|PH\\A\u0012\u0011/!7-\u00129\r\u000Bçú", "Ù¤ENRÃÌ"), 2, false));
			_xxxxx_xxx___xxxx_______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "\u0004W¦ü\u001Bë|¿"), 3, false));
			_xxxxx_xxx___xxxx_______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "d\u0005Êß1QZ»"), 4, false));
			_xxxxx_xxx___xxxx_______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "<{¢$ý\u0097°A"), 5, false));
			_xxxxx_xxx___xxxx_______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "}õf»U¦%Rðe\u0011"), 6, false));
			_xxxxx_xxx___xxxx_______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("~VJ.:;x\u000F\u0001\u001B\u001D\u000BôÓ÷åùÐ", "Ú¼,h=Tdeq"), 7, false));

			typeRow.PackStart(_xxxxx_xxx___xxxx_______);
			// Set before the handler is attached, so selecting item 0 here does not write
			// _xxxxx___x_x___x_xx__xx_; that field keeps whatever value it already held until the
			// user changes the selection.
			_xxxxx_xxx___xxxx_______.SelectedIndex = 0;
			_xxxxx_xxx___xxxx_______.SelectionChanged +=
				delegate
				{
					_xxxxx___x_x___x_xx__xx_ =
						(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__x__x_x______xx_x_xx)
						(_xxxxx_xxx___xxxx_______.SelectedIndex + 1);
				};
			var actionButton =
				new _xx_x____x___xxx____x__x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("dX4$ -N5\u000B\u0006\u0019÷", "¿\u0084÷ùÂ©-Â"), 0, false));
			typeRow.PackStart(actionButton);
			actionButton.Clicked += _x__x____xx_x_xx_xx_x;
			filterColumn.PackStart(typeRow);
				
			_xx___x__x__xx____xxxx_ =
				new HBox();
			_xx___x__x__xx____xxxx_.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("E{UCANo\u001C6&8\u0017", "ÉÊÚ§\u008A1ãê"), 0, false) + _xxx_x_xxx___x_x_x_x___x("Ú", "\rq\tY~îüÉ\u0017")) { WidthRequest = 64 });
			_xx_____x____x__xxx__xx =
				new _xx_x____x___xxx____x__x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "\"]Õ\u008A"), 0, false)) { WidthRequest = 64 };
			_xx___x__x__xx____xxxx_.PackStart(
				_xx_____x____x__xxx__xx,
				true);
			_xx_____x____x__xxx__xx.Clicked += _x____x___x___x___xxx_x_;
			filterColumn.PackStart(_xx___x__x__xx____xxxx_);

			___x___xxxx_xx_x_xx__xxx =
				new HBox();
			___x___xxxx_xx_x_xx__xxx.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("NFZ^JKh\u00195<\u0011", "/´bÕc"), 0, false) + _xxx_x_xxx___x_x_x_x___x("\u0093", "si\u008ABË")) { WidthRequest = 64 });
			___xxxx__xx___xx_x_ =
				new _xx_x____x___xxx____x__x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("Rb~znW\u0004pTS", "\u008B²`a¢7%E±.Â\u001B"), 0, false)) { WidthRequest = 64 };
			___x___xxxx_xx_x_xx__xxx.PackStart(
				___xxxx__xx___xx_x_,
				true);
			___xxxx__xx___xx_x_.Clicked += _x__xx_xx____x__x__xx__;
			filterColumn.PackStart(___x___xxxx_xx_x_xx__xxx);

			___xxxxxxx__xx_x_xx_xxx =
				new HBox();
			___xxxxxxx__xx_x_xx_xxx.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("\u0098´¨°\u0094\u0099Úºw~p{wKHZO1\u001D)';", "é+ÄðAF\u0085Ä§\u000C\u009E"), 0, false) + _xxx_x_xxx___x_x_x_x___x("~", "²ÅÀ\u000Bø")) { WidthRequest = 64 });
			_x__xx__xx_xx___x______ =
				new _xxxxxx__x__x__xxxxxxx__();
			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
				_x__xx__xx_xx___x______.MarginLeft = 4;

			// Seven items, so index + 1 yields values 1 through 7 for _xxx__xx_____x_x_______x;
			// each GetText call here passes 0 as its second argument, unlike the first selector's
			// 0 to 7.
			_x__xx__xx_xx___x______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "Òâ=LWà°\u0008\u0098ÏX"), 0, false));
			_x__xx__xx_xx___x______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("¥\u009Bvbfo\u000ChDC_&$>?\u000F\u001C\u001CX8üÿ÷ëÎÆÂ", "8¥Ù@\u0004üdP\r¯ÏÓ\u0017"), 0, false));
			_x__xx__xx_xx___x______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", ""), 0, false));
			_x__xx__xx_xx___x______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("E{UCANo\t;\"<\u0007\u0003\u001F\u001Cîóý»ÒÌÞÔË", "\u008BËHw´¤\u001C"), 0, false));
			_x__xx__xx_xx___x______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("\u008E\u0086\u009A\u009E\u008At)OahBIYUZ(9'u+\u0007\u0004\u0012\u000CëíÿÜÎÄËÓÏ·", "i\u0091I\u0098v"), 0, false));
			_x__xx__xx_xx___x______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("\u00A0\u009Cqg}b3e_FX#/#02\u0017\u0019_=\u0007òèæõÃÅöØÒ¡©¡©", "s-Úw\u008D?"), 0, false));
			_x__xx__xx_xx___x______.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("?\u0011\u000Bíûä¹ßÑØÒÙ©¥ª¸©\u0097Å¢\u0098u`|BrpY[T", "_;ïâ\u0011Þç]eÁZd\u009B\u008BÁþ"), 0, false));
			_x__xx__xx_xx___x______.SelectionChanged +=
				delegate
				{
					// Any selection change empties ___xx_x____xxx___xx_____, the same field the
					// first text entry fills on Changed; the entry's displayed text is left as it
					// is, so the field stays empty until that entry changes again.
					___xx_x____xxx___xx_____ = "";

					_xxx__xx_____x_x_______x =
						(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x_x_x_xxx____x_x)
						(_x__xx__xx_xx___x______.SelectedIndex + 1);
				};

			// Here the index is set after subscribing, unlike the first selector, so if the
			// control raises SelectionChanged for this assignment, ___xx_x____xxx___xx_____ is
			// cleared and _xxx__xx_____x_x_______x becomes 1 at startup.
			_x__xx__xx_xx___x______.SelectedIndex = 0;
			___xxxxxxx__xx_x_xx_xxx.PackStart(
				_x__xx__xx_xx___x______,
				true);

			filterColumn.PackStart(___xxxxxxx__xx_x_xx_xxx);

			___xxx_xxx_xx__x__x__xxx =
				new HBox();
			var noteLabel =
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("¦\u009Esecl1gY@Z!!=20\u0011\u001F#\u001BõàüÂòðÙÛÔ\u0085¿¾¹½\u008D\u008B\u0085\u0091oi", "V\u0096<Ë\u0018u"), 0,
						new[] { 150.ToString() })) {
					// Word wrapping with a 220 width request lets this note run over several lines
					// instead of widening the filter column.
					MarginLeft = 79,
					Wrap = WrapMode.Word,
					WidthRequest = 220,
					MarginBottom = 2
				};
			___xxx_xxx_xx__x__x__xxx.PackStart(noteLabel);
			filterColumn.PackStart(___xxx_xxx_xx__x__x__xxx);

			__x_x_x__x_xxxx_xx____x =
				new HBox();
			__x_x_x__x_xxxx_xx____x.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("þÖÊ®º»ø\u009C\u0090\u009F\u0093\u009AiejxiWeST%", "f¼ë\u009Dß=ì¦co"), 0, false) + _xxx_x_xxx___x_x_x_x___x("ð", "")) { WidthRequest = 64 });
			__x____x_____xxx_x_xx__ = new __x_x_x_xxxxx_____xxxxxx
			{
				PlaceholderText = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText
					(_xxx_x_xxx___x_x_x_x___x("", "[£I\u008Du4\u0010"), 0, false)
			};
			__x____x_____xxx_x_xx__.Changed +=
				delegate
				{
					___xx_x____xxx___xx_____ = __x____x_____xxx_x_xx__.Text;
				};
			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
			{
				__x____x_____xxx_x_xx__.MarginLeft = 7;
				__x____x_____xxx_x_xx__.MarginRight = 7;
			}
			__x____x_____xxx_x_xx__.KeyPressed +=
				delegate(
					object sender,
					KeyEventArgs args)
				{
					// Return and keypad Enter are both accepted; any other key falls through to
					// normal editing. The flag is set before the call, so it is already true while
					// _xx_xx_x__x__xxx___x__x runs, and that handler receives the entry as sender
					// and the KeyEventArgs as its args.
					if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
					{
						_xx_xx_xxxx___xx____xxx_ = true;
						_xx_xx_x__x__xxx___x__x(
							sender,
							args);
					}
				};
			__x_x_x__x_xxxx_xx____x.PackStart(__x____x_____xxx_x_xx__, true);

			filterColumn.PackStart(__x_x_x__x_xxxx_xx____x);

			_xx____xx___x__x___xxx_x =
				new HBox();
			_xx____xx___x__x___xxx_x.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("_qkM[D\u0019\u007F1829\t\u0005\n\u0018\t÷ØûãÅ", "\u0082<>\u0010ã>Æ"), 0, false) + _xxx_x_xxx___x_x_x_x___x("Í", "]Q6\u0013é\u009E9")) { WidthRequest = 64 });
			_x_x_x_x_______x__x_xx_ = new __x_x_x_xxxxx_____xxxxxx
			{
				PlaceholderText = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText
					(_xxx_x_xxx___x_x_x_x___x("&\u001Eòæâã°äØÇÛ¢\u00A0¢³³\u0090\u0098¡\u0090{mFx{K", ""), 0, false)
			};
			_x_x_x_x_______x__x_xx_.Changed +=
				delegate
				{
					____xxx__xx_xx__xxxx__xx = _x_x_x_x_______x__x_xx_.Text;
				};

			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
			{
				_x_x_x_x_______x__x_xx_.MarginLeft = 7;
				_x_x_x_x_______x__x_xx_.MarginRight = 7;
			}
			// Only this entry gets a top margin of 5, and on every platform, not just Mac.
			_x_x_x_x_______x__x_xx_.MarginTop = 5;
			_x_x_x_x_______x__x_xx_.KeyPressed +=
				delegate(
					object sender,
					KeyEventArgs args)
				{
					// Same Enter handling as the entry above, sharing the same flag and the same
					// handler.
					if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
					{
						_xx_xx_xxxx___xx____xxx_ = true;
						_xx_xx_x__x__xxx___x__x(
							sender,
							args);
					}
				};
				
			_xx____xx___x__x___xxx_x.PackStart(_x_x_x_x_______x__x_xx_, true);

			filterColumn.PackStart(_xx____xx___x__x___xxx_x);

			__x___xx_x_xxx_____x =
				new HBox();
			__x___xx_x_xxx_____x.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", ""), 0, false) + _xxx_x_xxx___x_x_x_x___x("\u0087", "R\nûeBg¹\u008CÒ")) { WidthRequest = 64 });
			___xxxx_xx__x_x_x___xx =
				new _xx_x____x___xxx____x__x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", ""), 0, false)) { WidthRequest = 64 };
			__x___xx_x_xxx_____x.PackStart(___xxxx_xx__x_x_x___xx, true);
			___xxxx_xx__x_x_x___xx.Clicked += _x_x__x___xx_x___x____x_;
			filterColumn.PackStart(__x___xx_x_xxx_____x);

			_x___x__x_xxxxx_xxx_xxxx =
				new HBox();
			_x___x__x_xxxxx_xxx_xxxx.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", ""), 0, false) + _xxx_x_xxx___x_x_x_x___x("8", "")) { WidthRequest = 64 });
			___xx_x___xxxx_x__x_x___ = new __x_x_x_xxxxx_____xxxxxx
			{
				PlaceholderText = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("è¤¸\u00A0¤©Ê¸\u0097\u0098skg_sBD", ""), 0, false)
			};
			___xx_x___xxxx_x__x_x___.Changed +=
				delegate
				{
					_xxxx_xxx___xx__x_x___x = ___xx_x___xxxx_x__x_x___.Text;
				};

			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
			{
				___xx_x___xxxx_x__x_x___.MarginLeft = 7;
				___xx_x___xxxx_x__x_x___.MarginRight = 7;
			}
			___xx_x___xxxx_x__x_x___.KeyPressed +=
				delegate(
					object sender,
					KeyEventArgs args)
				{
					// The third entry repeats this pattern, so all three entries reach
					// _xx_xx_x__x__xxx___x__x with the flag set.
					if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
					{
						_xx_xx_xxxx___xx____xxx_ = true;
						_xx_xx_x__x__xxx___x__x(
							sender,
							args);
					}
				};
				
			_x___x__x_xxxxx_xxx_xxxx.PackStart(___xx_x___xxxx_x__x_x___, true);

			filterColumn.PackStart(_x___x__x_xxxxx_xxx_xxxx);

			___xxx__x__x_xxxx___x_ =
				new HBox() { MarginTop = 4 };
			___xxx__x__x_xxxx___x_.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("\u0011/!7-\u0012C5\u0018áìãä", "s%õ´=C$Ù"), 0, false) + _xxx_x_xxx___x_x_x_x___x("\u009F", "\u0017_3û\u0017t©KC")) { WidthRequest = 64 });

			_x_xxx_xxxxxx___x_xx__x_ =
					new _xxxxxx__x__x__xxxxxxx__() { WidthRequest = 64 };
			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
			{
				_x_xxx_xxxxxx___x_xx__x_.MarginLeft = 4;
				_x_xxx_xxxxxx___x_xx__x_.MarginRight = 4;
			}
			_x_xxx_xxxxxx___x_xx__x_.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "î$´\u0013Ö\u009Fí"), 0, false));
			_x_xxx_xxxxxx___x_xx__x_.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("sM_YO0e\0<\u0010\u0008\u001C\u0001=àéôëìòÔÄÞ", "\u0081ª¥OaÃ2\u0085Þ+³9+"), 1, false));
			_x_xxx_xxxxxx___x_xx__x_.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("YwiOUZ\u001Bn&:>*+'\u000E\u0017\u001EñúÄîîÀ", "¼ÚÚ\u0098\u0002÷"), 2, false));
			___xxx__x__x_xxxx___x_.PackStart(_x_xxx_xxxxxx___x_xx__x_, true);
			// Item 0 is selected before subscribing, so __xxxxx___x_x__x_xxxxx_ is only written on
			// a later change; item i maps to enum value i + 1, so the three items give 1, 2 and 3.
			_x_xxx_xxxxxx___x_xx__x_.SelectedIndex = 0;
			filterColumn.PackStart(___xxx__x__x_xxxx___x_);

			_x_xxx_xxxxxx___x_xx__x_.SelectionChanged +=
				delegate
				{
					__xxxxx___x_x__x_xxxxx_ =
						(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____)
							(_x_xxx_xxxxxx___x_xx__x_.SelectedIndex + 1);
				};

			var viewRow =
				new HBox();
			__xxx_x_xxxx____x_x_x___ =
				new _xxxxxx__x__x__xxxxxxx__();
			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
				__xxx_x_xxxx____x_x_x___.MarginLeft = 4;

			__xxx_x_xxxx____x_x_x___.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", ""), 0, false));
			__xxx_x_xxxx____x_x_x___.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("KEWAGHm\u000E0,:+\u0002\u0010\u0012äàõó", "Xó,\u00A0"), 0, false));
			__xxx_x_xxxx____x_x_x___.Items.Add(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "\u008A·\u009CË+"), 0, false));
			__xxx_x_xxxx____x_x_x___.WidthRequest = 145;

			// This reverses the handlers' mapping: a stored value of 1 selects item 0 and a value
			// of 3 selects item 2. _x_x__x_x_____xxx__xx__x must therefore hold 1, 2 or 3 for the
			// index to name one of the three items, and setting it before the subscription keeps
			// this assignment from writing any field.
			__xxx_x_xxxx____x_x_x___.SelectedIndex = (int)_x_x__x_x_____xxx__xx__x - 1;
			__xxx_x_xxxx____x_x_x___.SelectionChanged += delegate
			{
				// The value goes to ___x____x____x__xx_x___x, not to _x_x__x_x_____xxx__xx__x, the
				// field the initial index was read from.
				___x____x____x__xx_x___x =
				(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__)
				(__xxx_x_xxxx____x_x_x___.SelectedIndex + 1);
			};

			viewRow.PackStart(
				new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", ""), 0, false) + _xxx_x_xxx___x_x_x_x___x("'", "")) { WidthRequest = 64 });
			viewRow.PackStart(__xxx_x_xxxx____x_x_x___);
			// ________x___xx___x_x___ starts false here; the second button below sets the same
			// property true only while its menu is open on Windows.
			var submitButton =
				new __xxx_____x____x_x_x__(_xxx_x_xxx___x_x_x_x___x("áÔ¦\u0088£¹¶\u0088Ã°\u009Epaewo\u0008dYZ%,#y\u001C\u0017\u0003\u0004\täúÛùòÈÉÓËî\u0095«¹³\u0082\u008Eß\u0088n`", ""), null)
				{
					________x___xx___x_x___ = false,
					MarginLeft = 5,
					VerticalPlacement = WidgetPlacement.Center,
					MinWidth = 24,
					MinHeight = 24
				};
			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
			{
				submitButton.MarginTop = 4;
				submitButton.MarginBottom = 4;
			}
			// This is the same method the Enter handlers call, so clicking and pressing Enter
			// share one path; only the Enter path sets _xx_xx_xxxx___xx____xxx_ before the call.
			submitButton._x__xxx__x_x_xxx_x__xx_ += _xx_xx_x__x__xxx___x__x;
			viewRow.PackStart(submitButton);

			_x_x_______x_x_xxx_xxx_x =
				new __xxx_____x____x_x_x__(_xxx_x_xxx___x_x_x_x___x("¥\u0090eE|tuM\u0004u]L-9;+L \u001D\u0016\u0019àÿ½ÙÎÅÂ×Ó\u00A0\u0089§\u00AD\u0094\u0088\u0080Û\u009Dg\u007F{vNT\0ER$", "ºy\u0097&êûUâ"), null)
				{
					________x___xx___x_x___ = false,
					VerticalPlacement = WidgetPlacement.Center,
					MinWidth = 24,
					MinHeight = 24,
					_x_xxx_____xxxxxxx__x_ = true
				};
			if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
			{
				_x_x_______x_x_xxx_xxx_x.MarginTop = 4;
				_x_x_______x_x_xxx_xxx_x.MarginBottom = 4;
			}
			_x_x_______x_x_xxx_xxx_x._x__xxx__x_x_xxx_x__xx_ += delegate
				{
					// The menu comes from a static call that receives this button itself.
					var menu =
						_xx__xx_x__x___xx__xxx._x___x_x_xxx_x___xx___x_(_x_x_______x_x_xxx_xxx_x);

					// On Windows the property is held true from opening until the menu's Closed
					// event sets it back to false; on other platforms it stays false throughout.
					if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows) {
						_x_x_______x_x_xxx_xxx_x.________x___xx___x_x___ = true;
						menu.Closed += delegate {
							_x_x_______x_x_xxx_xxx_x.________x___xx___x_x___ = false;
						};
					}
				};
			viewRow.PackStart(_x_x_______x_x_xxx_xxx_x);

			filterColumn.PackStart(viewRow);

			// The inner VBox becomes the scroll content, with no spacing between its children and
			// its own background from __x__x_x____xxxxxxxx_xx_.
			__x__x__xxxxx_x__x_xx_ = new VBox()
			{
				Spacing = 0,
				BackgroundColor = __x__x_x____xxxxxxxx_xx_
			};
			// With the horizontal policy set to Never, only vertical scrolling can occur.
			____x____x_xxxxxxxxx___ = new ___xxxxxxx__x___xx_x__()
			{
				HorizontalScrollPolicy = ScrollPolicy.Never,
				Content = __x__x__xxxxx_x__x_xx_
			};
			____x____x_xxxxxxxxx___.VisibleRectChanged += delegate
			{
				var visibleRect = ____x____x_xxxxxxxxx___.VisibleRect;

				// Nothing is recomputed while the viewport has zero height or while
				// ___xxx_x___x_____x____x_ is not greater than _xx_x__x____x_xx__xx_x_.
				if (visibleRect.Height > 0 && ___xxx_x___x_____x____x_ > _xx_x__x____x_xx__xx_x_) {
					// Top is truncated to int and then divided with integer division: a top of
					// 317.6 and a ___xxx_x_____x__x_xxxx__ of 20 give 317 / 20 = 15.
					// ___xxx_x_____x__x_xxxx__ must be nonzero, since integer division by zero
					// throws DivideByZeroException.
					_____x__xxx_____x_x_x =
						(int)visibleRect.Top / ___xxx_x_____x__x_xxxx__;
					__xx_xx__x_x__x___x();
				}		
			};

			// Passing true gives the scroll area all the spare height of this box.
			PackStart(
				____x____x_xxxxxxxxx___,
				true );

			var statusRow = new HBox();
			PackStart(statusRow, false);
			statusRow.MarginLeft = 4;
			statusRow.MarginRight = 4;

			// The text is built once from the current value of ___xxx_x___x_____x____x_; nothing
			// in this method updates it when that field changes later.
			_____xxxx_x_xxxxx__x_x =
				new ___x__xx___xx__x_xx__x__(___xxx_x___x_____x____x_.ToString() + _xxx_x_xxx___x_x_x_x___x("µ", "") + ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "¶:ßÖ\u0087Ã\u000C\\"), 0, false));
			statusRow.PackStart(_____xxxx_x_xxxxx__x_x);

			// When the static flag is false, the scroll area and status row are hidden and a
			// prompt row is packed below them; the hidden widgets are still created, so every
			// field above is set either way.
			if (!_xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____) {
				____x____x_xxxxxxxxx___.Visible = false;
				statusRow.Visible = false;
			
				var promptRow = new HBox()
				{
					MarginLeft = 5,
					MarginTop = 40
				};
				PackStart(promptRow);

				var promptLabel = 
					new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", ""), 0, false))
				{
					MarginBottom = 2
				};

				promptRow.PackStart(promptLabel);

				var promptButton =
					new _xxx_x__xx_x_xxxxx___x_x(_xxx_x__x__x__xxxx__xx__.Images.__x_xxx__xx_x_xxx_xxx_xx(_xxx_x_xxx___x_x_x_x___x("", "ÜM\u0012ú\u0082>K\rØ+")), ButtonStyle.Flat)
					{
						ExpandVertical = false
					};

				// Nothing in this method removes the prompt row or shows the hidden widgets again
				// after this call.
				promptButton._x__xxx__x_x_xxx_x__xx_ += delegate
				{
					_xxx_x__x__x__xxxx__xx__._xxx_x____x_x____x_x___x(
						null,
						false);
				};
				promptRow.PackStart(promptButton);
			}

			// Runs last, after every widget field and handler above is in place.
			_x_x_xxxxxx__xx_____x_xx();
		}
	}
}
