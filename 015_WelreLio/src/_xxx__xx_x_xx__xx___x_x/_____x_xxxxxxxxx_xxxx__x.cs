/*
 * Builds the widget tree of a partial VBox panel. The top holds a header of labeled rows with
 * combo boxes, entries and buttons, the middle a vertically scrolling container, and the bottom a
 * panel with a count label, plus a help area when a static flag is off. The widgets store user
 * choices in fields through event handlers: a combo selection becomes an enum value at index plus
 * one, entry text is copied on each change, and Enter or a button click goes to handler methods of
 * the class. Scrolling turns the scroll offset into a row index and calls a method of the class.
 * The builder ends by calling one more method of the class.
 */
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class _____x_xxxxxxxxx_xxxx__x : VBox
    {
        #region Construction

        /// <summary>
        /// Builds every widget in top-to-bottom order, because each PackStart appends to its box.
        /// It assigns the fields the event handlers later read, so it must run before any handler
        /// fires or before any other code uses those widget fields.
        /// </summary>
        void _x_xxxxxx__xxx____xx()
        {
            // The panel background comes from a static color value. Spacing of 2 separates the
            // header, the scroll view and the buttons panel.
            BackgroundColor = __x_____x_x_xxx__x_x_x_.____xx_x____x___x_xxxx__;
            Spacing = 2;

            //Main tab header

            var HeaderBox = new HBox { MarginLeft = 5, MarginRight = 5, MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 0 : 5, MarginBottom = WelreLio.Common.ClientInfo.IsMacOS ? 0 : 5 };

            // The header is packed without expand, so it keeps its natural height and the scroll
            // view packed later takes the remaining space.
            this.PackStart(HeaderBox);


            // On macOS the header margins and the row spacing drop to 0, and some controls get
            // extra side margins instead. Other platforms get a 5-pixel gap.
            var HeaderIconsBox = new VBox() { Spacing = WelreLio.Common.ClientInfo.IsMacOS ? 0 : 5 };

            // Passing true lets the column of header rows expand to fill the header's width.
            HeaderBox.PackStart(HeaderIconsBox, true);

            //ADD PIN
            var HeaderButtons1Box = new HBox();
            HeaderButtons1Box.Spacing = 5;
            // Row labels use a fixed width of 64 so the controls after them start at the same x
            // position in each row. A one-character suffix string is appended to the localized
            // text.
            var labelPin = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("\u001F1+\r\u001B\u0004Y,àüüèÕ", "u\u009A\u0015("), 0, false) + _xxx_x_x__x_x__x__x____("þ", "ðc\u0097ØùakI??"));
            labelPin.WidthRequest = 64;
            HeaderButtons1Box.PackStart(labelPin);

            // The first combo box gets eight items. Its selection maps to an enum through index
            // plus one.
            _x_xx_x_xxx_x_xxxxx__x_x = new ___xxxx__x___xx__x__x___();
            if(WelreLio.Common.ClientInfo.IsMacOS){
                _x_xx_x_xxx_x_xxxxx__x_x.MarginLeft = 8;
            }

            // The integer passed to GetText follows the item's position, 0 through 7, in this
            // combo. Most other GetText calls in this method pass 0.
            _x_xx_x_xxx_x_xxxxx__x_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("¯`||hU\u0006}SM+9&\r\u0019\u0017\u000B\u0006", ""), 0, false));
            _x_xx_x_xxx_x_xxxxx__x_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("&\u001Eòæâã°÷ÉÃÕ³¼\u009B¯\u00AD\u0081\u0098", "\u0019\\¼B\u0015"), 1, false));
            _x_xx_x_xxx_x_xxxxx__x_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.NoTransport_Only, 2, false));
            _x_xx_x_xxx_x_xxxxx__x_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("@|PH\\A\u0012\u0011/!7-\u00129\r\u000Bçú", ""), 3, false));
            _x_xx_x_xxx_x_xxxxx__x_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Folder_On_F_F_Computer_File_A_File_System, 4, false));
            _x_xx_x_xxx_x_xxxxx__x_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("®a{}kT\t|PL,8%\u000C&\u0016\u0008\u0007", ""), 5, false));
            _x_xx_x_xxx_x_xxxxx__x_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Contacts_Name_Email_Etc, 6, false));
            _x_xx_x_xxx_x_xxxxx__x_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("@|PH\\A\u0012\u0011/!7-\u00129\r\u000Bçú", ""), 7, false));
            HeaderButtons1Box.PackStart(_x_xx_x_xxx_x_xxxxx__x_x);

            // The index is set before the SelectionChanged handler is attached, so this initial
            // selection does not write the enum field.
            _x_xx_x_xxx_x_xxxxx__x_x.SelectedIndex = 0;
            // Index plus one means the enum value is 1-based. For example, selecting the third
            // item, index 2, stores enum value 3, and the first item stores 1.
            _x_xx_x_xxx_x_xxxxx__x_x.SelectionChanged += (sender, e) => ___x___xxx_x__x_xx____x_ = (______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx)(_x_xx_x_xxx_x_xxxxx__x_x.SelectedIndex + 1);

            var addPinBtn = new __x_xx___xx_x___x__x_xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Add, 0, false));
            HeaderButtons1Box.PackStart(addPinBtn);

            // Clicking Add runs a handler method of the class. The combo selection only updates
            // the field, and the action itself starts from this button.
            addPinBtn.Clicked += ____x_xxx____xxxxxx__x;

            HeaderIconsBox.PackStart(HeaderButtons1Box);

            // The merge row is kept in a field, unlike most rows here, so other code in the class
            // can reach this box after construction. The same holds for the other row boxes
            // assigned to fields below.
            __xxx__x___x_x_xxxx__x__ = new HBox();

            var labelMerge = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("\u00A0\u009Cqg}b3pRB\\3", "\\k\u0013\u0018Èe\u00AD*\r\u0003ëÃÃ2"), 0, false) + _xxx_x_x__x_x__x__x____("\u001E", "\u0084J\u0099»")) { WidthRequest = 64 };

            __xxx__x___x_x_xxxx__x__.PackStart(labelMerge);


            // The merge button is also kept in a field, and its click goes to its own handler
            // method.
            ___x_x___xx_____x_____x_ = new __x_xx___xx_x___x__x_xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Merge, 0, false)) { WidthRequest = 64 };

            ___x_x___xx_____x_____x_.Clicked += _x_xxxxxx_____x__x_x__;

            __xxx__x___x_x_xxxx__x__.PackStart(___x_x___xx_____x_____x_, true);
            
            HeaderIconsBox.PackStart(__xxx__x___x_x_xxxx__x__);

            //Search Bar

            //used to search from server
            ____xx__xx__xx__xxxxx = new HBox();
            var labelSearchSrv = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("ÔèäôÐÝ\u009Eãß¢¿", "\u008E=åÔ\u008F_°\u000BS¶ËÏ"), 0, false) + _xxx_x_x__x_x__x__x____("\u001F", "\u0096ø\u001FvºÚ")) { WidthRequest = 64 };
            ____xx__xx__xx__xxxxx.PackStart(labelSearchSrv);

            _xx_x__x__x___x__x_xx_xx = new __x_xx___xx_x___x__x_xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("@|PH\\A\u0012\u0002&=", "Òs6\u0095°o\u0008=Ð"), 0, false))
            {
                WidthRequest = 64
            };

            _xx_x__x__x___x__x_xx_xx.Clicked += _x_x_xx_xx_x__x_xx____x;

            ____xx__xx__xx__xxxxx.PackStart(_xx_x__x__x___x__x_xx_xx, true);

            HeaderIconsBox.PackStart(____xx__xx__xx__xxxxx);

            //used to search from db

            _x___xxxx__x__x_xx_____ = new HBox();
            var labelSearchDB = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Search_Type, 0, false) + _xxx_x_x__x_x__x__x____("·", "")) { WidthRequest = 64 };
            _x___xxxx__x__x_xx_____.PackStart(labelSearchDB);

            // The second combo box lists seven localized search-type entries, all fetched with 0
            // as the GetText number.
            ____x____xx__x_xxxxx___ = new ___xxxx__x___xx__x__x___();
            if(WelreLio.Common.ClientInfo.IsMacOS){
                ____x____xx__x_xxxxx___.MarginLeft = 4;
            }
            ____x____xx__x_xxxxx___.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("¹\u0097\u0089nz{8\\P_SZ(*+;(\u0010D8\u0016\u000BãÿúúÎ", "ûÂn¾\u0013`BD/?"), 0, false));
            ____x____xx__x_xxxxx___.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("8\u0014\u0008\u0010ôùºÚÖÝÑÔÖ¨©½®\u0092Æª\u008E\u0089`~}{M", "ænÅO\u0011m\\\u0094"), 0, false));
            ____x____xx__x_xxxxx___.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Note_Name, 0, false));
            ____x____xx__x_xxxxx___.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("¢\u0092\u008Ei\u007F`5c]DV]-!64\u0015\u001BA8\u0012ðîá", "Ã\n-õ\u001BÉM"), 0, false));
            ____x____xx__x_xxxxx___.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Memory_Details, 0, false));
            ____x____xx__x_xxxxx___.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("®a{}kT\toAH\")95:\u0008\u0019\u0007UÇñäòìËÍßü®¤«³¯\u0097", "åµª¶\u008E®E)ú¿¥"), 0, false));
            ____x____xx__x_xxxxx___.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("e[5#!.O)\u001B\u0002\u001CçãÿüÎÓÝ\u009Bì¢¾¹«\u008B\u0089¹\u0086\u0092n", "¸\u001CónÓuh¢\u0018"), 0, false));

            // The handler is attached before the initial selection is set, so setting index 0 at
            // the next step can run it.
            ____x____xx__x_xxxxx___.SelectionChanged += (sender, e) => 
            {
                // Changing the search type empties the string field that the first search entry's
                // Changed handler fills. The entry widget keeps its visible text, and the next
                // edit writes the field again.
                _xx__xx_xxx__x__xx____xx = "";
                // As with the first combo, index plus one gives the enum value, so index 0 stores
                // 1.
                _____x__x_xxxxx_____x_x_ = (______xx_____xx______xxx.____x__xxxxxx__x___x_xx_)(____x____xx__x_xxxxx___.SelectedIndex + 1);
            };
            ____x____xx__x_xxxxx___.SelectedIndex = 0;

            _x___xxxx__x__x_xx_____.PackStart(____x____xx__x_xxxxx___, true);

            HeaderIconsBox.PackStart(_x___xxxx__x__x_xx_____);

            __xx__x_x__xxxx_xxxxx_xx = new HBox();
            // The hint label gets a format argument array holding "150". Character wrapping inside
            // a 220-pixel width keeps long translations inside the column. MarginLeft of 79 moves
            // its text to the right of the row labels.
            var searchHint = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("¢\u0092\u008Ei\u007F`5c]DV]-!64\u0015\u001B?\u0017\tìøÆöôÕÇØù»º½¹±\u0087\u0099\u009D\u0094m", "m&:#\u0007 Z[@Ç"), 0, new string[] { 150.ToString() })) { MarginLeft = 79, Wrap = WrapMode.Character, WidthRequest = 220, MarginBottom = 2 };
            __xx__x_x__xxxx_xxxxx_xx.PackStart(searchHint);

            HeaderIconsBox.PackStart(__xx__x_x__xxxx_xxxxx_xx);

            _xxxxx___xx___xx__xx = new HBox();
            var labelSearchText = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("\\plLXE\u0016~2958\n\u0004\u0015\u0019\nöÂò÷Ä", ""), 0, false) + _xxx_x_x__x_x__x__x____("g", "ÏVYÝö8Ð\u0099")) { WidthRequest = 64 };
            _xxxxx___xx___xx__xx.PackStart(labelSearchText);

            _____xxxxx______________ = new _x__x_xx_x_xx_xxxx______()
            {
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("", "ßG\u0016k\u0016¤¾¸»"), 0, false)
            };
            // Every edit copies the full entry text into a field, so the field holds the latest
            // text without reading the widget again.
            _____xxxxx______________.Changed += (sender, e) => _xx__xx_xxx__x__xx____xx = _____xxxxx______________.Text;

            if(WelreLio.Common.ClientInfo.IsMacOS)
            {
                _____xxxxx______________.MarginLeft = 7;
                _____xxxxx______________.MarginRight = 7;
            }

            // Return or keypad Enter sets a shared boolean field to true and then calls the same
            // handler that the tag navigator icon button's event uses. The button path does not
            // set that field, so the handler can tell the two apart.
            _____xxxxx______________.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    __x__x__xx_xxx_x_xxx_xx = true;
                    _xx___x___x_xxx_x__x_x__(sender, e);
                }
            };

            _xxxxx___xx___xx__xx.PackStart(_____xxxxx______________, true);

            HeaderIconsBox.PackStart(_xxxxx___xx___xx__xx);

            _x_xx__x_xx_x___x_____xx = new HBox();
            var labelSearchTextDB = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("BrnJ^G\u0014\0<;7>\u000C\u0006\u0017\u0017ôôÝüæÆ", "¶Ü¯Ì\u0005â}"), 0, false) + _xxx_x_x__x_x__x__x____("\u008B", "|±Y*ïËG\u0006\u009EL")) { WidthRequest = 64 };
            _x_xx__x_xx_x___x_____xx.PackStart(labelSearchTextDB);

            _xx___xxxx_x_x_x__x_xx__ = new _x__x_xx_x_xx_xxxx______()
            {
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("¯`||hU\u0006nBI%(:4\u0005\t\u001A\u0006/êðôÑñÀÂ", "\u001Fk°ÂQË\u0008Õ"), 0, false)
            };
            // The second entry mirrors its text into its own field, which is separate from the
            // first entry's field.
            _xx___xxxx_x_x_x__x_xx__.Changed += (sender, e) => _x___xxxx_xx_x___x_xx = _xx___xxxx_x_x_x__x_xx__.Text;

            if(WelreLio.Common.ClientInfo.IsMacOS)
            {
                _xx___xxxx_x_x_x__x_xx__.MarginLeft = 7;
                _xx___xxxx_x_x_x__x_xx__.MarginRight = 7;
            }
            // Only this entry gets a top margin of 5, whatever the platform.
            _xx___xxxx_x_x_x__x_xx__.MarginTop = 5;

            // This entry uses the same Enter behavior as the first one: it sets the shared flag
            // and then calls the shared handler.
            _xx___xxxx_x_x_x__x_xx__.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    __x__x__xx_xxx_x_xxx_xx = true;
                    _xx___x___x_xxx_x__x_x__(sender, e);
                }
            };

            _x_xx__x_xx_x___x_____xx.PackStart(_xx___xxxx_x_x_x__x_xx__, true);

            HeaderIconsBox.PackStart(_x_xx__x_xx_x___x_____xx);

            ____x_x_________x_xx_ = new HBox();
            var labelAction = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("ÚêæòÖß\u009Cí©ª«", "\u008C¹÷JvØÝ%\n"), 0, false) + _xxx_x_x__x_x__x__x____("%", "")) { WidthRequest = 64 };
            ____x_x_________x_xx_.PackStart(labelAction);

            // The action row's button has its own click handler and is kept in a field, so its
            // label can change after construction.
            _xxx___x_____x_x_xxxxx = new __x_xx___xx_x___x__x_xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("", ""), 0, false)) { WidthRequest = 64 };

            ____x_x_________x_xx_.PackStart(_xxx___x_____x_x_xxxxx, true);

            _xxx___x_____x_x_xxxxx.Clicked += _x__x_xx__x____xxx_xxx_x;

            HeaderIconsBox.PackStart(____x_x_________x_xx_);

            _x__xxx_____xxxxx_x___x = new HBox();
            var labelSecondText = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("Sm\u007FyoP\u0005a\\!5-=", ""), 0, false) + _xxx_x_x__x_x__x__x____("þ", "")) { WidthRequest = 64 };
            _x__xxx_____xxxxx_x___x.PackStart(labelSecondText);

            ___xxxxx_xxxxxxx_x___x = new _x__x_xx_x_xx_xxxx______()
            {
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("\u0096®¢¶\u0092\u0093À¦\u0099eyqqiIHZ", "T+ðT+åÉ\\"), 0, false)
            };
            // The third entry mirrors its text into a third field and uses the same Enter behavior
            // as the other two entries.
            ___xxxxx_xxxxxxx_x___x.Changed += (sender, e) => _xxxxx_x_x__x___xx___xx_ = ___xxxxx_xxxxxxx_x___x.Text;

            if(WelreLio.Common.ClientInfo.IsMacOS)
            {
                ___xxxxx_xxxxxxx_x___x.MarginLeft = 7;
                ___xxxxx_xxxxxxx_x___x.MarginRight = 7;
            }

            ___xxxxx_xxxxxxx_x___x.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    __x__x__xx_xxx_x_xxx_xx = true;
                    _xx___x___x_xxx_x__x_x__(sender, e);
                }
            };

            _x__xxx_____xxxxx_x___x.PackStart(___xxxxx_xxxxxxx_x___x, true);

            HeaderIconsBox.PackStart(_x__xxx_____xxxxx_x___x);


            _x__xx___xx_x_x_x_xx = new HBox() { MarginTop = 4 };
            var labelDateType = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("*\u001Aöâæï\u008CèÓÔÛ¶¿", "HfüÌ4q\u0084pD"), 0, false) + _xxx_x_x__x_x__x__x____("ä", "")) { WidthRequest = 64 };
            _x__xx___xx_x_x_x_xx.PackStart(labelDateType);


            // The date-type combo is created with a minimum width of 64 and gets three items. Its
            // GetText numbers are 0, 1 and 2.
            _x_xx___x__x_xxx___x_ = new ___xxxx__x___xx__x__x___()
            {
                WidthRequest = 64
            };

            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                _x_xx___x__x_xxx___x_.MarginLeft = 4;
                _x_xx___x__x_xxx___x_.MarginRight = 4;
            }

            _x_xx___x__x_xxx___x_.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Absolute_date, 0, false));
            _x_xx___x__x_xxx___x_.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Relative_To, 1, false));
            _x_xx___x__x_xxx___x_.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("VnbvRS\0gY3%#,\u001E\u0005\u000E\u0011\u0008ñÝéçû", "\u009AwB¯NÕtð"), 2, false));

            _x__xx___xx_x_x_x_xx.PackStart(_x_xx___x__x_xxx___x_, true);

            // The selection is set to 0 before the handler is attached at the next step, so the
            // initial state does not write the enum field.
            _x_xx___x__x_xxx___x_.SelectedIndex = 0;
            HeaderIconsBox.PackStart(_x__xx___xx_x_x_x_xx);

            // The combo stores a third enum at index plus one. For example, the Relative_To item
            // at index 1 becomes value 2.
            _x_xx___x__x_xxx___x_.SelectionChanged += (sender, e) => _x_xxx_x___xxxxx___xx___ = (______xx_____xx______xxx._x_xx___x_____x__xx_xx_)(_x_xx___x__x_xxx___x_.SelectedIndex + 1);


            // The local variable is reused for a new row box. The first row was already packed
            // into the header column, so it stays in place.
            HeaderButtons1Box = new HBox();
            ___xx__x_xxxx_xxxxxxx_x = new ___xxxx__x___xx__x__x___();

            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                ___xx__x_xxxx_xxxxxxx_x.MarginLeft = 4;
            }

            ___xx__x_xxxx_xxxxxxx_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("", ""), 0, false));
            ___xx__x_xxxx_xxxxxxx_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("", "\u0082p£ï#\u0099`Ï"), 0, false));
            ___xx__x_xxxx_xxxxxxx_x.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("", "|Ô\u000Fv"), 0, false));


            ___xx__x_xxxx_xxxxxxx_x.WidthRequest = 145;

            // The initial index comes from an enum field minus one, so value 1 selects the first
            // of the three items and value 3 the last. This is set before the handler is attached,
            // so it does not write back to the other enum field.
            ___xx__x_xxxx_xxxxxxx_x.SelectedIndex = (int)_xx_x_____xxx__xxxx_x_x_ - 1;
            // Selecting in this combo writes a different enum field from the one that set its
            // initial index.
            ___xx__x_xxxx_xxxxxxx_x.SelectionChanged += (sender, e) => ____x_______xxxx_xx_x_ = (______xx_____xx______xxx._x__xx_xx_x__x____xx__x_)(___xx__x_xxxx_xxxxxxx_x.SelectedIndex + 1);


            HeaderButtons1Box.PackStart(new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Date, 0, false) + _xxx_x_x__x_x__x__x____("s", "\u0081Õ¿2âk\u008B")) { WidthRequest = 64 });
            HeaderButtons1Box.PackStart(___xx__x_xxxx_xxxxxxx_x);

            // The icon button is built from a string argument and null. Its event goes to the same
            // handler that Enter calls in the three entries.
            var tagNavigatorBtn = new _xx_xxxx__xx_x____x__xx(_xxx_x_x__x_x__x__x____("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ùÚß¢©\u00A0ô£\u009A\u0080\u0081\u008E`~GuNDMWOj\u001975\u000F\u0006\n[\u000Cíí", ""), null) { _xxx__xx__x_x_xx____x__x = false, MarginLeft = 5, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24 };

            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                tagNavigatorBtn.MarginTop = 4;
                tagNavigatorBtn.MarginBottom = 4;
            }

            tagNavigatorBtn._xx__xx__xx_xx_x___xx___ += _xx___x___x_xxx_x__x_x__;
            HeaderButtons1Box.PackStart(tagNavigatorBtn);

            // The second icon button also sets the extra boolean property to true, which the first
            // icon button does not set.
            __x_x__x_xx_xxxxxx_x_x_x = new _xx_xxxx__xx_x____x__xx(_xxx_x_x__x_x__x__x____("\u00036\0.\u0001\u001Bèæ¡Òø×ÀÆÖ°é\u0087¸½\u0084\u008F\u0082ÖChcx}MNsMK2\":u\u0003\n\u0004\u001E\u0011ëÿ½êÏÏ", "5¶\naW\"GN\u000C"), null) { _xxx__xx__x_x_xx____x__x = false, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24, __xxx__xxxxx_x___xxxx___ = true };

            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                __x_x__x_xx_xxxxxx_x_x_x.MarginTop = 4;
                __x_x__x_xx_xxxxxx_x_x_x.MarginBottom = 4;
            }

            // Each press builds a menu anchored on this button. On Windows only, the button's
            // boolean property is set to true while that menu is open and reset to false when the
            // menu's Closed event fires.
            __x_x__x_xx_xxxxxx_x_x_x._xx__xx__xx_xx_x___xx___ += (sender, e) => 
            {
                var menu = _xxx__x_xx__x_x_x__xx_x_.__________xxx_x_xx_x_(__x_x__x_xx_xxxxxx_x_x_x);
                if (WelreLio.Common.ClientInfo.IsWindows)
                {
                    __x_x__x_xx_xxxxxx_x_x_x._xxx__xx__x_x_xx____x__x = true;
                    menu.Closed += (closedSender, closedArgs) => __x_x__x_xx_xxxxxx_x_x_x._xxx__xx__x_x_xx____x__x = false;
                }
            };          
        
            HeaderButtons1Box.PackStart(__x_x__x_xx_xxxxxx_x_x_x);

            
            HeaderIconsBox.PackStart(HeaderButtons1Box);

            //Main container
            __xxx_xxxxxxxx______xx = new VBox() { Spacing = 0, BackgroundColor=_xx_xxx_xxx____xx__xx___ };
            // Horizontal scrolling is disabled, so content wider than the panel is not scrollable
            // sideways and only vertical scrolling remains.
            _x___xx_xx_____xx__x_xxx = new __xx_xx__xxxx__x____x___() { HorizontalScrollPolicy = ScrollPolicy.Never, Content = __xxx_xxxxxxxx______xx };
            // Runs on each change of the visible area. It works only when the area has height and
            // one count field is above another field.
            _x___xx_xx_____xx__x_xxx.VisibleRectChanged += (sender, e) =>
            {
                var visibleRect = _x___xx_xx_____xx__x_xxx.VisibleRect;
                if (visibleRect.Height > 0 && __x_xx_x_x_x_x_____x_x > _______xxxxx_xx_xxx_x_x_)
                {
                    // The float Top is truncated to int and then divided by a row-height field
                    // with integer division. For example, Top 250.7 with a height of 25 gives 250
                    // / 25 = 10.
                    __xxx___xxx___xx___x_x_x = (int)visibleRect.Top / ___xx__xx_xx___x______xx;
                    // Called after the index field is updated, so the method reads the new value.
                    ______xx_xxxx__x_x_xx___();
                }
            };
  
            // The scroll view is packed with expand, so it takes the height left by the header and
            // the buttons panel.
            PackStart(_x___xx_xx_____xx__x_xxx, true);





            //Buttons Panel
            var ButtonsPanel = new HBox();
            PackStart(ButtonsPanel, false);
            ButtonsPanel.MarginLeft = 4;
            ButtonsPanel.MarginRight = 4;

            // The count label joins the same numeric field checked in the scroll handler, a suffix
            // string and a localized word. It shows the value at construction time.
            ___xx__x_x_xx__x_x___xx_ = new _x_xx__xx_x__xxx_xx_x_x(__x_xx_x_x_x_x_____x_x + _xxx_x_x__x_x__x__x____("g", "") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("&\u001Eòæâã°÷ÉÃÕ³¼", "óÉ\u007F7}åW4×Â¼"), 0, false));
            ButtonsPanel.PackStart(___xx__x_x_xx__x_x___xx_);


            // When the static flag is false, the scroll view and the buttons panel are hidden, and
            // a help row is added below them.
            if (!___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x)
            {                          
                _x___xx_xx_____xx__x_xxx.Visible = false;
                ButtonsPanel.Visible = false;

                var HelpButtons1Box = new HBox() { MarginLeft = 5, MarginTop = 40 };
                this.PackStart(HelpButtons1Box);

                var labelHelp = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xx_xxxx_x_x_xx___x_x.StandardLabel.Hereunder_You_Will_Find_Pins_Matching_Your_Search_You_Will_Be_Able_to_Open_Information_Details_Turn_This_Information_Into_Pins_Sort_Some_of_the_Columns_and_of_Course_Browse_from_One_Pin_to_the_Other_, 0, false)) { MarginBottom = 2 };
                HelpButtons1Box.PackStart(labelHelp);

                // The help button's label comes from a static object's method, given a string, and
                // it uses the flat button style.
                var noDatabaseReady = new _xx_______xxx_xxxxxxx_x(___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx.__x_x_x_x_x_xxx_xxx__x__(_xxx_x_x__x_x__x__x____("8\u001B\u001FÃúîÿó\u008Aï×Ê«³¡¥òª\u0087\u0090\u009Fet EnL\u0004AVX", "")), ButtonStyle.Flat) { ExpandVertical = false };

                noDatabaseReady._xx__xx__xx_xx_x___xx___ += (sender, e) => 
                {
                    // Clicking it calls a static method with null and false.
                    ___xx__xx__xx___xxx_x_x.__xxxx___xx___x__x___x_x(null, false);
                };
                HelpButtons1Box.PackStart(noDatabaseReady);

            }

            // Runs last, after all the widget fields above have been assigned.
            ___xx_x_xx_xx_xxx_x____();
        }

        #endregion
    }
}
