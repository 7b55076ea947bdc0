/*
 * Builds the whole widget tree of this VBox: a stack of labelled rows with combo boxes, text
 * entries and buttons, then a scope row with a combo and two icon buttons, a scrolling list area
 * and a footer label. As combo selections and entry text change, they are copied into fields of
 * the class, so other methods read the current state from those fields and not from the widgets.
 * The go button and Enter in any of the three entries call the same handler; the entries set a
 * flag first. The scroll view's visible rectangle drives a first-visible-row index and a refresh
 * call. When a static flag is false, the list and footer are hidden and a message row with a
 * button replaces them.
 */
using WelreLio.garvabex;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public partial class _x_x_xxxxx_xxxxx_____x_ : VBox
    {
        /// <summary>
        /// Creates every widget field and wires every handler, so it must run before anything reads
        /// those fields. A second call would pack a second full set of rows and handlers into this
        /// box.
        /// </summary>
        private void _xx____xx__x___xx_x_xxx ()
        {
            BackgroundColor = _x_xx____xxxxxxxx_xx__.__x_xx_____xx___xxx_x_x_;

            // The outer box holds three children: the padded filter area, the expanding scroll
            // view and the footer row, plus the extra row when that flag is false.
            Spacing = 2;
            // Paddings
            HBox hb = new () { MarginLeft = 5, MarginRight = 5, MarginTop = _x________xxxx_x_x_x__x.IsWindows ? 0 : 5, MarginBottom = _x________xxxx_x_x_x__x.IsWindows ? 0 : 5 };
            PackStart (hb);
            VBox vin = new VBox () { Spacing = _x________xxxx_x_x_x__x.IsWindows ? 0 : 5 };
            // Passing true lets the inner column fill the width of the padded row, so the controls
            // in each row can stretch.
            hb.PackStart (vin, true);
            HBox filters = new HBox ();
            filters.Spacing = 5;
            // Each row label is the localized text plus a short suffix. Every label is given
            // WidthRequest 64, so the controls after them start in one column.
            filters.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "âõ\u008Añ¨¯\u00164ý"), 0, false) + _x_x___xx_xxx__xx____ ("Î", "°{l\\*Ù")) { WidthRequest = 64 });
            // Each item's display text comes from the lookup helper; the second argument rises
            // from 0 to 7 in item order here.
            _xxx__x_x__xxx_x_xxxx_xx = new __x__xxxxxxxxxx___x_x__x ();
            if (_x________xxxx_x_x_x__x.IsWindows)
                _xxx__x_x__xxx_x_xxxx_xx.MarginLeft = 8;
            _xxx__x_x__xxx_x_xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("òÂÞÚÎ·ä\u0083½¯\u0089\u009F\u0080¯zztk", "\u00ADµPìQA"), 0, false));
            _xxx__x_x__xxx_x_xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ (" \u001Cðèüá²ñÏÁ×Í²\u0099\u00AD«\u0087\u009A", "\u008C6ÕÙ¶`\u009BµêóuRX¥$"), 1, false));
            _xxx__x_x__xxx_x_xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", ":JìjOy§W"), 2, false));
            _xxx__x_x__xxx_x_xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("®a{}kT\t|PL,8%\u000C&\u0016\u0008\u0007", ""), 3, false));
            _xxx__x_x__xxx_x_xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", ""), 4, false));
            _xxx__x_x__xxx_x_xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", ""), 5, false));
            _xxx__x_x__xxx_x_xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("\u0008\u0004\u0018\0\u0004\tªÙ÷éÏÕÚáÅ³¯¢", "ñCí7è\u0003`½U2\u0083\u0085×"), 6, false));
            _xxx__x_x__xxx_x_xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("L@\\\\H5f\u001D3-\u000B\u0019\u0006-ù÷ëæ", "Lý\u0003ÐÉÜÑ3\u008Fã¢\\D"), 7, false));
            filters.PackStart (_xxx__x_x__xxx_x_xxxx_xx);
            // The index is set before the handler is attached, so this initial selection does not
            // reach the handler and the field keeps its default.
            _xxx__x_x__xxx_x_xxxx_xx.SelectedIndex = 0;
            _xxx__x_x__xxx_x_xxxx_xx.SelectionChanged += (sender, e) => {
                // Item positions map to enum values offset by one: index 0 gives value 1 and index
                // 7 gives value 8. Reordering or removing items changes which value each entry
                // yields.
                _xx_x_xxx_x_x_xx__x_xxx = (WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xx____xx___x____xxx) (_xxx__x_x__xxx_x_xxxx_xx.SelectedIndex + 1);
            };
            Button i = new __xxx_____x__x_x_x___ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "é)ä4\u0005\u0080ä\u00AD"), 0, false));
            filters.PackStart (i);
            i.Clicked += ______xxx__x___xx_xxxx;
            vin.PackStart (filters);
            _xx___x__xx_x______x___ = new HBox ();
            _xx___x__xx_x______x___.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", ""), 0, false) + _x_x___xx_xxx__xx____ ("h", "")) { WidthRequest = 64 });
            // Passing true to PackStart lets this button take the rest of the row width beyond its
            // 64-unit request.
            _x__xxxx_x_xxxx_x_x___xx = new __xxx_____x__x_x_x___ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("_qkM[D\u0019\u007F) ", "Z\u0019v#%y%"), 0, false)) { WidthRequest = 64 };
            _xx___x__xx_x______x___.PackStart (_x__xxxx_x_xxxx_x_x___xx, true);
            _x__xxxx_x_xxxx_x_x___xx.Clicked += _x__x__x_x__x_x____x_x_;
            vin.PackStart (_xx___x__xx_x______x___);
            ___x_xxxx____x_x_x__xxxx = new HBox ();
            ___x_xxxx____x_x_x__xxxx.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "\u0099ê\u0008Èòy£"), 0, false) + _x_x___xx_xxx__xx____ ("Z", "±£\u0004\u0007µâà7")) { WidthRequest = 64 });
            _xx_x_______xx____xxxx = new __xxx_____x__x_x_x___ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("£\u009Dph|a2bF]", ""), 0, false)) { WidthRequest = 64 };
            ___x_xxxx____x_x_x__xxxx.PackStart (_xx_x_______xx____xxxx, true);
            _xx_x_______xx____xxxx.Clicked += _xxx_x__xxx_x__xxx____;
            vin.PackStart (___x_xxxx____x_x_x__xxxx);
            _x_xxx_xx__xx_xxxxx_xx = new HBox ();
            _x_xxx_xx__xx_xxxxx_xx.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("]smKYF\u0017\u00013:4?\u000B\u0007\u0014\u0016\u000BõÙíëÇ", ""), 0, false) + _x_x___xx_xxx__xx____ ("Ð", "")) { WidthRequest = 64 });
            // Unlike the first combo, all seven items here pass 0 as the second lookup argument.
            _xx_x__xxxxx_x__xxxx_xx = new __x__xxxxxxxxxx___x_x__x ();
            if (_x________xxxx_x_x_x__x.IsWindows)
                _xx_x__xxxxx_x__xxxx_xx.MarginLeft = 4;
            _xx_x__xxxxx_x__xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("ÖîâöÒÓ\u0080ôÈ·«²°²\u0083\u0083\u0080\u0088-C\u007FlzTCUW", ".G½QÌý°K\u0091"), 0, false));
            _xx_x__xxxxx_x__xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("£\u009Dph|a2b^EY\\. 15\u0016\u001A^2\u0006ñéáôÀÄ", ""), 0, false));
            _xx_x__xxxxx_x__xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("¼\u0090\u008Ckyf7aSZT_+'46+\u0015C!)Îú", ""), 0, false));
            _xx_x__xxxxx_x__xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", ""), 0, false));
            _xx_x__xxxxx_x__xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "l2¤ßE"), 0, false));
            _xx_x__xxxxx_x__xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("\u008C\u0080\u009C\u009C\u0088v'QcjDO[W$&;%s!\u0013\u0006\u001CòéïùÚÌÆÕÝÍµ", "¬Jj}¥\u0019K)pöP\u0097"), 0, false));
            _xx_x__xxxxx_x__xxxx_xx.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("©fz~jk\u0008l@O#*8:;\u000B\u0018\0TÑéûþîðÄæË©ª", ""), 0, false));
            _xx_x__xxxxx_x__xxxx_xx.SelectionChanged += (sender, e) => {
                // A new selection empties the same field that the first text entry writes on each
                // change. The entry widget itself keeps its text, so the two can differ until the
                // entry changes again.
                ___x_____x__x_xx__xx = "";
                // The same index + 1 mapping as the first combo applies: index 3 gives enum value
                // 4.
                __x_x__x___xxxx_xxx_x__x = (WelreLio.garvabex._x____x___x__x__xx_xx__._xxx_xxx__x___x_x__x___x) (_xx_x__xxxxx_x__xxxx_xx.SelectedIndex + 1);
            };
            // Here the handler is attached before the index is set, so any change event raised by
            // this assignment reaches it and runs the clearing and mapping above.
            _xx_x__xxxxx_x__xxxx_xx.SelectedIndex = 0;
            _x_xxx_xx__xx_xxxxx_xx.PackStart (_xx_x__xxxxx_x__xxxx_xx, true);
            vin.PackStart (_x_xxx_xx__xx_xxxxx_xx);
            __x_____xx_x__xxx_x__xx_ = new HBox ();
            // The hint string is formatted with the single argument "150". Word wrapping at a
            // 220-wide request and a left margin of 79 place it under the controls rather than
            // under the labels.
            Label hint = new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("\u0094¨¤´\u0090\u009DÞ¶\u008ArlwsOL^CM\u0015-'2\u0012<\0\"\u000Fíæ×áÐËÏÛÝ·£¾¶", ""), 0, new string[] { 150.ToString () })) { MarginLeft = 79, Wrap = WrapMode.Word, WidthRequest = 220, MarginBottom = 2 };
            __x_____xx_x__xxx_x__xx_.PackStart (hint);
            vin.PackStart (__x_____xx_x__xxx_x__xx_);
            _xx_xx_xx__x_xx_x_xx_x_ = new HBox ();
            _xx_xx_xx__x_xx_x_xx_x_.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("ë¥·¡§¨Í«\u0085\u008CadfxyM^Bv^+(", ""), 0, false) + _x_x___xx_xxx__xx____ ("Ã", "¡«ÂéFï\u009Dá")) { WidthRequest = 64 });
            _x_xx_xx_x__xxx____xxx__ = new _x_x_xx___x_xxxx_x__xx__ {
                PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "Z\tùÕ"), 0, false)
            };
            _x_xx_xx_x__xxx____xxx__.Changed += (sender, e) => {
                // The field is refreshed on every keystroke, so it always matches the entry
                // without reading the widget later.
                ___x_____x__x_xx__xx = _x_xx_xx_x__xxx____xxx__.Text;
            };
            if (_x________xxxx_x_x_x__x.IsWindows) {
                _x_xx_xx_x__xxx____xxx__.MarginLeft = 7;
                _x_xx_xx_x__xxx____xxx__.MarginRight = 7;
            }
            _x_xx_xx_x__xxx____xxx__.KeyPressed += (sender, e) => {
                // Return and keypad Enter are handled the same way. The flag is set before the
                // shared handler runs, so that handler can tell this path from a click on the go
                // button, which does not set it.
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    _xx__xx_x___x_xx___xx_ = true;
                    _x_xxx__x__x_x___x_xx (sender, e);
                }
            };
            _xx_xx_xx__x_xx_x_xx_x_.PackStart (_x_xx_xx_x__xxx____xxx__, true);
            vin.PackStart (_xx_xx_xx__x_xx_x_xx_x_);
            _x___x_xx_xxx_x_x_xx___ = new HBox ();
            _x___x_xx_xxx_x_x_xx___.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("üÐÌ¬¸¥ö\u009E\u0092\u0099\u0095\u0098kgtvkU~]A'", "A®a]ÅîG"), 0, false) + _x_x___xx_xxx__xx____ ("Ð", "í\t¤Op")) { WidthRequest = 64 });
            __xx_x_xx__x__xx_x_xxx_ = new _x_x_xx___x_xxxx_x__xx__ {
                PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("UkesQ^\u001FyK2,73\u000F\u000C\u001E\u0003\rÖåéÿèÆÉÙ", "Æ\u0080Vis«\u0097vs*K"), 0, false)
            };
            __xx_x_xx__x__xx_x_xxx_.Changed += (sender, e) => {
                _x_x_x__x_xx__xx_x__xx_ = __xx_x_xx__x__xx_x_xxx_.Text;
            };
            if (_x________xxxx_x_x_x__x.IsWindows) {
                __xx_x_xx__x__xx_x_xxx_.MarginLeft = 7;
                __xx_x_xx__x__xx_x_xxx_.MarginRight = 7;
            }
            // This top margin applies on all platforms, unlike the Windows-only side margins above
            // it.
            __xx_x_xx__x__xx_x_xxx_.MarginTop = 5;
            __xx_x_xx__x__xx_x_xxx_.KeyPressed += (sender, e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    _xx__xx_x___x_xx___xx_ = true;
                    _x_xxx__x__x_x___x_xx (sender, e);
                }
            };
            _x___x_xx_xxx_x_x_xx___.PackStart (__xx_x_xx__x__xx_x_xxx_, true);
            vin.PackStart (_x___x_xx_xxx_x_x_xx___);
            ___xx____xx_xxx__xxx_xx = new HBox ();
            ___xx____xx_xxx__xxx_xx.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "ô\u0095\u000C=âXÇ\u0005"), 0, false) + _x_x___xx_xxx__xx____ ("n", "")) { WidthRequest = 64 });
            _____xxxx_x___xx_x__x__ = new __xxx_____x__x_x_x___ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "«¡¾ÉÍ\u0089C\u0092A\\EH*k"), 0, false)) { WidthRequest = 64 };
            ___xx____xx_xxx__xxx_xx.PackStart (_____xxxx_x___xx_x__x__, true);
            _____xxxx_x___xx_x__x__.Clicked += ____xxx__xxxx_x_xxx____x;
            vin.PackStart (___xx____xx_xxx__xxx_xx);
            _xx_____xxx_xxxx__xxx = new HBox ();
            _xx_____xxx_xxxx__xxx.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("\u0013-?9/\u0010E!\u001Cáõíý", "áH4âPCi,\u0019ÃË"), 0, false) + _x_x___xx_xxx__xx____ ("ù", "")) { WidthRequest = 64 });
            __xxxx___x_xxx_xxxx__ = new _x_x_xx___x_xxxx_x__xx__ {
                PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "nh~yW"), 0, false)
            };
            // This is the third entry that copies its text into its own field on each change and
            // triggers the shared handler on Enter.
            __xxxx___x_xxx_xxxx__.Changed += (sender, e) => {
                __xxxx_x__x__x_x_____xx = __xxxx___x_xxx_xxxx__.Text;
            };
            if (_x________xxxx_x_x_x__x.IsWindows) {
                __xxxx___x_xxx_xxxx__.MarginLeft = 7;
                __xxxx___x_xxx_xxxx__.MarginRight = 7;
            }
            __xxxx___x_xxx_xxxx__.KeyPressed += (sender, e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    _xx__xx_x___x_xx___xx_ = true;
                    _x_xxx__x__x_x___x_xx (sender, e);
                }
            };
            _xx_____xxx_xxxx__xxx.PackStart (__xxxx___x_xxx_xxxx__, true);
            vin.PackStart (_xx_____xxx_xxxx__xxx);
            _x_______x_x_x_xx_x_ = new HBox () {
                MarginTop = 4
            };
            _x_______x_x_x_xx_x_.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ (";\u0015\u0007\u0011÷ø½ÛÂËÊÅÎ", "I³úq\u0085Xú\u0088°¿ã\u001Bc6\u008EmK7\u0096Fé×"), 0, false) + _x_x___xx_xxx__xx____ ("ã", "¾`Äõ?\u001A")) { WidthRequest = 64 });
            ___xx_x___x__xxxx__x = new __x__xxxxxxxxxx___x_x__x { WidthRequest = 64 };
            if (_x________xxxx_x_x_x__x.IsWindows)
                ___xx_x___x__xxxx__x.MarginLeft = ___xx_x___x__xxxx__x.MarginRight = 4;
            ___xx_x___x__xxxx__x.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("¦\u009Esecl1tHDT0=\u00114=\0\u001F\0.øøê", "²=\u0011óå\tLn\u000F"), 0, false));
            ___xx_x___x__xxxx__x.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("ÎÆÚÞÊËè\u009F±«\u008D\u009B\u0084¶\u009DehghvP@R", "¸O¼×²6"), 1, false));
            ___xx_x___x__xxxx__x.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "0¶æ\u0099¬É"), 2, false));
            _x_______x_x_x_xx_x_.PackStart (___xx_x___x__xxxx__x, true);
            // This is set before the SelectionChanged handler is attached, so the initial index 0
            // does not reach it.
            ___xx_x___x__xxxx__x.SelectedIndex = 0;
            vin.PackStart (_x_______x_x_x_xx_x_);
            ___xx_x___x__xxxx__x.SelectionChanged += (sender, e) => {
                // Index + 1 again: the three items map to enum values 1, 2 and 3.
                _______x___x___x_x_x_xx = (WelreLio.garvabex._x____x___x__x__xx_xx__._x_x____xx___xx_xx_x_xxx) (___xx_x___x__xxxx__x.SelectedIndex + 1);
            };

            HBox scope = new ();
            _x_x_x_xxxxx____xxxx_x_ = new __x__xxxxxxxxxx___x_x__x ();
            if (_x________xxxx_x_x_x__x.IsWindows)
                _x_x_x_xxxxx____xxxx_x_.MarginLeft = 4;
            _x_x_x_xxxxx____xxxx_x_.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("", "ëE\u0006|\u00067{"), 0, false));
            _x_x_x_xxxxx____xxxx_x_.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("[ugqWX\u001D~ <*\u001B2\0\u0002\u0014\u0010åã", ""), 0, false));
            _x_x_x_xxxxx____xxxx_x_.Items.Add (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("dX4$ -N&\u001A\u0001\u001DàâüýñÒÞçÒ¸¬\u0083¸¬\u0091", "é \u0006&ù¡R\u0085Ð1Àå\u001E"), 0, false));
            _x_x_x_xxxxx____xxxx_x_.WidthRequest = 145;
            // This is the inverse of the handler mapping. The stored enum value minus one picks
            // the item, so a stored value of 2 selects index 1, and the combo opens on the current
            // value rather than on the first item.
            _x_x_x_xxxxx____xxxx_x_.SelectedIndex = (int) _x_xx____x_xxxx____xx___ - 1;
            _x_x_x_xxxxx____xxxx_x_.SelectionChanged += (sender, e) => {
                _xx_xx___x__x_x____x_xx = (WelreLio.garvabex._x____x___x__x__xx_xx__.____xxx___x______x_x____) (_x_x_x_xxxxx____xxxx_x_.SelectedIndex + 1);
            };
            scope.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("!\u001Fñçýâ³÷ÄÀÍ", "\u0092»QÓÒ\u008Fc]Ê5WÚ1"), 0, false) + _x_x___xx_xxx__xx____ ("\u0012", "añãð\u009B<Ï")) { WidthRequest = 64 });
            scope.PackStart (_x_x_x_xxxxx____xxxx_x_);

            // This icon button starts with the flag set to false and sits centred with a 24×24
            // minimum size. It calls the same handler as Enter in the entries, but without setting
            // the flag first.
            _x_xxxxxx___x_xx_xx__ go = new _x_xxxxxx___x_xx_xx__ (_x_x___xx_xxx__xx____ ("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;UNKV]Lh\u000F&4\u0015\u001A\u0015\u0005*êãÿøÀÚ\u0081äØ¨¤³½Î\u0097\u0080\u0092", ""), null) { _____x__x______x____x_xx = false, MarginLeft = 5, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24 };
            if (_x________xxxx_x_x_x__x.IsWindows)
                go.MarginTop = go.MarginBottom = 4;
            go._x_x_____x___xxxx_x_x___ += _x_xxx__x__x_x___x_xx;
            scope.PackStart (go);

            // The second icon button also starts with that flag false and sets one more property
            // to true.
            _x_______x_x___xx_xxx___ = new _x_xxxxxx___x_xx_xx__ (_x_x___xx_xxx__xx____ ("¬hbLg}JD\u001F|Z5& 4\u0012G9\u001A\u001Fâéà´âÇÂÛÜª¯\u0090¬\u0094\u0093\u0081\u009BÒehfpOI]\u001BL--", ""), null) { _____x__x______x____x_xx = false, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24, __x__xxxx__x_x_x_x_x_x = true };
            if (_x________xxxx_x_x_x__x.IsWindows)
                _x_______x_x___xx_xxx___.MarginTop = _x_______x_x___xx_xxx___.MarginBottom = 4;
            _x_______x_x___xx_xxx___._x_x_____x___xxxx_x_x___ += (sender, e) => {
                // A menu is built for this button on each click, by passing the button itself to
                // the helper.
                var menu = _x_____x_x__x_xx_xxx_xx._x___x_x_xxx__x__x_xx_xx (_x_______x_x___xx_xxx___);
                // When UI testing is on, the button's flag stays true while the menu is open. The
                // Closed handler puts it back to false, so the flag tracks the menu's lifetime.
                if (_x________xxxx_x_x_x__x.UiTestingEnabled) {
                    _x_______x_x___xx_xxx___._____x__x______x____x_xx = true;
                    menu.Closed += (s, args) => {
                        _x_______x_x___xx_xxx___._____x__x______x____x_xx = false;
                    };
                }
            };
            scope.PackStart (_x_______x_x___xx_xxx___);
            vin.PackStart (scope);

            __x_xxx___x__xx__x___xx_ = new VBox () { Spacing = 0, BackgroundColor = __xxx_xx____x_x_x___x___ };
            // With horizontal scrolling disabled, the inner column always fits the viewport width
            // and only scrolls vertically.
            ______xxxxxx__x__xxx_ = new _x__x____x_xx_xxxxxx_x_ () { HorizontalScrollPolicy = ScrollPolicy.Never, Content = __x_xxx___x__xx__x___xx_ };
            ______xxxxxx__x__xxx_.VisibleRectChanged += (sender, e) => {
                var elem = ______xxxxxx__x__xxx_.VisibleRect;
                // A zero height means the view has no visible area yet, so nothing is computed.
                // The work also runs only when the first count field exceeds the second.
                if (elem.Height > 0 && _xxx__x__xx__x_xx_xxx__ > _xx_x__x__x__x__xx_x_) {
                    // The top offset is truncated to an int and then divided by the row-height
                    // field. With Top 245.7 and a row height of 30, (int)245.7 is 245 and 245 / 30
                    // gives index 8.
                    _xxx_______xxx_x____xxx = (int) elem.Top / ___xxx______x__x__xx____;
                    __xxx_x___xx___x___x__xx ();
                }
            };
            // Passing true makes the scroll view take all leftover height; the footer row below is
            // packed with false, so it keeps its natural height.
            PackStart (______xxxxxx__x__xxx_, true);
            HBox hc2 = new ();
            PackStart (hc2, false);
            hc2.MarginLeft = hc2.MarginRight = 4;

            // The footer text joins the count field, a separator string and localized text. It is
            // built once, so it shows the count as it stood at this point unless another method
            // updates the label.
            ______x_x_x__xx_x_x___x = new __x__x______x_xxxx_ (_xxx__x__xx__x_xx_xxx__.ToString () + _x_x___xx_xxx__xx____ ("w", "") + _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("QoawmR\u0003f^2&\"#", ""), 0, false));
            hc2.PackStart (______x_x_x__xx_x_x___x);

            // When this static flag is false, the list and footer are built but hidden. The new
            // row is packed after them, so it appears below the hidden areas.
            if (!__x_x_____xx___x___xx_xx.___xxxx_x_xx_x_xxx___x) {
                ______xxxxxx__x__xxx_.Visible = false;
                hc2.Visible = false;
                var loginRow = new HBox () { MarginLeft = 5, MarginTop = 40 };
                PackStart (loginRow);
                Label message = new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (_x_x___xx_xxx__xx____ ("ÅøôýÚÂÄÀÒ\u00AD§þ\u0085»\u0095\u0083\u0081\u008Eq@~GlJ", "\u009B>0yå8Ú"), 0, false)) { MarginBottom = 2 };
                loginRow.PackStart (message);
                var loginButton = new ____xx_x_xx__x__x__xx__x (__x_x_____xx___x___xx_xx.__xx__xx_____xxxx___xx_.___x_xxx___xxx_x__x_xx__ (_x_x___xx_xxx__xx____ ("", "\u0085¥_\u008B·å¶1,H\u000B")), ButtonStyle.Flat) { ExpandVertical = false };
                loginButton._x_x_____x___xxxx_x_x___ += (sender, e) => {
                    // The button passes null and false to the static method.
                    __x_x_____xx___x___xx_xx._x__x_____xxxx_xx___xx__ (null, false);
                };
                loginRow.PackStart (loginButton);
            }
            // Called last, after every widget field and handler above exists.
            ____x__xx____xx_x_x_xx_x ();
        }
    }
}
