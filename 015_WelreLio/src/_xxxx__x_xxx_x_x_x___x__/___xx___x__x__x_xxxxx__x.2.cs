/*
 * Builds the widget tree of this vertical panel: a margined horizontal box whose right-hand column
 * holds one labelled row per setting, then a scroll view that fills the rest of the height, then a
 * bottom row with a count label. Each control writes the user's choice into a member through an
 * event handler. Combo boxes cast SelectedIndex + 1 to the type named in the cast, entries copy
 * their Text on Changed, and Return or NumPadEnter in any of the three entries calls the same
 * handler as the search button. All visible text comes from pairs of strings passed through
 * `__x____x_xxx___x__xxx__`, most of them then through GetText. IsMac checks adjust margins, and
 * if a static flag is false the scroll view and bottom row are hidden and a message row is packed
 * instead.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public partial class ___xx___x__x__x_xxxxx__x : Xwt.VBox
	{
		/// <summary>
		/// Creates every child widget and assigns the member widgets used elsewhere, so they are
		/// null until this has run; `___xx_x_____xx___x_xx_x_` is called only at the end, after all
		/// of them exist.
		/// </summary>
		void _xx___x_x__x_____xx____x ()
		{
			this.BackgroundColor = GuiColors._____xx_____x_xxx_______;

			Spacing = 2;
			// Mac gets zero top and bottom margins, other platforms 5, and every platform gets 5
			// on the sides.
			var boxMain = new Xwt.HBox
			{
				MarginLeft = 5,
				MarginRight = 5,
				MarginTop = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? 0 : 5,
				MarginBottom = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? 0 :5
			};
			this.PackStart (boxMain);
			// Each settings row is packed into this column in turn, so the order of the PackStart
			// calls below is the order shown on screen.
			var rightPanel = new Xwt.VBox { Spacing = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? 0 : 5 };
			boxMain.PackStart (rightPanel, true);

			var boxTitle = new Xwt.HBox ();
			boxTitle.Spacing = 5;

			// The label text is the GetText result joined to a second transformed string.
			// WidthRequest 64 is repeated on every row label so the controls in each row start at
			// the same x position.
			boxTitle.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "\u000C\u008B¨àÑe\u000C{Ù\u008A" ), 0 , false) +
				__x____x_xxx___x__xxx__ ("£", "D\u0080gm¡ejöÊørV")) { WidthRequest = 64 });
			__x_____x_x_xx_xxx_x_xx_ = new  _____x_x__x___x_xx__x_xx {
			};
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				__x_____x_x_xx_xxx_x_xx_.MarginLeft = 8;
			// The third GetText argument runs 0 to 7 across the eight items. Item order matters
			// because the selection handler turns position into a value: item 0 becomes 1 and item
			// 7 becomes 8.
			__x_____x_x_xx_xxx_x_xx_.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "" ), 0, false));
			__x_____x_x_xx_xxx_x_xx_.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "jZ6\"&/L;\u0015\a\u0011÷øÇãÑÍÜ", "óVZ\u0093;ù¯2\u001F" ), 1, false));
			__x_____x_x_xx_xxx_x_xx_.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "\u0006%£\u0006( l" ), 2, false));
			__x_____x_x_xx_xxx_x_xx_.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "" ), 3, false));
			__x_____x_x_xx_xxx_x_xx_.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "" ), 4, false));
			__x_____x_x_xx_xxx_x_xx_.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "\u0093¸\u0089¡" ), 5, false));
			__x_____x_x_xx_xxx_x_xx_.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "\u0091¯¡·\u00AD\u0092Ã¦\u009EseclK_]QH", "£6îúRéF¨0ó\u001A\\Ë¯" ), 6, false));
			__x_____x_x_xx_xxx_x_xx_.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "\u009Aª¦²\u0096\u009FÜ«dx`dipRB\\3", "V×e5\u008A" ), 7, false));

			boxTitle.PackStart (__x_____x_x_xx_xxx_x_xx_);

			// The selection is set before the SelectionChanged handler is attached, so this first
			// selection never writes `_xxxx_x____x___xxx_xx_`.
			__x_____x_x_xx_xxx_x_xx_.SelectedIndex = 0;
			// Selecting the third item (index 2) stores the value 3.
			__x_____x_x_xx_xxx_x_xx_.SelectionChanged +=
				(sender, e) => 
				_xxxx_x____x___xxx_xx_ = ( WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_ )
				( __x_____x_x_xx_xxx_x_xx_.SelectedIndex + 1 );

			// Clicking this title-row button runs `_xx_xx____x__x__xxx_x_x`.
			var btnHighligther = new  _xxx___x__xx_xx_xxxxx_xx
				( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "ZjfrV_\u001Ck%4+!", "" ), 0, false) );

			boxTitle.PackStart (btnHighligther);
			btnHighligther.Clicked += _xx_xx____x__x__xxx_x_x;
			rightPanel.PackStart (boxTitle);


			_xxx_xxx__x_xxx_x__xxxx_ = new Xwt.HBox ();
			_xxx_xxx__x_xxx_x__xxxx_.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "9P«õÂö" ), 0 , false) +
				__x____x_xxx___x__xxx__ ( "ë", "ñ^Á¿ü\u000C" ))
			{
				WidthRequest = 64
			});
			// The button asks for 64 pixels but is packed with expand true, so it stretches across
			// the rest of the row.
			____x_x_x_xx_xx____x__x_ = new  _xxx___x__xx_xx_xxxxx_xx
				( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "÷ÉÃÕ³¼á\u0097±\u0088", "×öljy¾Ò¦Ï" ), 0, false))
			{
				WidthRequest = 64
			};
			_xxx_xxx__x_xxx_x__xxxx_.PackStart (____x_x_x_xx_xx____x__x_, true);
			____x_x_x_xx_xx____x__x_.Clicked += _x___x_x___x____x_x_x__;
			rightPanel.PackStart (_xxx_xxx__x_xxx_x__xxxx_);



			_x_x_x__xxx_xx_x_xxx_xx = new Xwt.HBox ();
			_x_x_x__xxx_xx_x_xxx_xx.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "þ4ÒDv¹\u0016dás" ), 0 , false) +
				__x____x_xxx___x__xxx__ ( "½", "" ))
			{
				WidthRequest = 64
			});
			// Same layout as the row above: a 64-wide label, then an expanding button whose
			// Clicked runs `____xxx_xxxxxx_x_xx__x_`.
			_x_x___xx____x__x_x_x_xx = new  _xxx___x__xx_xx_xxxxx_xx
				( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "wICU3<a\u00171\u0008", "" ), 0, false))
			{
				WidthRequest = 64
			};
			_x_x_x__xxx_xx_x_xxx_xx.PackStart (_x_x___xx____x__x_x_x_xx, true);
			_x_x___xx____x__x_x_x_xx.Clicked += ____xxx_xxxxxx_x_xx__x_;
			rightPanel.PackStart (_x_x_x__xxx_xx_x_xxx_xx);


			___xx_xxx_xxx__x____x_xx = new Xwt.HBox ();
			___xx_xxx_xxx__x____x_xx.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "ë¥·¡§¨Í«\u0085\u008CadfxyM^BlF6(", "\u000Bw§\u008FÂ\u009C" ), 0 , false) +
				__x____x_xxx___x__xxx__ ( "\u000F", "·\u0089\u0091bãNòWáLf" ))
			{
				WidthRequest = 64
			});
			_xx___xx_______xxx_x = new  _____x_x__x___x_xx__x_xx
			{
			};
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				_xx___xx_______xxx_x.MarginLeft = 4;
			// All seven items pass 0 as the GetText index, unlike the first combo box, where each
			// item passes its own position.
			_xx___xx_______xxx_x.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "¨gy\u007Fej\u000BmGN +';8\n\u001F\u0001WÉéúðîÍËÝ", "Ò°J-ø\u0008\u000FW,oÑ" ), 0, false));
			_xx___xx_______xxx_x.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "ßdR:\u0092\u0013r" ), 0, false));
			_xx___xx_______xxx_x.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "×\u001A¯\u008C\r=" ), 0, false));
			_xx___xx_______xxx_x.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "#\u001D\u000FéÿàµãÝÄÖÝ\u00AD¡¶´\u0095\u009BÁ¸\u0092qi`", "I0\u0081v\u000Fk" ), 0, false));
			_xx___xx_______xxx_x.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "òÂÞÚÎ·ä\u0090¬«\u0087\u008E\u009C\u0096fdek1oC@^0'1;\u0018\n\0\u0017\u001Fóû", "\u001C¢\u00AD46" ), 0, false));
			_xx___xx_______xxx_x.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "ÖMz4\u0016N[w½" ), 0, false));
			_xx___xx_______xxx_x.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "@|PH\\A\u0012\u0002>%9<\u000E\0\u0011\u0015öú¾ÇÿÑÄÀî®\u009C½¿°", "<JÇÃ¡úÐGp©\u0007" ), 0, false));
			// A new selection empties `__x_x____xx_xx__x_xx_`, which the first entry below fills
			// on Changed. The entry widget's own Text is not touched here.
			_xx___xx_______xxx_x.SelectionChanged +=
				(sender, e) => 
			{
				__x_x____xx_xx__x_xx_ = "";
				_x_xxx__xxx__x______x__ = ( WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x__x_x_xx___x_xx_xx )
					( _xx___xx_______xxx_x.SelectedIndex + 1 );
			};
			// Here the handler is attached before SelectedIndex is set. If this assignment raises
			// SelectionChanged, it clears `__x_x____xx_xx__x_xx_` and stores the value 1.
			_xx___xx_______xxx_x.SelectedIndex = 0;;
			___xx_xxx_xxx__x____x_xx.PackStart (_xx___xx_______xxx_x, true);
			rightPanel.PackStart (___xx_xxx_xxx__x____x_xx);

			__xxxxxxx_x_xxx__x_x__ = new Xwt.HBox ();
			// GetText receives a one-element array holding 150 formatted by ToString in place of
			// the false flag the other calls pass.
			var labelDescription = new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "®a{}kT\toAH\")95:\u0008\u0019\u0007+ãýøäÊÊøÁÓ¬\u008d·¦±\u0085\u0085\u0093\u008dhga", "" ), 0, new string[] {
				150.ToString()
			}))
			{
				// Word wrap with WidthRequest 220 keeps the long description inside the column.
				// MarginLeft 79 moves it to the right of where the row labels sit.
				MarginLeft  = 79,
				Wrap = Xwt.WrapMode.Word,
				WidthRequest = 220,
				MarginBottom = 2
			};
			__xxxxxxx_x_xxx__x_x__.PackStart (labelDescription);
			rightPanel.PackStart ( __xxxxxxx_x_xxx__x_x__ );

			__x______xxxx__x_xx_x__x = new Xwt.HBox ();
			__x______xxxx__x_xx_x__x.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "¾oXYyÊ¶6~s6" ), 0 , false) +
				__x____x_xxx___x__xxx__ ( "ç", "" ))
			{
				WidthRequest = 64
			});
			// Each edit copies the whole Text into `__x_x____xx_xx__x_xx_`, so the member always
			// matches what was last typed.
			_____x_x_x__x_x___x_xx__ = new  __x_xxx__x__x_x__xxxxx_x
			{
				PlaceholderText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
					__x____x_xxx___x__xxx__ ( "\u0096®¢¶\u0092\u0093À´\u0088pjqqMB@Ar\"'4\u00191\u0002\"\u0006=ëåõÃçÕÉ", "" ), 0, false)
			};
			_____x_x_x__x_x___x_xx__.Changed +=
				(sender, e) => 
				__x_x____xx_xx__x_xx_ = _____x_x_x__x_x___x_xx__.Text;
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				_____x_x_x__x_x___x_xx__.MarginLeft = _____x_x_x__x_x___x_xx__.MarginRight = 7;
			_____x_x_x__x_x___x_xx__.KeyPressed +=
				(sender, e) =>
			{
				// Enter sets `_x_x_x___xxxxxx_x_x_xxx_` before calling `_x_x_______x___xxx__x_xx`,
				// so that handler already sees true. It receives the entry and the key event args
				// instead of the search button's.
				if (e.Key == Xwt.Key.Return ||
					e.Key == Xwt.Key.NumPadEnter)
				{
					_x_x_x___xxxxxx_x_x_xxx_ = true;
					_x_x_______x___xxx__x_xx
						(sender, e);
				}
			};
			__x______xxxx__x_xx_x__x.PackStart (_____x_x_x__x_x___x_xx__, true);
			rightPanel.PackStart ( __x______xxxx__x_xx_x__x );

			_xxx___x_xxx_xxx_x______ = new Xwt.HBox ();
			_xxx___x_xxx_xxx_x______.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "YwiOUZ\u001B}7>0;7\u000B\u0008\u001A\u000FñÚùíû", "" ), 0 , false) +
				__x____x_xxx___x__xxx__ ( "8", "\u008C\u008B*¿¹kÄ6¡e~" ))
			{
				WidthRequest = 64
			});
			// Second entry; its Changed handler copies Text into `__x_x_x__xx_xx_x__x__xx_`, and
			// its Enter handling is the same as the first entry's.
			__xxx______xx_xxx_____xx = new  __x_xxx__x__x_x__xxxxx_x
			{
				PlaceholderText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
					__x____x_xxx___x__xxx__ ( "", "" ), 0, false)
			};
			__xxx______xx_xxx_____xx.Changed +=
				(sender, e) => 
				__x_x_x__xx_xx_x__x__xx_ = __xxx______xx_xxx_____xx.Text;
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				__xxx______xx_xxx_____xx.MarginLeft = __xxx______xx_xxx_____xx.MarginRight = 7;
			__xxx______xx_xxx_____xx.MarginTop = 5;
			__xxx______xx_xxx_____xx.KeyPressed +=
				(sender, e) =>
			{
				if (e.Key == Xwt.Key.Return ||
					e.Key == Xwt.Key.NumPadEnter)
				{
					_x_x_x___xxxxxx_x_x_xxx_ = true;
					_x_x_______x___xxx__x_xx
						(sender, e);
				}
			};
			_xxx___x_xxx_xxx_x______.PackStart (__xxx______xx_xxx_____xx, true);
			rightPanel.PackStart( _xxx___x_xxx_xxx_x______ );


			__x_____x__xx_x___xxxx = new Xwt.HBox();
			__x_____x__xx_x___xxxx.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "TB\u0098ú\u0006h3b\u0011üDÊ@\u000FÜÖ°¢=Ì" ), 0 , false) +
				__x____x_xxx___x__xxx__ ( "»", "ÀpäkïGF\u0089" ))
			{
				WidthRequest = 64
			});
			// An expanding 64-wide button whose Clicked runs `_xxxxxxx_x__x_x__x___x`.
			__xx__x_x_x__x__x___xx_x = new  _xxx___x__xx_xx_xxxxx_xx
				( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "ـ Â ´ \u0095 S \u007f L [ o \u0005 [", "´S\u007FL[o\u0005[" ), 0, false))
			{
				WidthRequest = 64
			};
			__x_____x__xx_x___xxxx.PackStart ( __xx__x_x_x__x__x___xx_x, true );
			__xx__x_x_x__x__x___xx_x.Clicked += _xxxxxxx_x__x_x__x___x;
			rightPanel.PackStart( __x_____x__xx_x___xxxx );


			_xxx_xx__x____x___xx__x = new Xwt.HBox ();
			_xxx_xx__x____x___xx__x.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "\u0019ÚZÕ¿£\u0016ðÀ" ), 0 , false) +
				__x____x_xxx___x__xxx__ ( "\u0095", "" ))
			{
				WidthRequest = 64
			});
			// Third entry; its Changed handler copies Text into `_xxx___x_x__x_x_____xx_`, and
			// Enter again sets the flag and calls the search handler.
			_xxx_xx___x_x____xx_xxx_ = new  __x_xxx__x__x_x__xxxxx_x
			{
				PlaceholderText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
					__x____x_xxx___x__xxx__ ( "", "óÆ²¤\u0084O0\u0018" ), 0, false)
			};
			_xxx_xx___x_x____xx_xxx_.Changed +=
				(sender, e) => 
				_xxx___x_x__x_x_____xx_ = _xxx_xx___x_x____xx_xxx_.Text;
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				_xxx_xx___x_x____xx_xxx_.MarginLeft = _xxx_xx___x_x____xx_xxx_.MarginRight = 7;
			_xxx_xx___x_x____xx_xxx_.KeyPressed +=
				(sender, e) =>
			{
				if (e.Key == Xwt.Key.Return ||
					e.Key == Xwt.Key.NumPadEnter)
				{
					_x_x_x___xxxxxx_x_x_xxx_ = true;
					_x_x_______x___xxx__x_xx
						( sender, e );
				}
			};
			_xxx_xx__x____x___xx__x.PackStart (_xxx_xx___x_x____xx_xxx_, true);
			rightPanel.PackStart(  _xxx_xx__x____x___xx__x );



			__xx_x_x_xxx___xxxx_xx_ = new Xwt.HBox{ MarginTop = 4 };
			__xx_x_x_xxx___xxxx_xx_.PackStart (new ______x_x_xxx______x__x (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "'\u0019óåãì±çÎ×Þ±º", "(\u0015Æq" ), 0 , false) +
				__x____x_xxx___x__xxx__ ( "\u008C", "ú¦°dl\u0081" ))
			{
				WidthRequest = 64
			});
			// Three items with GetText indices 0, 1 and 2. As in the first combo, index 0 is
			// selected before the handler is attached, and a later choice of item 1 stores the
			// value 2.
			___x_xx____xx_x___x_____ = new  _____x_x__x___x_xx__x_xx
			{
				WidthRequest = 64
			};
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				___x_xx____xx_x___x_____.MarginLeft = ___x_xx____xx_x___x_____.MarginRight = 4;
			___x_xx____xx_x___x_____.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "m#=;)\u0016G\"\u0012\u000EêþçÛÂËÊÅÎ\u0090²¢¼", "t\u0091iÏ%pQ" ), 0, false));
			___x_xx____xx_x___x_____.Items.Add (
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "ÊúÖÂÆÏì\u009Bµ§±\u0097\u0098²\u0099alcdJ\\\\V", "" ), 1, false));
			___x_xx____xx_x___x_____.Items.Add(
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "{UGQ78}\u0008\u0004\u0018\0\u0004\tÅèñüÓÔúÌÌ¦", "¿1\u0084³Tt(É" ), 2, false));
			__xx_x_x_xxx___xxxx_xx_.PackStart (___x_xx____xx_x___x_____, true);
			___x_xx____xx_x___x_____.SelectedIndex = 0;
			rightPanel.PackStart ( __xx_x_x_xxx___xxxx_xx_ );

			___x_xx____xx_x___x_____.SelectionChanged +=
				(sender, e) => 
				_xxx__xxxx____x______xxx = ( WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx )
				( ___x_xx____xx_x___x_____.SelectedIndex + 1 );

			var searchPanel = new Xwt.HBox ();

			_x_xxx__xxx_xx_xx__x___ = new  _____x_x__x___x_xx__x_xx
			{
			};
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				_x_xxx__xxx_xx_xx__x___.MarginLeft = 4;
			_x_xxx__xxx_xx_xx__x___.Items.Add(
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "IGY_EJk\u000227\u0004" , "]éyZ\u0097¾À" ), 0, false) );
			_x_xxx__xxx_xx_xx__x___.Items.Add(
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "", "" ), 0, false) );
			_x_xxx__xxx_xx_xx__x___.Items.Add(
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "Ù÷éÏÕÚ\u009Bý·¾°»·\u008B\u0088\u009A\u008FpYxbzuBFO" , "UzðÊÏ\r" ), 0, false) );
			_x_xxx__xxx_xx_xx__x___.WidthRequest = 145;
			// The starting selection is the inverse of the +1 mapping used by the handler: a
			// `_xxx___xxxxxxx______x_xx` of 1 selects item 0 and 3 selects item 2. Later choices
			// are written to `_xxxxxx_____x__x_xx_xxxx`.
			_x_xxx__xxx_xx_xx__x___.SelectedIndex = (int)_xxx___xxxxxxx______x_xx - 1;
			_x_xxx__xxx_xx_xx__x___.SelectionChanged +=
				(sender, e) => 
				_xxxxxx_____x__x_xx_xxxx = ( WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ )
				( _x_xxx__xxx_xx_xx__x___.SelectedIndex + 1 );

			searchPanel.PackStart (new ______x_x_xxx______x__x ( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText ( __x____x_xxx___x__xxx__ ( "î¦º¾ª«È¾\u009B\u0089w", "" ), 0 , false) + __x____x_xxx___x__xxx__ ( "\u000E", "68\u0087>t\u009D") ) { WidthRequest = 64 });
			searchPanel.PackStart (_x_xxx__xxx_xx_xx__x___);


			// Icon button built from a transformed string and null. It is fixed at a 24 by 24
			// minimum and centred vertically so it lines up with the combo box beside it.
			__xxxxxx_x__xxxx_xx___xx searchButton = new __xxxxxx_x__xxxx_xx___xx (
				__x____x_xxx___x__xxx__ (
				"\03\u0007+\u0002\u0016\u0017ë¢×ÿÒÃÛÙÍê\u0082¿¸\u0087\u0082\u009DÛ¾vdejEUzZS/(0*q4\u0008\u0018\u0014ãí¾çðÂ", "c\u008D\u008DÕ$Q"
				), null
			)
			{
				__x___xx_xxxxxx_xx_xxx = false,
				VerticalPlacement = Xwt.WidgetPlacement.Center,
				MarginLeft = 5,
				MinWidth = 24,
				MinHeight = 24
			};
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				searchButton.MarginTop = searchButton.MarginBottom = 4;
			// This is the handler the Enter key in all three entries also calls, so pressing Enter
			// and clicking here end in the same code.
			searchButton.___xx___xx__xxx______x += _x_x_______x___xxx__x_xx;
			searchPanel.PackStart ( searchButton);

			// Second icon button. Unlike the search button it has `___xxxxxx____x______x___` set
			// to true.
			__x__x___x___x__xx__xxx_ = new __xxxxxx_x__xxxx_xx___xx (
				__x____x_xxx___x__xxx__ (
				"@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÂÿøÇÂÝ\u009Bÿ¬§¼¹±\u0082¯\u0081\u008Fwe\u007F6~EY]T,:~'0\u0002", "Î\u008CSe`"
				), null
			)
			{
				__x___xx_xxxxxx_xx_xxx = false,
				VerticalPlacement = Xwt.WidgetPlacement.Center,
				MinWidth = 24,
				MinHeight = 24,

				___xxxxxx____x______x___ = true
			};
			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
				__x__x___x___x__xx__xxx_.MarginTop = __x__x___x___x__xx__xxx_.MarginBottom = 4;
			__x__x___x___x__xx__xxx_.___xx___xx__xxx______x += 
				(sender, e) =>
			{
				// MainMenu builds the menu from this button. On Windows only,
				// `__x___xx_xxxxxx_xx_xxx` stays true from the click until the menu's Closed event
				// sets it back to false.
				var menu = MainMenu._xxx_x_x_x_____x_x_x_ ( __x__x___x___x__xx__xxx_ );
				if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
				{
					__x__x___x___x__xx__xxx_.__x___xx_xxxxxx_xx_xxx = true;
					menu.Closed += (s, args) => 
						__x__x___x___x__xx__xxx_.__x___xx_xxxxxx_xx_xxx = false;
				}
			};
			searchPanel.PackStart (__x__x___x___x__xx__xxx_);
			rightPanel.PackStart ( searchPanel );

			// Holds the scrollable rows and gets its background from `__xxxx_xxxx_x__x__xxxx_`.
			// Spacing 0 keeps the rows flush, so every row takes the same vertical step.
			___xx__x__xx__xxxxxxx__ = new Xwt.VBox{ Spacing = 0, BackgroundColor = __xxxx_xxxx_x__x__xxxx_ };

			__xx______x__x__xx__x__x = new _x__x__xxx__xx__x___xx_x
			{
				HorizontalScrollPolicy = Xwt.ScrollPolicy.Never,
				Content = ___xx__x__xx__xxxxxxx__
			};
			// Height 0 means the view is not laid out yet, and the count check means the
			// recalculation runs only when `_xxxxxx_x_______x_x_xx_` exceeds
			// `__x_x___xx_x__x___x____x`.
			__xx______x__x__xx__x__x.VisibleRectChanged +=
				(sender, e) =>
			{
				var rect = __xx______x__x__xx__x__x.VisibleRect;
				if (rect.Height > 0 && _xxxxxx_x_______x_x_xx_ > __x_x___xx_x__x___x____x)
				{
					// The cast binds to rect.Top alone, so Top is truncated before dividing. With
					// Top 250.7 and an integer divisor of 20, the stored index is 250 / 20 = 12.
					___xx_xxx_xx__x___xx__x_ = (int)rect.Top / 
						__x___x_x_x__x___x___x_;
					__x__xx_xxx___x_xxxx____ ();
				}
			};

			// Expand true gives the scroll view all the height the top area and bottom row do not
			// use.
			base.PackStart (__xx______x__x__xx__x__x, true);

			Xwt.HBox bottomPanel = new Xwt.HBox ();
			// Packed without expand, so the bottom row keeps its natural height under the scroll
			// view.
			base.PackStart (bottomPanel, false);
			bottomPanel.MarginLeft = 4;
			bottomPanel.MarginRight = 4;

			// The text is built once, from the value `_xxxxxx_x_______x_x_xx_` has now: the
			// number, then a transformed separator, then GetText output. Nothing in this method
			// updates it later.
			___xx___xxxxx__x__xx_x_x = new  ______x_x_xxx______x__x (
				_xxxxxx_x_______x_x_xx_.ToString() + 
				__x____x_xxx___x__xxx__ ( "\u0092", "" ) +
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
				__x____x_xxx___x__xxx__ ( "4\u0008\u0004\u0014ðý¾ÅûÕÃÁÎ", "7\u0083ô¶Õ»'PH-" ), 0, false)
			);
			bottomPanel.PackStart ( ___xx___xxxxx__x__xx_x_x );

			// When this static flag is false, the scroll view and bottom row are hidden rather
			// than removed, and the message row is packed below them.
			if (!_x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__)
			{
				__xx______x__x__xx__x__x.Visible = false;
				bottomPanel.Visible = false;

				var smallMessagePanel = new Xwt.HBox
				{
					MarginLeft = 5,
					MarginTop = 40
				};
				base.PackStart (smallMessagePanel);

				var labelNotSupported = new  ______x_x_xxx______x__x (
					WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (
					__x____x_xxx___x__xxx__ ( "vE[ \t73\u0015\u0001\0\u0018SÖîâöÒÓÝüÒ\u0093¸¾", "\u0099Ó~D¨\u007F¨£R" ), 0, false))
				{
					MarginBottom = 2
				};
				smallMessagePanel.PackStart (labelNotSupported);

				// The image for this flat button is looked up by a transformed name.
				// ExpandVertical false keeps it from stretching to the row's height.
				var button = new  TabsDropDownButton ( 
					_x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx (
					__x____x_xxx___x__xxx__ ( "³\u0086\u0090¾vj{w\u000EcKFW7%!v\u0016\u000B\u000C\u0013\u001Eñ§Àåñ\u008BÜÝÝ", "©\u0089&\u008E" )
					), Xwt.ButtonStyle.Flat){
					ExpandVertical = false
				};
				// The click calls `_x_xx__xx__x_xxx___x_xx_._x_xx__xx_x_xx__xxx___x_` with null
				// and false.
				button.___xx___xx__xxx______x +=
					(sender, e) =>
					_x_xx__xx__x_xxx___x_xx_._x_xx__xx_x_xx__xxx___x_ ( null, false );
				smallMessagePanel.PackStart (button);
			}

			// Runs last because it may read any of the member widgets assigned above.
			___xx_x_____xx___x_xx_x_ ();
		}
	}
}
