/*
 * Builds the whole widget tree of this panel in one private method. Labelled rows of combo boxes,
 * buttons and text entries are stacked in a column inside a header. Below them sit a scrollable
 * vertical list and a footer label. Each input control writes its state straight into instance
 * fields through event handlers: a combo selection is stored as an enum value equal to index plus
 * one, and entry text is copied on every change. Pressing Return in an entry, or raising an event
 * of the first icon button in the sort row, runs the same handler. The scroll view reports its
 * first visible row to a refresh method. When a static flag is false, the list and footer are
 * hidden and a fallback row with a label and a button is shown instead.
 */
using WelreLio;
using WelreLio._xx__x___x___xxxx____x;
using Xwt;
using static WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x;
using static WelreLio._xx__x___x___xxxx____x._xx__xxxxx_x__x___x_x;
using System;
using WelreLio.____xx__x__x__x__x;


namespace WelreLio._xxxxxxxxxx____xx_xxxxxx {
    public partial class __x_xxxxx_x____x_xx_xxx_ : VBox {
        /// <summary>
        /// Creates and wires every child widget, then calls _x__xxxxxxx_x_x_xxxx_x last, so every
        /// field assigned here is set before that call runs.
        /// </summary>
        private void __xx_xx_xxxxxxx__x_____x() {
            BackgroundColor = _xx_xxxx__x_____xx_x__x._________xx_xx_xx__x__x_;
            Spacing = 2;
            // When UseSolidControlBackgrounds is on, the header row drops its top and bottom
            // margins and the fields column below drops its spacing, so the rows sit flush.
            var headerRow = new HBox() {
                MarginLeft = 5,
                MarginRight = 5,
                MarginTop = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 0 : 5,
                MarginBottom = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 0 : 5
            };
            PackStart(headerRow);
            var fieldsColumn = new VBox {
                Spacing = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 0 : 5
            };
            headerRow.PackStart(fieldsColumn, true);
            var typeRow = new HBox();
            typeRow.Spacing = 5;
            // Every row label gets WidthRequest 64, so the controls to their right start at the
            // same offset in each row.
            typeRow.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("IGY_EJk\u001E6*\u000E\u001A\u001B", "ÅV´JgAwæA"), 0, false) + _x__xxx_xx_x__x_xxx_x___("!", "")) {
                WidthRequest = 64
            });
            _x_x_xxx______x_xx__xx__ = new __x_xxxx_xx_xx___x__xx_();
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                _x_x_xxx______x_xx__xx__.MarginLeft = 8;
            }
            // The items are added in a fixed order, because the selection handler below turns the
            // position of an item into an enum value.
            _x_x_xxx______x_xx__xx__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "3\n=e»Û®\u008Fu"), 0, false));
            _x_x_xxx______x_xx__xx__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", ""), 1, false));
            _x_x_xxx______x_xx__xx__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "Ls»{¡¶i\u0094|a"), 2, false));
            _x_x_xxx______x_xx__xx__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("rB^ZN7d\u0003=/\t\u001F\0/ûùõä", ""), 3, false));
            _x_x_xxx______x_xx__xx__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("\u0003=/\t\u001F\0UÐìàøìÑøÊÊ¤»", "\u0008ë0-\u0096=?øÆ¬"), 4, false));
            _x_x_xxx______x_xx__xx__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("í£½»©\u0096Ç¢\u0092\u008Ei\u007F`O[YUD", "/^\u0017\u001Bä-\u0017Ý¤R\u008AvP"), 5, false));
            _x_x_xxx______x_xx__xx__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "d\u008AÙÑß©ýï½["), 6, false));
            _x_x_xxx______x_xx__xx__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("dX4$ -N5\u000B\u0005\u0013ñþÅáïÃÞ", "¤ëå¿\u0003"), 7, false));
            typeRow.PackStart(_x_x_xxx______x_xx__xx__);
            // The initial index is set before the SelectionChanged handler is subscribed, so this
            // assignment does not reach ___x_x_x_x_xxxx___x__ through that handler.
            _x_x_xxx______x_xx__xx__.SelectedIndex = 0;
            _x_x_xxx______x_xx__xx__.SelectionChanged += delegate(System.Object sender, EventArgs e) {
                // Stores the selection as an enum value equal to the index plus one. For example,
                // picking the third item (index 2) stores value 3.
                ___x_x_x_x_xxxx___x__ = (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x___x_x__x____x_x_x_x) (_x_x_xxx______x_xx__xx__.SelectedIndex + 1);
            };
            var chooseButton = new _x_x_xx__x_xxxx_x__xxxxx(GetText(_x__xxx_xx_x__x_xxx_x___("", "»3øDÎ«O,f\u000C"), 0, false));
            typeRow.PackStart(chooseButton);
            // The button only forwards its click to __xxxxx__xxxxx__x_x_xx and keeps no state of
            // its own.
            chooseButton.Clicked +=__xxxxx__xxxxx__x_x_xx;
            fieldsColumn.PackStart(typeRow);
            _xx____x__xxxxxxx_____x = new HBox();
            _xx____x__xxxxxxx_____x.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("l <<(\u0015F;\u000F\ráø", "»]g½*\u009Fðù7"), 0, false) + _x__xxx_xx_x__x_xxx_x___("\u009D", "N{Ó\n©Ë\u008A")) {
                WidthRequest = 64
            });
            // The button is packed with expand set to true, so it fills the row to the right of
            // its 64-wide label. Its click goes to __x___x___xxxx__x__xxx__.
            _xxx__xx_x____x____xxx_ = new _x_x_xx__x_xxxx_x__xxxxx(GetText(_x__xxx_xx_x__x_xxx_x___("", ""), 0, false)) {
                WidthRequest = 64
            };
            _xx____x__xxxxxxx_____x.PackStart(_xxx__xx_x____x____xxx_, true);
            _xxx__xx_x____x____xxx_.Clicked +=__x___x___xxxx__x__xxx__;
            fieldsColumn.PackStart(_xx____x__xxxxxxx_____x);
            __x____xx__x__xxx_xx = new HBox();
            __x____xx__x__xxx_xx.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("ë¥·¡§¨Í¾\u0090\u009Fs", "\u00AD\u0011m\u008Dî"), 0, false) + _x__xxx_xx_x__x_xxx_x___("(", "")) {
                WidthRequest = 64
            });
            // The same pattern as the row above, with a full-width button whose click is routed to
            // __xx___xxx_x__x_xxx__x_x.
            _xx_xxxx_x_x_xx_xxxxxx__ = new _x_x_xx__x_xxxx_x__xxxxx(GetText(_x__xxx_xx_x__x_xxx_x___("", ""), 0, false)) {
                WidthRequest = 64
            };
            __x____xx__x__xxx_xx.PackStart(_xx_xxxx_x_x_xx_xxxxxx__, true);
            _xx_xxxx_x_x_xx_xxxxxx__.Clicked +=__xx___xxx_x__x_xxx__x_x;
            fieldsColumn.PackStart(__x____xx__x__xxx_xx);
            ____x__x____xxxx__x_xx__ = new HBox();
            ____x__x____xxxx__x_xx__.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("OA[]K4i\u000F!(\u0002\t\u0019\u0015\u001AèùçÏÛÙÕ", "M{árPÜ®\u0083"), 0, false) + _x__xxx_xx_x__x_xxx_x___("f", "w¡\u009B§xaù\u008DÎu$}")) {
                WidthRequest = 64
            });
            _xx______xxx_xx__xx_xx_x = new __x_xxxx_xx_xx___x__xx_();
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                _xx______xxx_xx__xx_xx_x.MarginLeft = 4;
            }
            // Unlike the first combo, every item here passes 0 as the second GetText argument. The
            // order of the items still matters, because of the index-plus-one mapping below.
            _xx______xxx_xx__xx_xx_x.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("IGY_EJk\r'.\0\u000B\u0007\u001B\u0018êÿá·éÉÚÐÎ\u00AD«½", "Âô»§è\u009DÛ\u0097Û"), 0, false));
            _xx______xxx_xx__xx_xx_x.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("öÎÂÖ²³à\u0094¨\u0097\u008B\u0092\u0090mb`ao\roILZ4#57", ""), 0, false));
            _xx______xxx_xx__xx_xx_x.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "E2\u009E\u0092òjR+c=W¨"), 0, false));
            _xx______xxx_xx__xx_xx_x.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "]|Ñ«\u009D¹"), 0, false));
            _xx______xxx_xx__xx_xx_x.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("\u0011/!7-\u0012C5\u000FöèóÿóÀÂÇÉï\u0081¡¢¸\u0096\u0085\u0093\u0095GgcrxVX", "eå\u0011æF"), 0, false));
            _xx______xxx_xx__xx_xx_x.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "\u000C\u001EßÈ$irÊ"), 0, false));
            _xx______xxx_xx__xx_xx_x.Items.Add(
                GetText(_x__xxx_xx_x__x_xxx_x___("¾\u0096\u008Am{d9_QXRY)%*8)\u0017E\"\u0018ôïýÁó÷ØØÕ", "Ó;a|ÖÜ"), 0, false));
            // Changing this selection first clears _xx_xx_x___xxx__x__, the field that the text
            // entry further down keeps in step with its text. It then stores the index plus one as
            // an enum value.
            _xx______xxx_xx__xx_xx_x.SelectionChanged += delegate(System.Object sender, EventArgs e) {
                _xx_xx_x___xxx__x__ = "";
                _xxxx_xx_x_____x____x__x = (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____xxxxxxxx_xxx__) (_xx______xxx_xx__xx_xx_x.SelectedIndex + 1);
            };
            // Here the handler is subscribed before the initial index is set, which is the reverse
            // of the order used for the first combo.
            _xx______xxx_xx__xx_xx_x.SelectedIndex = 0;
            ____x__x____xxxx__x_xx__.PackStart(_xx______xxx_xx__xx_xx_x, true);
            fieldsColumn.PackStart(____x__x____xxxx__x_xx__);
            ____xx___xxx_xxxx_x__xx_ = new HBox();
            // The number 150 is passed to GetText as its text argument. The label wraps by word
            // within a width of 220 and is indented 79 from the left.
            var hintLabel = new ____x_x_xx_x_x_xxx__x__x(
                GetText(_x__xxx_xx_x__x_xxx_x___("\u00197)\u000F\u0015\u001A[=÷þðû÷ËÈÚÏ±\u0099±£¶\u0096¸\u009C®p`}RfU@RT <&93", "\u0086ØÐ\u001BJó¡®%¹GrÆ"), 0,
                    150.ToString())) {
                MarginLeft = 79,
                Wrap = WrapMode.Word,
                WidthRequest = 220,
                MarginBottom = 2
            };
            ____xx___xxx_xxxx_x__xx_.PackStart(hintLabel);
            fieldsColumn.PackStart(____xx___xxx_xxxx_x__xx_);
            __x__x___xxxx_x__x_xx__ = new HBox();
            __x__x___xxxx_x__x_xx__.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___(",àüüèÕ\u0086îÂÉ¥¨º´\u0085\u0089\u009A\u0086²efw", "gâ \u0014å\u0019"), 0, false) + _x__xxx_xx_x__x_xxx_x___("Ç", "'ý\u000EÊÅ<ghcÝ")) {
                WidthRequest = 64
            });
            _x_x__x______x_xxx__ = new _____xx_xxxx______xx_xx() {
                PlaceholderText = GetText(_x__xxx_xx_x__x_xxx_x___("", "\u008A\u0086w'Aú"), 0, false)
            };
            // Every edit copies the whole entry text into _xx_xx_x___xxx__x__, so the field always
            // holds the latest text until the combo above clears it.
            _x_x__x______x_xxx__.Changed += delegate(System.Object sender, EventArgs e) {
                _xx_xx_x___xxx__x__ = _x_x__x______x_xxx__.Text;
            };
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                _x_x__x______x_xxx__.MarginLeft = 7;
                _x_x__x______x_xxx__.MarginRight = 7;
            }
            // Return and NumPadEnter both set __xxxxxxx____xxx____x__x to true and then call the
            // same handler that the first icon button in the sort row uses. Other keys are
            // ignored.
            _x_x__x______x_xxx__.KeyPressed += delegate(System.Object sender, KeyEventArgs e) {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    __xxxxxxx____xxx____x__x = true;
                    ____x___xx__x_xx_xxxxxx_(sender, e);
                }
            };
            __x__x___xxxx_x__x_xx__.PackStart(_x_x__x______x_xxx__, true);
            fieldsColumn.PackStart(__x__x___xxxx_x__x_xx__);
            _xx__xxx_xx__x__xxx__x_x = new HBox();
            _xx__xxx_xx__x__xxx__x_x.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("rB^ZN7d\u0010,+\u0007\u000E\u001C\u0016ççääÍÌÖÖ", "\u0093(}æ\u0013èE"), 0, false) + _x__xxx_xx_x__x_xxx_x___("L", "")) {
                WidthRequest = 64
            });
            _xx_x_xxxx_x__xxx___xxx = new _____xx_xxxx______xx_xx() {
                PlaceholderText = GetText(_x__xxx_xx_x__x_xxx_x___("yWI/5:{\u001D\u0017\u001E\u0010\u001B\u0017ëèúïÑúÙÍÛ\u008C¢µµ", "\u0084\r³å±tIÆ$"), 0, false)
            };
            // Mirrors the entry text into _xx_xx____x_xx__x_xx___ on each change.
            _xx_x_xxxx_x__xxx___xxx.Changed += delegate(System.Object sender, EventArgs e) {
                _xx_xx____x_xx__x_xx___ = _xx_x_xxxx_x__xxx___xxx.Text;
            };
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                _xx_x_xxxx_x__xxx___xxx.MarginLeft = 7;
                _xx_x_xxxx_x__xxx___xxx.MarginRight = 7;
            }
            // This entry alone gets a fixed top margin of 5, whatever the background setting.
            _xx_x_xxxx_x__xxx___xxx.MarginTop = 5;
            // Enter handling is identical to the previous entry: the flag is set first, then the
            // shared handler runs.
            _xx_x_xxxx_x__xxx___xxx.KeyPressed += delegate(System.Object sender, KeyEventArgs e) {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    __xxxxxxx____xxx____x__x = true;
                    ____x___xx__x_xx_xxxxxx_(sender, e);
                }
            };
            _xx__xxx_xx__x__xxx__x_x.PackStart(_xx_x_xxxx_x__xxx___xxx, true);
            fieldsColumn.PackStart(_xx__xxx_xx__x__xxx__x_x);
            ___x__x__xx_xx_xx_x_ = new HBox();
            ___x__x__xx_xx_xx_x_.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("ÝóíËÙÆ\u0097\u0094®£°", ""), 0, false) + _x__xxx_xx_x__x_xxx_x___("\u008A", "×\u008Eª\u009Fc¼®")) {
                WidthRequest = 64
            });
            _______x_xx___xx_x_x_ = new _x_x_xx__x_xxxx_x__xxxxx(GetText(_x__xxx_xx_x__x_xxx_x___("m#=;)\u0016G1\u001B\u0012", "ù\u009B\u0086#I>"), 0, false)) {
                WidthRequest = 64
            };
            ___x__x__xx_xx_xx_x_.PackStart(_______x_xx___xx_x_x_, true);
            // Clicks go to ___x___x_xxx_xx_x_xxx_x. The button is created with a GetText caption
            // rather than an empty one.
            _______x_xx___xx_x_x_.Clicked +=___x___x_xxx_xx_x_xxx_x;
            fieldsColumn.PackStart(___x__x__xx_xx_xx_x_);
            _x_xx___x_xx_xxx__x____x = new HBox();
            _x_xx___x_xx_xxx__x____x.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("", ""), 0, false) + _x__xxx_xx_x__x_xxx_x___("\u0010", "_\u0088Iø-\u001Evæ")) {
                WidthRequest = 64
            });
            ____x_x_xx_x_x___x_xx___ = new _____xx_xxxx______xx_xx() {
                PlaceholderText = GetText(_x__xxx_xx_x__x_xxx_x___("m#=;)\u0016G#\u0012\u001F÷ïûÓÏÎÀ", "\u00A0M?\u0012^\u0014zöï"), 0, false)
            };
            // Keeps _xxx_x_______xx__xxxx_xx equal to the entry text after every change.
            ____x_x_xx_x_x___x_xx___.Changed += delegate(System.Object sender, EventArgs e) {
                _xxx_x_______xx__xxxx_xx = ____x_x_xx_x_x___x_xx___.Text;
            };
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                ____x_x_xx_x_x___x_xx___.MarginLeft = 7;
                ____x_x_xx_x_x___x_xx___.MarginRight = 7;
            }
            // The third entry with the same Return/NumPadEnter behaviour, so all three entries
            // share one submit path.
            ____x_x_xx_x_x___x_xx___.KeyPressed += delegate(System.Object sender, KeyEventArgs e) {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    __xxxxxxx____xxx____x__x = true;
                    ____x___xx__x_xx_xxxxxx_(sender, e);
                }
            };
            _x_xx___x_xx_xxx__x____x.PackStart(____x_x_xx_x_x___x_xx___, true);
            fieldsColumn.PackStart(_x_xx___x_xx_xxx__x____x);
            _x_x_x_______x_xxx___x_ = new HBox() {
                MarginTop = 4
            };
            _x_x_x_______x_xxx___x_.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("1\u000F\u0001\u0017\rò£ÕøÁÌÃÄ", ""), 0, false) + _x__xxx_xx_x__x_xxx_x___(":", "ÝøPØ®\"o\u0010Ö\u001Dt\u0087\u00A0$6d")) {
                WidthRequest = 64
            });
            // This combo has three items with GetText second arguments 0, 1 and 2. Its handler
            // maps index i to enum value i + 1.
            _x__x______x_____x__xxx = new __x_xxxx_xx_xx___x__xx_() {
                WidthRequest = 64
            };
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                _x__x______x_____x__xxx.MarginLeft = 4;
                _x__x______x_____x__xxx.MarginRight = 4;
            }
            _x__x______x_____x__xxx.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "\u009EÏ,Áw`¿"), 0, false));
            _x__x______x_____x__xxx.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "¶òÒä]¢9ÐXÉÍñ§go"), 1, false));
            _x__x______x_____x__xxx.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "úÕ¨ö\u0086[à\u0019]Ð×"), 2, false));
            _x_x_x_______x_xxx___x_.PackStart(_x__x______x_____x__xxx, true);
            // The initial index is set before the handler below is subscribed, so
            // _x__x_x__xxx_____xx__x__ keeps its earlier value until the user changes the
            // selection.
            _x__x______x_____x__xxx.SelectedIndex = 0;
            fieldsColumn.PackStart(_x_x_x_______x_xxx___x_);
            _x__x______x_____x__xxx.SelectionChanged += delegate(System.Object sender, EventArgs e) {
                _x__x_x__xxx_____xx__x__ = (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.____x_xxxxxxx________x_) (_x__x______x_____x__xxx.SelectedIndex + 1);
            };
            var sortRow = new HBox();
            _xx_xx_xx_xx_____x__ = new __x_xxxx_xx_xx___x__xx_();
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                _xx_xx_xx_xx_____x__.MarginLeft = 4;
            }
            _xx_xx_xx_xx_____x__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("", "N6õ9\u0017ð×jù¡í"), 0, false));
            _xx_xx_xx_xx_____x__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("äØ´¤\u00A0\u00ADÎ£\u008F\u0081\u0099IdvpFNKQ", ""), 0, false));
            _xx_xx_xx_xx_____x__.Items.Add(GetText(_x__xxx_xx_x__x_xxx_x___("9\u0017\tïõú»Ý×ÞÐÛ×«¨º¯\u0091º\u0099\u008D\u009BUbfo", "Ç\\pÖ.æ\u008Dëk¯m\u0093"), 0, false));
            _xx_xx_xx_xx_____x__.WidthRequest = 145;
            // Inverts the index-plus-one mapping to show the current value. For example, a stored
            // value of 2 selects index 1. A stored value of 0 would give index -1.
            _xx_xx_xx_xx_____x__.SelectedIndex = (int) _xxx_x_xxxxx__x_______ - 1;
            // The selection is written to __xxxxxxxxxx_x_xxx_x__, a different field from the
            // _xxx_x_xxxxx__x_______ used to pick the initial index.
            _xx_xx_xx_xx_____x__.SelectionChanged += delegate(System.Object sender, EventArgs e) {
                __xxxxxxxxxx_x_xxx_x__ = (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_x_x_xx_x____x___xx_x) (_xx_xx_xx_xx_____x__.SelectedIndex + 1);
            };
            sortRow.PackStart(new ____x_x_xx_x_x_xxx__x__x(GetText(_x__xxx_xx_x__x_xxx_x___("ÓíÿùïÐ\u0085áÖ²³", "o¼oå\u008EF"), 0, false) + _x__xxx_xx_x__x_xxx_x___("'", "^[E\u001Ex")) {
                WidthRequest = 64
            });
            sortRow.PackStart(_xx_xx_xx_xx_____x__);
            // An icon button with no second argument, created with _xxxx______xx_x_xxxxxxx set to
            // false and a minimum size of 24×24. Vertical centring keeps it aligned with the
            // combo.
            var searchButton = new _x_xx______x_x_xxx___x_x(_x__xxx_xx_x__x_xxx_x___("¨lnPkAN@\u001Bx&9:,0\u0016C=\u0016ãîõä°çÞÜÍ²\u00AD½\u0082²\u008B\u0087\u0090\u0098s&]sqKJV\u00170))", "õ\"Ä oú\"\u0097"), null) {
                _xxxx______xx_x_xxxxxxx = false,
                MarginLeft = 5,
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24
            };
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                searchButton.MarginTop = 4;
                searchButton.MarginBottom = 4;
            }
            // The same handler that the Enter key in the three entries calls. This path does not
            // set __xxxxxxx____xxx____x__x first.
            searchButton._x_x___xxxxxxx__________ +=____x___xx__x_xx_xxxxxx_;
            sortRow.PackStart(searchButton);
            // A second icon button, which also sets _xxx_____xx_xxxxxx_xx___ to true. Its event
            // opens a menu instead of calling a fixed handler.
            ____x_____x_xxx____x__xx = new _x_xx______x_x_xxx___x_x(_x__xxx_xx_x__x_xxx_x___("º\u009D\u0099FyspN\tjPO(>>(q/\0\u0015\u001Cçú¾ÔñÈÁÒÔ¥\u008Aº¢©\u008B\u0085Ü\u0098b|fysW\u0005BW'", "¥þKþ&"), null) {
                _xxxx______xx_x_xxxxxxx = false,
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24,
                _xxx_____xx_xxxxxx_xx___ = true
            };
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) {
                ____x_____x_xxx____x__xx.MarginTop = 4;
                ____x_____x_xxx____x__xx.MarginBottom = 4;
            }
            ____x_____x_xxx____x__xx._x_x___xxxxxxx__________ += delegate(System.Object sender, EventArgs e) {
                // The menu is built by passing this button to a static factory.
                var menu = _x_xxx_xx_xx_x_x___x__x_._xxx_____x__xxxxxxxx___x(____x_____x_xxx____x__xx);
                // Only when AccessibilityEnabled is on, the button's _xxxx______xx_x_xxxxxxx
                // property is set to true while the menu is open and reset to false when the
                // menu's Closed event fires. Otherwise the property stays false.
                if (global::WelreLio.AppInfo.Features.AccessibilityEnabled) {
                    ____x_____x_xxx____x__xx._xxxx______xx_x_xxxxxxx = true;
                    menu.Closed += delegate(System.Object menuSender,
                            EventArgs menuArgs) {
                        ____x_____x_xxx____x__xx._xxxx______xx_x_xxxxxxx = false;
                    };
                }
            };
            sortRow.PackStart(____x_____x_xxx____x__xx);
            fieldsColumn.PackStart(sortRow);
            // The list container has no spacing and takes its background from
            // ___xx_xx__x_x_____x_x__. Its rows are added elsewhere.
            __xxx_x_x_xx_xxxxxx_ = new VBox() {
                Spacing = 0,
                BackgroundColor = ___xx_xx__x_x_____x_x__
            };
            // Horizontal scrolling is turned off, so the list content has to fit the visible
            // width.
            ____x____xxx_xxxx__xx_ = new _xx_x_xx___x__xxxx__() {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                Content = __xxx_x_x_xx_xxxxxx_
            };
            ____x____xxx_xxxx__xx_.VisibleRectChanged += delegate(System.Object sender, EventArgs e) {
                var visibleRect = ____x____xxx_xxxx__xx_.VisibleRect;
                // The first visible row is recomputed only when the viewport has a height and
                // __xxx__xx____x_x_x_x is above ___x_x_xxx__xxx_xxxx_x_. A zero-height viewport is
                // ignored.
                if (visibleRect.Height > 0 &&__xxx__xx____x_x_x_x >
                    ___x_x_xxx__xxx_xxxx_x_) {
                    // The visible top is cast to an int and divided by the row height with integer
                    // division. For example, a Top of 250 with a row height of 25 gives row 10,
                    // and a Top of 260 also gives 10. The refresh call that follows uses this
                    // index.
                    __x__xxxxxx_____x__xx = (int) visibleRect.Top / ___x___xx__x_x_x__xxxxx_;
                    _x___x_x_x___xxx_x___xx();
                }
            };
            PackStart(____x____xxx_xxxx__xx_, true);
            var footerRow = new HBox();
            PackStart(footerRow, false);
            footerRow.MarginLeft = 4;
            footerRow.MarginRight = 4;
            // The footer text is built once, from the current value of __xxx__xx____x_x_x_x, a
            // separator string and a GetText string. It does not update here when that value
            // changes.
            _x_x_x_x__x_xx_xx_x_x_ =
                new ____x_x_xx_x_x_xxx__x__x(__xxx__xx____x_x_x_x + _x__xxx_xx_x__x_xxx_x___("\\", "\u008DÐæ7pç'3¯i") +
                    GetText(_x__xxx_xx_x__x_xxx_x___("ÐìàøìÑ\u0082áß±§½¢", ""), 0, false));
            footerRow.PackStart(_x_x_x_x__x_xx_xx_x_x_);
            // When the static flag is false, the scroll view and footer are hidden and a
            // replacement row is appended below them. The header controls stay visible.
            if (!__x_x_xx____x____xx_x_x.__x___x__x_x____xx_xx) {
                ____x____xxx_xxxx__xx_.Visible = false;
                footerRow.Visible = false;
                var unavailableRow = new HBox() {
                    MarginLeft = 5,
                    MarginTop = 40
                };
                PackStart(unavailableRow);
                var unavailableLabel = new ____x_x_xx_x_x_xxx__x__x(
                    GetText(_x__xxx_xx_x__x_xxx_x___("", "²\u0003wWË±\u0085SÖ.ºï"), 0, false)) {
                    MarginBottom = 2
                };
                unavailableRow.PackStart(unavailableLabel);
                // The button caption comes from a static method that takes a fixed string. The
                // button uses the flat style and does not stretch vertically.
                var unavailableButton = new _xx_xxxx_xxxx_x_xxxx_(
                    __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(
                        _x__xxx_xx_x__x_xxx_x___("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ûÔ¡\u00A0«¦ò³\u0098\u009EÖpii",
                            "*aXWS;\u0014Ærl½\u009A](8")), ButtonStyle.Flat) {
                    ExpandVertical = false
                };
                unavailableButton._x_x___xxxxxxx__________ += delegate(System.Object sender, EventArgs e) {
                    // The click calls the static method with null and false. The panel does not
                    // rebuild itself here.
                    __x_x_xx____x____xx_x_x.________x_xx_xx___x_x_x_(null, false);
                };
                unavailableRow.PackStart(unavailableButton);
            }
            // Runs after the whole tree exists, including the fallback row when it was added.
            _x__xxxxxxx_x_x_xxxx_x();
        }
    }

    
}
