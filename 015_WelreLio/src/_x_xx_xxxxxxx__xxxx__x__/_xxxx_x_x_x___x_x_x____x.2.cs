/*
 * Builds the panel's whole widget tree in one pass: a column of labelled settings rows, a scrolled
 * list area and a status row. Most combo boxes and text entries write the user's choice straight
 * into fields of this class from their event handlers, so those fields always mirror the controls.
 * Pressing Enter in any of the three text entries, or clicking the first icon button, leads to the
 * same handler, `_x__xxx_xx_x_x_xxx_xx__`; Enter also sets `_____xx__xx__x___x__xx_` first. When
 * the static flag on `_x__x_x__x_xxxx________x` is false, the list and status row are hidden and a
 * row with a button that calls `_x___xx_x__x_x__x_x__xxx` is added instead.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    using WelreLioCore._x_____x__xx__xxxx_xx__;
    using WelreLioCore._xxxx__xxx_xx_x_xxx____;
    using WelreLioCore._x_x_x__x_x_xx__x_xx___;
    using WelreLioShared;
    using ValviDex;
    using Xwt;
    using Xwt.Drawing;
    using WelreLioCore;

    public partial class _xxxx_x_x_x___x_x_x____x: VBox
    {
        /// <summary>
        /// Creates every child widget and subscribes every event, so it must run once per instance.
        /// It reads `_____x_x__xx_x___x__x__x`, `_x___xxx___xxx_xxxx___` and
        /// `_x_x_xx____x_xxxxxx__xx_`, so these must already hold their starting values when it is
        /// called.
        /// </summary>
        private void __x_x______x___x__xx_x_()
        {
            BackgroundColor = _xxxxx_x_x_xx___xxxx.__xx__xx__x_xxxx_xx_xx;
            Spacing = 2d;
            
            // On GTK this outer row gets no top or bottom margin, and the settings column below
            // gets no spacing; on other platforms both use 5.
            var outerRow = new HBox
            {
                MarginLeft = 5,
                MarginRight = 5,
                MarginTop = WelreLio.Common.PlatformInfo.IsGtk ? 0 : 5,
                MarginBottom = WelreLio.Common.PlatformInfo.IsGtk ? 0 : 5
            };
            // Passing false keeps the settings area at its natural height, so the scrolled list
            // packed later with true takes the extra vertical space.
            PackStart(outerRow, false);
            
            var settingsColumn = new VBox
            {
                Spacing = WelreLio.Common.PlatformInfo.IsGtk ? 0 : 5
            };

            outerRow.PackStart(settingsColumn, true);
            
            var modeRow = new HBox
            {
                Spacing = 5d
            };
        
            // Each row starts with a text widget fixed at 64 wide, so the controls to its right
            // line up in one column; the second string appended after the GetText result is
            // decoded separately.
            modeRow.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_(";\u0015\u0007\u0011÷ø½ÈÄØÀÄÉ", "\u00960;gí4\u009B·>"), 0, false) + __x___x__xxxx____xx_xx_("Ä", "ï\u00035Ö\u0081p")) {WidthRequest = 64});
            
            // The mode combo box is kept in a field and not a local, so other methods of the class
            // can reach it.
            _xxx___xxx__x__x__x__xx = new _xx_x_x____xx____xxxxxxx();
        
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                _xxx___xxx__x__x__x__xx.MarginLeft = 8;
            }

            // The second GetText argument runs from 0 to 7 across the eight items, while the other
            // combo boxes below pass 0 for every item.
            _xxx___xxx__x__x__x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("wICU3<a\u00048\u0014\u0004\0\rÔþþðï", "ÉÏö\u0094¾äNÖ\u00AD\u0016üñt"), 0, false));
            _xxx___xxx__x__x__x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("¯`||hU\u0006}SM+9&\r\u0019\u0017\u000B\u0006", ""), 1, false));
            _xxx___xxx__x__x__x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("«\u0092\u0093\u0082ÄÌÈ\u0093\u0092\u0080ca_", ""), 2, false));
            _xxx___xxx__x__x__x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("u[v{{½«¸Í\u008B\u008B\u0091`dvyU|VJ*", "¤\u0087ªPÆÏ\u0095"), 3, false));
            _xxx___xxx__x__x__x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("jZ6\"&/L;\u0015\u0007\u0011÷øÇãÑÍÜ", "â\u008AÂ\u0008\u001B§ÕoeÖÉëü"), 4, false));
            _xxx___xxx__x__x__x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\u0083½¯\u0089\u009F\u0080ÕQoawmRyMK':", ""), 5, false));
            _xxx___xxx__x__x__x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("ÄøÔÄÀÍî\u0095«¥³\u0091\u009E¥\u0081pb}", "®ê¶F{êU"), 6, false));
            _xxx___xxx__x__x__x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\u0082²®\u008A\u009E\u0087ÔPl`xlQxJJ$;", "ø5\u00ADô\u0008÷"), 7, false));
            
            modeRow.PackStart(_xxx___xxx__x__x__x__xx);
            
            // The index is set before SelectionChanged is subscribed, so `_____xx___x_____x__x_x_`
            // is not written by this assignment and keeps whatever value it had.
            _xxx___xxx__x__x__x__xx.SelectedIndex = 0;
            _xxx___xxx__x__x__x__xx.SelectionChanged += (sender, e) =>
            {
                // Item index and enum value are offset by one: index 0 stores value 1, and index 7
                // stores value 8. An index of -1 (nothing selected) would store 0.
                _____xx___x_____x__x_x_ = (_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_xx_x__xxxx_xxxx)(_xxx___xxx__x__x__x__xx.SelectedIndex + 1);
            };
        
            // This button is only ever reached through the local variable, since nothing stores it
            // in a field.
            Button defaultButton = new _xxx____xx___x_xxx_x_x(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("WicuS\\\u0001dX7.&", "'t«½:d\u000F§²Ëg"), 0, false));
            modeRow.PackStart(defaultButton);
            
            defaultButton.Clicked += ______x_xxx__x____x__x_;
            
            settingsColumn.PackStart(modeRow);
            
            // The row is kept in a field, not a local, even though this method only fills it and
            // adds it to the column.
            _xxxxxx_x___x_xx_x_xx_x_ = new HBox();

            _xxxxxx_x___x_xx_x_xx_x_.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("", "Nªu1ÚQiÃ"), 0, false) + __x___x__xxxx____xx_xx_("k", "")) {WidthRequest = 64});
            // Passing true to PackStart on the next line lets the button fill the rest of the row
            // after the fixed-width text widget.
            __xxxxxxxx_xx_x_xxx = new _xxx____xx___x_xxx_x_x(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\u001F1+\r\u001B\u0004Y?éà", ""), 0, false)) {WidthRequest = 64};
            _xxxxxx_x___x_xx_x_xx_x_.PackStart(__xxxxxxxx_xx_x_xxx, true);
            
            __xxxxxxxx_xx_x_xxx.Clicked += _____xxxxxxx__x__xx__x;
            
            settingsColumn.PackStart(_xxxxxx_x___x_xx_x_xx_x_);
            
            _xxxxx____xx___x__xx___ = new HBox();

            _xxxxx____xx___x__xx___.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("", "iú}âãìÍÏíéÁÿÞØÊÒÛÛ9-§'?²b:É"), 0, false) + __x___x__xxxx____xx_xx_("Z", "")) {WidthRequest = 64});
            ____x_xx____x_xx____x__ = new _xxx____xx___x_xxx_x_x(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("?\b\f<$\r\0!J\u0006\apcaW\\:::\u0019\u0011o", ""), 0, false)) {WidthRequest = 64};
            _xxxxx____xx___x__xx___.PackStart(____x_xx____x_xx____x__, true);
            
            ____x_xx____x_xx____x__.Clicked += _xxx___xx__xx___xx__xxxx;
            
            settingsColumn.PackStart(_xxxxx____xx___x__xx___);
            
            ____xx____x_xxxxx_xxx_x_ = new HBox();

            ____xx____x_xxxxx_xxx_x_.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\u0016.\"6\u0012\u0013@4\u0008÷ëòðòÃÃÀÈ\u0096°\u00A0²", "\u0096\u0084±w"), 0, false) + __x___x__xxxx____xx_xx_("¢", "\\î#*IºÎ")) {WidthRequest = 64});
            // This combo box fills the same role as the mode combo box, with seven items, and on
            // GTK gets a left margin of 4 instead of 8.
            _x__xxx_x___xxx_xx_x__xx = new _xx_x_x____xx____xxxxxxx();

            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                _x__xxx_x___xxx_xx_x__xx.MarginLeft = 4;
            }

            _x__xxx_x___xxx_xx_x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("¯`||hU\u0006nBI%(:4\u0005\t\u001A\u0006RÊäåýíÈÌØ", "äÑ\u00152wø#6\u0085Ø¯ºâ"), 0, false));
            _x__xxx_x___xxx_xx_x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("òÂÞÚÎ·ä\u0090¬«\u0087\u008E\u009C\u0096fdek1cU@^0'1;", "ØÁÝ(ò\u0011\u0098÷Í"), 0, false));
            _x__xxx_x___xxx_xx_x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("*\u001Aöâæï\u008CèÄÃß¦¤¾¿\u008F\u009C\u009CØ¨W@`", ""), 0, false));
            _x__xxx_x___xxx_xx_x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("¼\u0090\u008Ckyf7aSZT_+'46+\u0015C:\u0014öìã", ""), 0, false));
            _x__xxx_x___xxx_xx_x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("°\u008C\u0080\u0098\u008Cr#UoVHS_S \"')O!\u0001\u0002\u0018öåóõæÈÂÑÙ±¹", "ð|wý\u0011Ñ\u0080"), 0, false));
            _x__xxx_x___xxx_xx_x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\u009BÖÄÇÐξÌÉÎÇÌÎ&)Ó©¯", "=ÆRÅ:"), 0, false));
            _x__xxx_x___xxx_xx_x__xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("*22<\u0002.\u0012047R\u007f", "²BbC\u007F"), 0, false));
            // Changing this selection also empties `_x_xxxx_x_xx_xx___x_x_xx`, the field the first
            // text entry writes on every edit. The entry's own text is not cleared here, so the
            // field and the entry can then differ.
            _x__xxx_x___xxx_xx_x__xx.SelectionChanged += (sender, e) =>
            {
                _x_xxxx_x_xx_xx___x_x_xx = "";
                // Same one-step offset as the mode combo box: the first of the seven items stores
                // 1, and the last stores 7.
                _xx_xxx_xxx__x_x_xx_xx = (_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x_x_x_x___x_x__xxxxxx)(_x__xxx_x___xxx_xx_x__xx.SelectedIndex + 1);
            };
            // Here the handler is subscribed before the index is set, unlike the mode combo box,
            // so any change notification raised by this assignment reaches the handler.
            _x__xxx_x___xxx_xx_x__xx.SelectedIndex = 0;

            ____xx____x_xxxxx_xxx_x_.PackStart(_x__xxx_x___xxx_xx_x__xx, true);
            settingsColumn.PackStart(____xx____x_xxxxx_xxx_x_);
            
            _xx_____xxxx_x_____xx___ = new HBox();

            // The number 150 goes to GetText as a string inside an array, not as the boolean the
            // other calls pass. The left margin of 79 roughly matches the 64-wide text widget plus
            // padding, so the wrapped text sits under the controls and not under the row titles.
            var limitLabel = new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("æÞ²¦¢£ð¤\u0098\u0087\u009Baa}rpQ_c[5 <\u000220\u0019\u001B\u0014ÅÿþùýÍËÅÑÐ¨", "ÂA£\r¿¥\u001Bër"), 0, new string[]{150.ToString()})) {MarginLeft = 79, Wrap = WrapMode.Word, WidthRequest = 220, MarginBottom = 2d};
            _xx_____xxxx_x_____xx___.PackStart(limitLabel);

            settingsColumn.PackStart(_xx_____xxxx_x_____xx___);
            
            _xxxx__x_x___xx_____xxxx = new HBox();

            _xxxx__x_x___xx_____xxxx.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("NFZ^JKh\u000C /\u0003\n\u0018\u001A\u001BëøàÔÀÅÊ", "êÚ\u0096¿\u0014©\t"), 0, false) + __x___x__xxxx____xx_xx_("j", "")) {WidthRequest = 64});
            
            __x_xx__xx_xx__x___xxx_ = new _______xx___xxx_xxx_x_()
            {
                PlaceholderText = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\u0016.\"6\u0012\u0013@4\u0008÷ëòðòÃÃÀõ£¤µ\u0096°\u0081£\u0081¼keuCgUI", ""), 0, false)
            };

            // The field follows every edit, so it already holds the current text when Enter or the
            // icon button starts `_x__xxx_xx_x_x_xxx_xx__`.
            __x_xx__xx_xx__x___xxx_.Changed += (sender, e) =>
            {
                _x_xxxx_x_xx_xx___x_x_xx = __x_xx__xx_xx__x___xxx_.Text;
            };
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                __x_xx__xx_xx__x___xxx_.MarginLeft = 7;
                __x_xx__xx_xx__x___xxx_.MarginRight = 7;
            }

            __x_xx__xx_xx__x___xxx_.KeyPressed += (sender, e) =>
            {
                // Both the main Return key and the keypad Enter count; other keys only change the
                // text and run the Changed handler.
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    // The flag is set just before the shared handler is called, so that handler
                    // can tell a keyboard start from a click on the icon button, which does not
                    // set it.
                    _____xx__xx__x___x__xx_ = true;
                    _x__xxx_xx_x_x_xxx_xx__(sender, e);
                }
            };
            
            _xxxx__x_x___xx_____xxxx.PackStart(__x_xx__xx_xx__x___xxx_, true);
            
            settingsColumn.PackStart(_xxxx__x_x___xx_____xxxx);
            
            _x__xxx___x___xx_xxx__x_ = new HBox();

            _x__xxx___x___xx_xxx__x_.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("üÐÌ¬¸¥ö\u009E\u0092\u0099\u0095\u0098kgtvkU~]A'", "zì²\u0094+:\u000CµÕ"), 0, false) + __x___x__xxxx____xx_xx_("d", "hL]LÌ>¢\u0095^")) {WidthRequest = 64});
            
            _xx__xxxx____x__x_x__x = new _______xx___xxx_xxx_x_()
            {
                PlaceholderText = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\b=0<\u001A& !86!\u000b\u001f\u001f\u0016CICY\r", "n)%\u00A0-B¹T,ö ø%\u008F"), 0, false)
            };

            _xx__xxxx____x__x_x__x.Changed += (sender, e) =>
            {
                __xx___x___x_x_x___xx_xx = _xx__xxxx____x__x_x__x.Text;
            };
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                _xx__xxxx____x__x_x__x.MarginLeft = 7;
                _xx__xxxx____x__x_x__x.MarginRight = 7;
            }
            // This entry alone gets a top margin of 5 on every platform; the other two entries get
            // only GTK side margins.
            _xx__xxxx____x__x_x__x.MarginTop = 5;

            _xx__xxxx____x__x_x__x.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    _____xx__xx__x___x__xx_ = true;
                    _x__xxx_xx_x_x_xxx_xx__(sender, e);
                }
            };
            
            _x__xxx___x___xx_xxx__x_.PackStart(_xx__xxxx____x__x_x__x, true);
            
            settingsColumn.PackStart(_x__xxx___x___xx_xxx__x_);
            
            _xxx________x_xxxx_xx_x_ = new HBox();

            _xxx________x_xxxx_xx_x_.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("!\u001Fñçýâ³ðÂßÜ", "Ì\u0015ú\u0096k«"), 0, false) + __x___x__xxxx____xx_xx_("'", "JW\u0080úr,Ýû")) {WidthRequest = 64});
            ____x__xxx_x___xx_xxx__x = new _xxx____xx___x_xxx_x_x(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("!\u001Fñçýâ³åÇÞ", ""), 0, false)) {WidthRequest = 64};
            _xxx________x_xxxx_xx_x_.PackStart(____x__xxx_x___xx_xxx__x, true);
            
            // Like the other buttons in the settings rows, clicking only runs
            // `_x___xx_xx__x_x___x___x`; no field is written here.
            ____x__xxx_x___xx_xxx__x.Clicked += _x___xx_xx__x_x___x___x;
            
            settingsColumn.PackStart(_xxx________x_xxxx_xx_x_);
            
            ____xx_____xxx_x_x__x__ = new HBox();

            ____xx_____xxx_x_x__x__.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("KEWAGHm\u001949-\u0005\u0005", ""), 0, false) + __x___x__xxxx____xx_xx_("\u00A0", "")) {WidthRequest = 64});
            
            // The third text entry follows the same pattern: Changed copies the text into
            // `___xx__xxxxxx___x_xx_x__`, and Enter sets the flag and calls the shared handler.
            __xx___x_xxx__x__xx_x__ = new _______xx___xxx_xxx_x_()
            {
                PlaceholderText = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\u001D3-\u000B\u0019\u0006WÓâïçÿËãßÞÐ", "¨\u00AD,Ì¯Ýû\\"), 0, false)
            };

            __xx___x_xxx__x__xx_x__.Changed += (sender, e) =>
            {
                ___xx__xxxxxx___x_xx_x__ = __xx___x_xxx__x__xx_x__.Text;
            };
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                __xx___x_xxx__x__xx_x__.MarginLeft = 7;
                __xx___x_xxx__x__xx_x__.MarginRight = 7;
            }

            __xx___x_xxx__x__xx_x__.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    _____xx__xx__x___x__xx_ = true;
                    _x__xxx_xx_x_x_xxx_xx__(sender, e);
                }
            };
            
            ____xx_____xxx_x_x__x__.PackStart(__xx___x_xxx__x__xx_x__, true);
            
            settingsColumn.PackStart(____xx_____xxx_x_x__x__);
            
            _xxx_______xx__x__x___xx = new HBox
                {MarginTop = 4};

            _xxx_______xx__x__x___xx.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("Üß\u00A0×\u00A0Õï\u00A0Çâð\u00A0ÂïÞÚÉ", "æh\u0013¿¡ë\u0096°"), 0, false) + __x___x__xxxx____xx_xx_("\u0088", "ËÐ{\u009Aðh©\u00AD²\u0014Ú")) {WidthRequest = 64});
            // The 64 width request here lets the combo box stay small, and PackStart with true on
            // its row still lets it grow.
            __x_x_xx_x__x_x_x_x_____ = new _xx_x_x____xx____xxxxxxx() {WidthRequest = 64};
            
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                __x_x_xx_x__x_x_x_x_____.MarginLeft = 4;
                __x_x_xx_x__x_x_x_x_____.MarginRight = 4;
            }

            __x_x_xx_x__x_x_x_x_____.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("äØ´¤\u00A0\u00ADÎµ\u008B\u0085\u0093v\u007FSzCB]Fh::4", ""), 0, false));
            __x_x_xx_x__x_x_x_x_____.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("ÊÚÝ\u00A0Ù×ùú", "§xåÀÔçh\u0001¨òqÛ"), 1, false));
            __x_x_xx_x__x_x_x_x_____.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("âÐç\u00A0Ö\u00A0Ü×Òßè", ""), 2, false));
            _xxx_______xx__x__x___xx.PackStart(__x_x_xx_x__x_x_x_x_____, true);
            
            // The index is set before SelectionChanged is subscribed, so `___x__xx__xx__xxx____xx`
            // keeps its prior value until the user picks an item.
            __x_x_xx_x__x_x_x_x_____.SelectedIndex = 0;
                
            settingsColumn.PackStart(_xxx_______xx__x__x___xx);

            __x_x_xx_x__x_x_x_x_____.SelectionChanged += (sender, e) =>
            {
                // Index 0, 1 or 2 stores enum value 1, 2 or 3.
                ___x__xx__xx__xxx____xx = (_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x_x__xxx__xxx_x_)(__x_x_xx_x__x_x_x_x_____.SelectedIndex + 1);
            };

            var modelRow = new HBox();

            // This combo box is shown with the value already stored, unlike the earlier ones,
            // which always start at the first item.
            ___x_xx_xxxxxxx_____x_xx = new _xx_x_x____xx____xxxxxxx();
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                ___x_xx_xxxxxxx_____x_xx.MarginLeft = 4;
            }

            ___x_xx_xxxxxxx_____x_xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("nnÝÞæ×ü\u009D\u009B\u007F¶ë×Ú×ñ", "<\u001CÏ#"), 0, false));
            ___x_xx_xxxxxxx_____x_xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("\u001B5'1\u0017\u0018]>àüêÛòÀÂÔÐ¥£", "\u009C¡×3¶É"), 0, false));
            ___x_xx_xxxxxxx_____x_xx.Items.Add(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("ٳɦ\u0081â\u008BÀ¿ü¿¶ê\u0089ÊÖÎÐö¿ÎÒÚ¤\u00A0\u009EûðôâëæìôâèÆɹÁ°ÃëÌ", ""), 0, false));
            // A fixed width of 145 leaves room on the same row for the two 24-by-24 icon buttons
            // packed after it.
            ___x_xx_xxxxxxx_____x_xx.WidthRequest = 145;
            
            // The reverse of the +1 offset used when storing: a stored value of 2 selects index 1.
            // A stored value of 0 gives -1, which means no selection.
            ___x_xx_xxxxxxx_____x_xx.SelectedIndex = (int)_____x_x__xx_x___x__x__x - 1;

            // It is subscribed after the index is set, so `___x_xxx_x__x_x_x_xx` changes only on
            // later user changes. It is a different field from the one read on the line above.
            ___x_xx_xxxxxxx_____x_xx.SelectionChanged += (sender, e) =>
            {
                ___x_xxx_x__x_x_x_xx = (_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxxx____xx___xx__xx_)(___x_xx_xxxxxxx_____x_xx.SelectedIndex + 1);
            };

            modelRow.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_(":\n\u0006\u0012öÿ¼ÊÏÕÚ", "v\u001Ft^ü¯-µ%t®q+\u0097ª"), 0, false) + __x___x__xxxx____xx_xx_("u", "+a@\u0082\u0097")) {WidthRequest = 64});

            modelRow.PackStart(___x_xx_xxxxxxx_____x_xx);

            // The button is built from an encoded string and null; its first property is set to
            // false, and it has a minimum size of 24 by 24.
            var refreshButton = new _x__xxxx_x____xx_____x(__x___x__xxxx____xx_xx_("Sfp^QKXV\u0011\u0002('0\u0016\u0006\0Y7èíôÿÒ\u0086íÄÒ³¸·«´\u0088\u0081\u0099\u009Eey<KEKATXm:??", ""), null)
            {
                ___xxx_xx__xxx__xxxx_xx_ = false,
                MarginLeft = 5,
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24, MinHeight = 24
            };

            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                refreshButton.MarginTop = 4;
                refreshButton.MarginBottom = 4;
            }
            // The same method as the Enter key in the text entries, but without setting
            // `_____xx__xx__x___x__xx_` first.
            refreshButton._xx__xxxxxxxx_xx_x_xxx__ += _x__xxx_xx_x_x_xxx_xx__;

            modelRow.PackStart(refreshButton);

            // This second icon button opens a menu instead of starting the shared handler; it also
            // sets `_____xx_x_xxxxxx_xxx__xx` to true, which the first icon button leaves unset.
            _xxx_x_xxxxx_x_x___x_ = new _x__xxxx_x____xx_____x(__x___x__xxxx____xx_xx_("\u000B\u000E\u00086\tãàþ¹ÚÀßØÎ®¸á\u009F°\u0085\u008C\u0097\u008A/K`{pEEV{53::2M\u000B\u0012\u000C\u0016éãçµÒÇ×", "f6iYë\u0003¹0'"), null)
            {
                ___xxx_xx__xxx__xxxx_xx_ = false,
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24, MinHeight = 24,
                _____xx_x_xxxxxx_xxx__xx = true
            };

            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                _xxx_x_xxxxx_x_x___x_.MarginTop = 4;
                _xxx_x_xxxxx_x_x___x_.MarginBottom = 4;
            }
            _xxx_x_xxxxx_x_x___x_._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
            {
                // The menu is built from the button by `__x___xxxxxxxxx___xxx_xx`, and only the
                // returned menu is used here.
                Xwt.Menu menu = __x___xxxxxxxxx___xxx_xx._____xx_xx__xx_xx_xxxx_x(_xxx_x_xxxxx_x_x___x_);
                // Only where accessible text is supported does the button's first property go true
                // while the menu is open; elsewhere it stays false.
                if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
                {
                    _xxx_x_xxxxx_x_x___x_.___xxx_xx__xxx__xxxx_xx_ = true;
                    // A new Closed handler is added on each click, to the menu returned for that
                    // click, and it resets the property once that menu closes.
                    menu.Closed += (closedSender, closedArgs) =>
                    {
                        _xxx_x_xxxxx_x_x___x_.___xxx_xx__xxx__xxxx_xx_ = false;
                    };
                }
            };
            modelRow.PackStart(_xxx_x_xxxxx_x_x___x_);

            settingsColumn.PackStart(modelRow);
            
            // The list container has no spacing, so rows sit flush. Its background comes from a
            // field, which must be set before this method runs.
            _xx_x______xx___xxxxxxx = new VBox()
            {
                Spacing = 0,
                BackgroundColor = _x___xxx___xxx_xxxx___
            };

            // Horizontal scrolling is turned off, so the content is fitted to the width and only
            // scrolls vertically.
            _x_xxx___x_x___xx___xx_ = new __xxxxx__xx_xxxxxx___xxx
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                Content = _xx_x______xx___xxxxxxx
            };
            _x_xxx___x_x___xx___xx_.VisibleRectChanged += (sender, e) =>
            {
                var visibleRect = _x_xxx___x_x___xx___xx_.VisibleRect;
                // This skips the update while the viewport has no height yet, for example before
                // layout, and while `_x_x_xx____x_xxxxxx__xx_` is not greater than
                // `__x_xx_x___xxx______x__x`.
                if (visibleRect.Height > 0 &&
                    _x_x_xx____x_xxxxxx__xx_ > __x_xx_x___xxx______x__x)
                {
                    // The cast applies to Top alone, before the division. With an integer row
                    // height of 25, Top 250.7 becomes 250, and 250 / 25 gives index 10. Any scroll
                    // offset inside a row rounds down to that row.
                    ______xxxx___x_xx_x_xxxx = (int) visibleRect.Top / _xxx_x_x_xx_xx___x_;
                    // Runs only after the index above has been stored, so it sees the new
                    // first-visible index.
                    __x__xxx_xx_xx_xxx_x_x_();
                }
            };
            // Passing true lets the scrolled area take all vertical space left over by the
            // fixed-height settings and status rows.
            PackStart(_x_xxx___x_x___xx___xx_, true);

            var statusRow = new HBox();
            PackStart(statusRow, false);

            statusRow.MarginLeft = 4;
            statusRow.MarginRight = 4;
            // The text is the count at build time, then a separator and a GetText suffix. The
            // widget is kept in a field so the text can be replaced later.
            ___xxxx_xx____xx_x__xxx = new ____xx_x______x_xx__x_(_x_x_xx____x_xxxxxx__xx_.ToString() +
                                               __x___x__xxxx____xx_xx_("\u0085", "ºÁ{\u00ADïÚø\u0091\u009Fe*") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("c]O)? u0\u000C\0\u0018\u000Cñ", "(\u001F\u0003æh'6PÄ8°Í\tT\u008F"), 0, false));
            statusRow.PackStart(___xxxx_xx____xx_x__xxx);
            
            // When the static flag is false, the list and status row are hidden but still created,
            // so the fields for them are always set. The login row is added only in this case.
            if (!_x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx)
            {
                _x_xxx___x_x___xx___xx_.Visible = false;
                statusRow.Visible = false;
                
                // The row is packed after the hidden widgets, and the top margin of 40 sets it
                // apart from the settings area above it.
                var loginRow = new HBox
                {MarginLeft = 5d, MarginTop = 40};
                PackStart(loginRow);
                
                var loginLabel = 
                    new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x___x__xxxx____xx_xx_("^mCHq_+=980K>\u0016\nîúûåÔÊûÀÖ", "P)FXã"), 0, false)) {MarginBottom = 2d};
                loginRow.PackStart(loginLabel);
                
                // The button caption comes from `_x__xx_xx_xx_____xxxx_` applied to a decoded
                // string, and ButtonStyle.Flat draws it without the usual button frame.
                var loginButton = new __x______xxx___x_x__xx_x(_x__x_x__x_xxxx________x._x_xx__xxxx__xx_x__xx._x__xx_xx_xx_____xxxx_(__x___x__xxxx____xx_xx_("Üß\u00A0×\u00A0Õï\u00A0Çâð\u00A0ÂïÞÚÉ", "ýÒ T\u0080[")), ButtonStyle.Flat) {ExpandVertical = false};
                loginButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
                {
                    // The call passes null and false; nothing in this method waits for or reads
                    // its result.
                    _x__x_x__x_xxxx________x._x___xx_x__x_x__x_x__xxx(null, false);
                };
                loginRow.PackStart(loginButton);
            }

            // Called last, once every field assigned above holds its widget, so it can use any of
            // them.
            ___xx_xx____xxxx_______();
        }
    }
}
