/*
 * Builds the whole content of a tabbed window in one method. It sets the title and a fixed 600 by
 * 650 size, installs a tab container as the window content, and then fills six tabs. Five of them
 * are a VBox with a 15-pixel margin, holding headings, lists, numeric controls, labels, entries
 * and link labels made through shared factory and packing methods. Each control is kept in a field
 * of the partial class, so other members can read and fill it after this method returns. Several
 * margins, rows and packing choices depend on two ClientInfo flags. At the end the tab named by
 * initialTab is selected, a completion flag is raised and a one-shot redraw may be queued.
 */
using System;
using System.Linq;
using Ixlerio;
using WelreLio.____xxx_x__xxxx_xxx_xxx___;
using WelreLioCourier;
using WelreLio;
using WelreLio._xxx_______xx__x_xxxxx;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxx_x__x__x_x__xxxxx__;
using WelreLio.____x___xx_xx_x__x___x__;
using WelreLio.view;
using WelreLio.____x__x__x_______xx_x__;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using Xwt;
using WelreLio.Design;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class _x_xx____x___x_xxx_xxxx_ : _xxxxx_xxx_xxxx____x_x_, ITabbedWindow
    {
        /// <summary>
        /// Runs once per window build. initialTab picks the page shown first; it defaults to the
        /// same enum value that the first page's controls are created with. selectedKey, when
        /// given, triggers an extra call and is then stored. Both arguments are optional, so a
        /// plain call opens the first page with no key.
        /// </summary>
        private void __xx_xxxx_xxxx_x_x_x_xx_(_x_____x__xx__x__x___x_x initialTab = _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, string selectedKey = null)
        {
            // The title comes from GetText with 0 and false. Nearly every visible string below
            // uses this same call shape, so a change to that lookup changes all of them at once.
            Title = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("]IFBZ[m\u001A#=9\u0003\u001F\u0011\u0015áìã¹ÊÌØßß", "Wç±(Ì´@`"), 0, false);
            // 600 wide, minus the 15-pixel margin on both sides of each page, leaves 570 pixels.
            // The fixed column widths further down are sized against that figure.
            Width = 600;
            Height = 650;
            // Padding 0 lets the tab container reach the window edge; spacing inside comes only
            // from each page's own margin.
            Padding = 0;
            // The tab container is created first and kept in a field. Every tab is added through
            // it, and the final lines both select a tab on it and queue its redraw.
            _xx_____x______x__x_ = new ______x__xx_x_xx_x_xxx__();
            // A member of this class is wired into the container before any tab is added, so the
            // container already has it when the first tab arrives.
            _xx_____x______x__x_._xxx_xx__xxxx__xxx_x_xx_ = _x_x__x_xx_xxx_x_xx____x;
            // The container becomes the window content before any page exists; the pages built
            // below are added to a container that is already attached.
            Content = _xx_____x______x__x_;
            // Called before any page is built, so every control field assigned later in this
            // method still holds its earlier value while this call runs.
            __x_x_x__xxx_xxxx_xx___x();
            // Only a null key skips the extra call; an empty string still counts as a key and
            // takes this branch.
            if (selectedKey != null)
            {
                // Runs before the key is stored, so during this call the key field still holds its
                // previous value rather than the new one.
                ___x_x__x_x___xx__x__xxx();
            }

            // The key is stored only now, after the conditional call, whether or not it is null.
            __xxx_xx__x_xx_x__x = selectedKey;
            // Each page follows one pattern: a zero-spacing VBox with a 15-pixel margin, then a
            // tab made from a GetText title and that page.
            var generalPage = new VBox { Spacing = 0 };
            generalPage.Margin = 15;
            // The returned tab object is kept in a local because the selection chain at the end of
            // the method assigns it to the container.
            var generalTab = _xx_____x______x__x_._xxxx___xx____xx__x_xx__(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ó¤L¼måÿªQÁdÍ,ú", ""), 0, false), generalPage);
            // panel is the target of all packing calls that follow. It is reassigned to each new
            // page or column, so a control lands wherever panel pointed at the time of its call.
            var panel = generalPage;
            // Section headings go through this method. The first heading of each page, and of the
            // right column on the third page, passes true; every later one passes false.
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªÜû÷ÄÈÙ", ""), true);
            // The top row is an HBox of two columns. Its children are packed with expand set to
            // true, so any leftover width is shared between them.
            var topRow = new HBox { Spacing = 0 };
            panel.PackStart(topRow);
            var topLeft = new VBox { Spacing = 0, WidthRequest = 336 };
            // 336 plus 233.33 is 569.33 pixels, which fits inside the 570 left by the window width
            // and the page margins.
            var topRight = new VBox { Spacing = 0, WidthRequest = 233.33333333333334 };
            topRow.PackStart(topLeft, true);
            topRow.PackStart(topRight, true);
            // The list factory returns an empty list. Items are added in display order, so an
            // item's index depends on which earlier Add calls actually ran.
            _x_x__x_x_______xxxx__ = __xxx__x_xxx_xxx_____();
            // The first item is added only when this check returns true. When it is false, the two
            // items added next move from positions 1 and 2 to positions 0 and 1. Any code that
            // maps a selected index to a meaning must apply the same check.
            if (___xx__x_x__x_______x._xx____x__xx_xx__xx__x._____x__x_x__xx_x_x_xxx_())
            {
                _x_x__x_x_______xxxx__.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ÙÍÊÞÖ§é\u009E§¹\u0085\u008F\u0083\u009Dndkf2b_EW", "\u000CT\n3\nì°ühé!"), 0, false));
            }

            _x_x__x_x_______xxxx__.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("4\u001E\u001Féãô´ñÚÊÐØ¶®¼º\u0085\u0094À¹\u0095ccf", ""), 0, false));
            _x_x__x_x_______xxxx__.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ""), 0, false));
            // Places the list in the left column with two text keys and a handler. Every list call
            // in this method passes the constant 20 as its last argument.
            _x___x__________xxx__xx(topLeft, _x_x__x_x_______xxxx__, _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("»\u0086\u0099vB|mEUHT_&", "ýº\u007F¶"), _x__xxx_x___x____xx____x("", ""), _x_xx_xxxxxxxx_x__xx__x, 20);
            // This factory takes the page's enum value, two text keys and 0, and returns the
            // widget without packing it. That lets the next line set a margin before the widget is
            // placed.
            _x_xxxxx_xx_xx___x_____x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("", "ô;ó\u008B¶Ø\u000E^.a}È"), _x__xxx_x___x____xx____x("o\\W1),\"\n\r\u0005\u0016\u0016÷ÓçáðÆ", "\\,E^~ä\u001ARrÁ<¬Þô\u00A0\u0003"), 0);
            _x_xxxxx_xx_xx___x_____x.MarginBottom = 5;
            // The third argument of the packing call is either true or a ClientInfo flag. Here it
            // is a flag, so this widget's packing follows that flag, while the widgets packed with
            // true do not.
            _x____x___x__x_xx____(topRight, _x_xxxxx_xx_xx___x_____x, WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x);
            _xx__xx__xx_x_xxxxx___x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("DfqEU", "è½ä\u007FÒ¼í7)\u0098ª"), _x__xxx_x___x____xx____x("^t@NpK!. \u001B=\u000E\u000F8\u0016+çï", ""), 0);
            _x____x___x__x_xx____(topRight, _xx__xx__xx_x_xxxxx___x, true);
            // From here on panel still points at the page, so the rest of the first page sits
            // below the two-column row at full width.
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("ÒôÅÇÝÞî\u0097¼°º\u0086\u0098\u0094\u0096cb};LOOI", "mË«±º»"), false);
            // Four unconditional items, so this list's indices are fixed at 0 to 3.
            _x_x_x__x_xxxxx_xxxxx = __xxx__x_xxx_xxx_____();
            _x_x_x__x_xxxxx_xxxxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ""), 0, false));
            _x_x_x__x_xxxxx_xxxxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("Uq~JBS\u0015\u0012;51;\u0017\t\u001D\u0019äû¡ÙèÐÇÛ×¥", "#CHbõ_wz«"), 0, false));
            _x_x_x__x_xxxxx_xxxxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕNc\u007F|RG]", "`\u0092ö\u0093"), 0, false));
            _x_x_x__x_xxxxx_xxxxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/F`dpEGbU54\u0001;9", ""), 0, false));
            _x___x__________xxx__xx(panel, _x_x_x__x_xxxxx_xxxxx, _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("", "*Qp<\u00A0Ô(5"), _x_xx_xxxxxxxx_x__xx__x, 20);
            // The range is 0 to 10 and no StepIncrement is set here. The 8-pixel top margin
            // separates the control from the list above it.
            _xx___xxx___x__x__x_xxx_ = new _x____xx__xx_x____x_____
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // The numeric placement method takes the panel, the control, the page enum and two
            // text keys. A later use passes a sixth argument, a label widget.
            _x__x__________xx__xx(panel, _xx___xxx___x__x__x_xxx_, _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("ÜÿÿÙ", "fàM÷-"), _x__xxx_x___x____xx____x("ÐööËÌÀÒ\u00AD§\u0083§»\u0080\u0088", ""));
            // A range of 0 to 20000 in steps of 500 gives 41 reachable positions: 0, 500, 1000 and
            // so on up to 20000.
            _x__x___x___x__x__x_x__ = new _x____xx__xx_x____x_____
            {
                MinimumValue = 0,
                MaximumValue = 20000,
                StepIncrement = 500,
                MarginTop = 8
            };
            // Every value change reruns the same update method that is also called directly once
            // below.
            _x__x___x___x__x__x_x__.ValueChanged += (sender, e) =>
            {
                _x_xx_xx_xxx__xx_x_xx_x_();
            };
            // The 140-pixel label is assigned before the direct update call, so its field is
            // already set when that call runs.
            _xx____x_____xx_x_xxx__ = new _x____xxx__x_x__x__x_xx { WidthRequest = 140 };
            // Subscribing to ValueChanged does not run the handler, so this direct call is the
            // only run before the user first changes the value.
            _x_xx_xx_xxx__xx_x_xx_x_();
            // The label created above is passed as the extra argument, so it is placed together
            // with this numeric control.
            _x__x__________xx__xx(panel, _x__x___x___x__x__x_x__, _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("¼\u009F\u009Fz", "vçÄÉ\u0012\u000Fz5æûK\u0092Ì"), _x__xxx_x___x____xx____x("FyqBHF\u007F'%1.", "\u001Anâ¥\u001BÌ-°ì\u0097Â£øû\u009A"), _xx____x_____xx_x_xxx__);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "ó}\u0092JÈH4&\u008E"), false);
            // A range of 0 to 100 in steps of 1 gives 101 positions.
            __xx_x_xxxxx__x_x___xxx_ = new _x____xx__xx_x____x_____
            {
                MinimumValue = 0,
                MaximumValue = 100,
                StepIncrement = 1,
                MarginTop = 8
            };
            // Changes here run a different method from the one wired to the previous numeric
            // control.
            __xx_x_xxxxx__x_x___xxx_.ValueChanged += (sender, e) =>
            {
                _xxxxx_x___x____xx__x_();
            };
            _x_xx_xx_xx___xxx_x__xxx = new _x____xxx__x_x__x__x_xx { WidthRequest = 140 };
            // The text is joined from four parts with string.Concat: a GetText string, a literal,
            // the interpolated result of a call on a setting, and a final literal. No update
            // method is called directly after it, so this text stands as built here.
            _x_xx_xx_xx___xxx_x__xxx.Text = string.Concat(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("\u0084®¯¹³\u0084Ä¡\u008AeakgyMITK\u0011\u0012%;.\u0005\u0001\u00044\u0011éùþôöÁËÂÕ", ""), 0, false),
                _x__xxx_x___x____xx____x("12", ""),
                $"{__x__x____x___x_______x_(___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_x_x_x_x____xx_____xx_)}",
                _x__xxx_x___x____xx____x("¢", "\u001BûûtÕÃYÅ\u0017*÷"));
            _x__x__________xx__xx(panel, __xx_x_xxxxx__x_x___xxx_, _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("=íãüùëÏÂÚ", "XfçÕ¥N\u0085"), _x__xxx_x___x____xx____x("-èèûòô×éÞÔÊ«£\u0083²\u0086\u009D\u0098", "Ââ3\u00A0\u001C'*_Ö\u0001c\n"), _x_xx_xx_xx___xxx_x__xxx);
            // Another 0 to 10 control with no step set.
            ____x___xx___x_x__x__xx = new _x____xx__xx_x____x_____
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // The 6-pixel bottom margin can be set in the same statement only because this
            // placement method returns the widget it added.
            _x__x__________xx__xx(panel, ____x___xx___x_x__x__xx, _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("", "*zXTí¡¸éÞ\u0097"), _x__xxx_x___x____xx____x("%\u0010\u0010óêüïñÙÑÔ×««", "")).MarginBottom = 6;
            ___x___xxxx_x_____x____x = __xxx__x_xxx_xxx_____();
            // The three items here pass 1, 2 and 3 as GetText's number argument instead of 0. The
            // next list follows the same pattern.
            ___x___xxxx_x_____x____x.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ó×¤\u00A0¼½Ï¸\u009D\u0093\u009B`~vtBM\\\u0018i%,\u0002+\u0005\u0014\u000B\u001B\u0008âþø÷ñ", "ÁÚ¢xØ½!ÍÏ\u009A¥"), 1, false));
            ___x___xxxx_x_____x____x.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("NxysIJ\u001Ak0,62,\0\u0002\u0010\u001Fò¦Û÷úôÙ×Ê¥©º´¨\u008A\u0085\u009F", "Ëv5\u0092~"), 2, false));
            ___x___xxxx_x_____x____x.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ÍùöòÊË\u009Dê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&[wztYWJ%):4(\n\u0005\u001F", "e¡i\u0019"), 3, false));
            // Both text keys and the handler follow the same shape as the other first-page lists.
            _x___x__________xxx__xx(panel, ___x___xxxx_x_____x____x, _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("", "Õô\"ÖÏ\u00ADn\u0007'"), _x__xxx_x___x____xx____x("", "<\u0017 ¶{õ/!ð"), _x_xx_xxxxxxxx_x__xx__x, 20);
            _xxxx____xx_x__xxxx__xxx = __xxx__x_xxx_xxx_____();
            _xxxx____xx_x__xxxx__xxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\-áàÇöóÍúÃÝÌ££\u00A0º\u0096\u0080\u009F\u0099", ""), 1, false));
            _xxxx____xx_x__xxxx__xxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "÷\nW¯åýÇ\u0005]w\u009C\u0001¶"), 2, false));
            _xxxx____xx_x__xxxx__xxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("|V'!;<L9\u0002\u0012\u0018àþöôÂÍÜ\u0098é¥¬\u009Bº\u008F\u0089¾\u0087\u0099wn|mASGZR", "gY\u0098Þ\u000CúÉÛ\u009B"), 3, false));
            _x___x__________xxx__xx(panel, _xxxx____xx_x__xxxx__xxx, _x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("", "Ó\t.¿\u0082³\u009F"), _x__xxx_x___x____xx____x("", "Ç\u0013ïÉé\u0019ø"), _x_xx_xxxxxxxx_x__xx__x, 20);
            // A second two-column row with a 5-pixel top margin. Its columns are 280 pixels each,
            // 560 in total, which is 10 pixels under the 570 available.
            var bottomRow = new HBox { Spacing = 0, MarginTop = 5 };
            panel.PackStart(bottomRow);
            var bottomLeft = new VBox { Spacing = 0, WidthRequest = 280 };
            var bottomRight = new VBox { Spacing = 0, WidthRequest = 280 };
            bottomRow.PackStart(bottomLeft, true);
            bottomRow.PackStart(bottomRight, true);
            // Four widgets fill the left column and four the right. All are packed with true
            // except the last in the right column, which follows a ClientInfo flag.
            ______x_xx_x_xxx__xxxxxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("", "ÃîÙÖ?ï¯õÕ\u009E"), _x__xxx_x___x____xx____x("", "Ê|nõ\u0015b@øÍ\u001E"), 0);
            _x____x___x__x_xx____(bottomLeft, ______x_xx_x_xxx__xxxxxx, true);
            __x_x____x_xxxx__xx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("{^R1,:-\u0013", "+²älÀ\u0008\u0006"), _x__xxx_x___x____xx____x("¿\u0097tb}\\rGCRYK)?'", "üÇàLc\u0008Ð<¥"), 0);
            _x____x___x__x_xx____(bottomLeft, __x_x____x_xxxx__xx, true);
            __xxx___x_x_xx_xx__x_x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("ØûõÔÏÇÂÎ", "j\u000C1äÞÏ"), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(bottomLeft, __xxx___x_x_xx_xx__x_x_, true);
            __x___x_______x_xx__ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("", "!;H1I\u0099%É\u000Bñ6õ"), _x__xxx_x___x____xx____x("", "\u0081r¹\u000B\u009Bo¤äF"), 0);
            _x____x___x__x_xx____(bottomLeft, __x___x_______x_xx__, true);
            _x_xxxx_xx_xxxx__x___x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("", "!h·\u0015zÚ1T\u0004w"), _x__xxx_x___x____xx____x("C\u007FqR`RX$$\t9/%\u0008\u0006\u0010öâÚýóÖÍÙÌ", "@@NAVPÁ\u00A0G"), 0);
            _x____x___x__x_xx____(bottomRight, _x_xxxx_xx_xxxx__x___x, true);
            _xxxx____xxxxx_x___xxx_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("cV*942\u0015\u001B", ""), _x__xxx_x___x____xx____x("x-'$2&\u0011?\u0016\u0014òáûÿëÁ", "\u009FSP÷0î\u0004¥«ä5%\u0018"), 0);
            _x____x___x__x_xx____(bottomRight, _xxxx____xxxxx_x___xxx_, true);
            _x_x___xx_x______xxx__ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("ePP3*</\u0011", ""), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(bottomRight, _x_x___xx_x______xxx__, true);
            _x___x_x__x_xxx_x_xx___x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("!\u0014ìÿöðëÕ", "´*¿ÖøYOÍDß\u008D»f"), _x__xxx_x___x____xx____x("äËÚ\u0085¡±º\u0090½\u0089\u0087\u009BRbF~LMUEj 4'", "\u009FëÃbÅ<£L"), 0);
            _x____x___x__x_xx____(bottomRight, _x___x_x__x_xxx_x_xx___x, WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ßóÏÃÜ", "d\u0084¹kK¯"), false);
            // panel still points at the page here, so this widget and the rest of the first page
            // go below the bottom row.
            _x_xx_xxx_x___xxx__x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("Íááýî", ""), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(panel, _x_xx_xxx_x___xxx__x_, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "ÐØè/ÛôIó'yK"), false);
            ___xx____xxxxx__x___x__x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("GsLMC_S!", "6¡-\u000EßpÂ\u009B"), _x__xxx_x___x____xx____x("öÒ²\u00ADª©²\u0080\u0080\u0081©mcf}I\\`Xx2.<-", ""), 0);
            _x____x___x__x_xx____(panel, ___xx____xxxxx__x___x__x, true);
            __x_x_xx_____x__x_x_x_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x_xxx__x____xxx__x__, _x__xxx_x___x____xx____x("¡\u0095in~pNB", ""), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(panel, __x_x_xx_____x__x_x_x_x, true);

            // The second page reuses the local panel, so every call from here targets the new page
            // until panel is reassigned.
            var secondPage = new VBox { Spacing = 0 };
            secondPage.Margin = 15;
            var secondTab = _xx_____x______x__x_._xxxx___xx____xx__x_xx__(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("*\u001C\u001Dïåö¶ÏÔÈÒÞ°¬¾´»\u0096Â±\u009Fjhf~qW", "\täó\u008C>Þ\u009Fö"), 0, false), secondPage);
            panel = secondPage;
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "ÝäÑÄr\u001A\u0015}fU"), true);
            // The list starts empty. Its two item strings are first kept in fields, and those same
            // instances are then added, so the fields and the list entries hold equal text.
            _xxx____xx__x_x_x__x_x_x = __xxx__x_xxx_xxx_____();
            _xx___x__x_xx_xx_xxx_x_ = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ">R8\\\u008C\u0098Ê¸"), 1, false);
            __x_____x____xxxxxx__xxx = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "döø¢"), 2, false);
            _xxx____xx__x_x_x__x_x_x.Items.Add(_xx___x__x_xx_xx_xxx_x_);
            _xxx____xx__x_x_x__x_x_x.Items.Add(__x_____x____xxxxxx__xxx);
            // Lists on the second page are given a different handler from the first page's lists.
            _x___x__________xxx__xx(panel, _xxx____xx__x_x_x__x_x_x, _x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "¡-\u0089iýÃ«"), _x__xxx_x___x____xx____x("©\u0083·\u0097jizY|RDB^\u0016!?\"9\r\u0018", ""), _x__x_xx____x_xx_xx_xx_, 20);
            // The indented row is packed straight onto the page with PackStart rather than through
            // the packing method. Its two children therefore skip whatever that method adds.
            var indentedRow = new HBox { MarginLeft = 20 };
            _x_xxxxxx__x_x_____xxxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("", "_]¹\u0087N"), 0);
            // A fixed width of 200 keeps the widget from pushing the GetText-labelled widget next
            // to it off the row.
            _x_xxxxxx__x_x_____xxxx.WidthRequest = 200;
            indentedRow.PackStart(_x_xxxxxx__x_x_____xxxx);
            _xx__x_xxx_x_x_xx___x_ = new _x____x__x_x__xxx____x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "î0\u0017í²)\u0014\u0015Ý~Äg3·\u0016&h$"), 0, false));
            indentedRow.PackStart(_xx__x_xxx_x_x_xx___x_);
            panel.PackStart(indentedRow);
            __x_xxx__x__xx_____xxxx_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("¤\u009F\u0091sj|oQ", "OgîKçÂ\u0012¯G\\3·"), _x__xxx_x___x____xx____x("{4< ;<\u0010\u0002\u0011\u0018ìë÷ÖýÓÃÅÙÓ¯·±", "¯´ïå§\u0090"), 0);
            _x____x___x__x_xx____(panel, __x_xxx__x__xx_____xxxx_, true);
            _xxxx___x_xx_____x_x__ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "ÇÝMð£\u009822ð¡"), _x__xxx_x___x____xx____x("áÄÚÜÊ¢¾´\u0094¾\u0095\u0099·\u0089fke}{rE[N%!$", "\u009Cßæ=V\u00AD"), 0);
            _x____x___x__x_xx____(panel, _xxxx___x_xx_____x_x__, true);
            _x_x_x__x_x_xxxxxxx__xxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("ÍÈÈÛÒÔ·¹", "\u0082ËÎ|5z\u0004zdÖP"), _x__xxx_x___x____xx____x("\u000E>/1\n\u0002\u0015\u001FÅûñá÷ÑÍÁÉ", "9CUxÜ\u000E:\u001F\u0090\u000Cª1\r"), 0);
            _x____x___x__x_xx____(panel, _x_x_x__x_x_xxxxxxx__xxx, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "vÚ>@«/g\\\u0081r;Y"), false);
            ___xx___xxx____x_____xx = __xxx__x_xxx_xxx_____();
            // Three strings, looked up with number arguments 1, 2 and 3, are stored in fields.
            // They are then added in that order as items 0, 1 and 2.
            ___xxx__x_xx__xx_x__x = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ÜôåÚÎÑüª¯\u0096«\u008F\u0097¨\u009C\u0090ax", "èLtd\u009E@qÛÐÌH\u0089}X"), 1, false);
            __x_x_x_xxxx_xxxx__xx_xx = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("\u0097³\u0080\u0084\u0080\u0091ÓU~v|DZJX^!8|\u0016\u000E#\u001C\u0014\u001BÂäõÜíÉÝòÒ®¬£", "î¡Fü¢"), 2, false);
            _xxxxx__x____xx__xxxx___ = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("x*+=78H=\u0006\u001EäìâòðÆÉÀ\u0094\u008E¦\u008B¤¼\u0083ª\u009C\u009DEz`f[MGWJ", "Ç\u0087%ÇTè"), 3, false);
            ___xx___xxx____x_____xx.Items.Add(___xxx__x_xx__xx_x__x);
            ___xx___xxx____x_____xx.Items.Add(__x_x_x_xxxx_xxxx__xx_xx);
            ___xx___xxx____x_____xx.Items.Add(_xxxxx__x____xx__xxxx___);
            _x___x__________xxx__xx(panel, ___xx___xxx____x_____xx, _x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("aF^C[+8", "\u001C&N\u0091b¾/?éÚY\u0092@"), _x__xxx_x___x____xx____x("ª\u0082·\u0088cnQyza^\\J\u0007!#3.", "Ó\u0084U8¡ò,"), _x__x_xx____x_xx_xx_xx_, 20);
            __xxxx_xx____xxxx_____ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("ÑöÎÓËÛÈ", "\u0007+2.84X\u0091"), _x__xxx_x___x____xx____x("«viuoGj_YJ \"'\u0015\u000F \0\0\u0018ö", "\u001D\r»\u0019L¤ilë"), 0);
            _x____x___x__x_xx____(panel, __xxxx_xx____xxxx_____, true);
            _x_x_x_x_x_x_____x____x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "\u0005^~få»"), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(panel, _x_x_x_x_x_x_____x____x_, true);
            ____xx__x_xxxxxxx______x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("ÿ¬¤¥½±\u0092", "IJ\u0004%Hâ¹\u0011Çm{"), _x__xxx_x___x____xx____x("ÈÊÆÇöÊ±\u00AD°²\u008C\u008D\u0081\u0082ªmi}TN\\JEt7\u000E?)\u0014\u001E", "ß\u0005\u000Cª\u001ETõGhì[\u001B"), 0);
            _x____x___x__x_xx____(panel, ____xx__x_xxxxxxx______x, true);
            __x_xxx__x_____xx_x_x__x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("dA[H&$%", ""), _x__xxx_x___x____xx____x("¾\u009C\u0094tKel~EEY^,=#\u0016-)\u0005\0\u000E", "#=EHÐø=²"), 0);
            _x____x___x__x_xx____(panel, __x_xxx__x_____xx_x_x__x, true);
            __x_____x_x___x____xx__x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("0\u0015ïüêøé", ""), _x__xxx_x___x____xx____x("Soab]W^P[W+(://\u0006\u0014\u001E\u0018ìïòîÈÇÁòÜ°®\u0093·\u0084³\u0087\u0098\u0099Me^pSS", "ë3ìóÏ"), 0);
            // The 20-pixel left margin is set before packing, so this widget appears indented
            // under the one packed just before it.
            __x_____x_x___x____xx__x.MarginLeft = 20;
            _x____x___x__x_xx____(panel, __x_____x_x___x____xx__x, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("\u0080¢³µ\u008F\u0080À¥\u008EamwkEIMPOm\t>6+\u0003\u0003\0+ðìæþûÒß", "Xr[\u009E>u"), false);
            _xx__x___xxx__xx___x__ = __xxx__x_xxx_xxx_____();
            // Two strings are kept in fields and added as items 0 and 1, the same field-then-add
            // pattern as the earlier lists on this page.
            _____x_x_x__xxx_xx____x_ = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("]IFBZ[m\u001A#=9\u0003\u001F\u0011\u0015áìã¹ÍÍÃÄê³\u00AD¹¿¸\u0093", "i\u001C¹Ù\u0086-£"), 0, false);
            _x_x_xx_xxxx_xx_x_x_x___ = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ""), 0, false);
            _xx__x___xxx__xx___x__.Items.Add(_____x_x_x__xxx_xx____x_);
            _xx__x___xxx__xx___x__.Items.Add(_x_x_xx_xxxx_xx_x_x_x___);
            _x___x__________xxx__xx(panel, _xx__x___xxx__xx___x__, _x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "Òé¶§n§\u0081"), _x__xxx_x___x____xx____x("xP\u0006 :9\n)\u001B\u0002\u001CçãÿüÎÓ", "D#´\u001B§T\u0088w\u000CÑE"), _x__x_xx____x_xx_xx_xx_, 20);
            _xx_xxxx_xxx__x___x_xx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("+\0\u0018\táåæÉÒÂØÜÙ´¹", "\u008C\n\u0096;EæÕ{"), _x__xxx_x___x____xx____x("", "«^°\u0099H\"S\u0097"), 0);
            _x____x___x__x_xx____(panel, _xx_xxxx_xxx__x___x_xx, true);
            __xx__x_xx_x_x_x____xx_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("ÆãýîÄÆÛæÏ¡½»¼\u0097\u0094", "*\u0088\u0008Êî"), _x__xxx_x___x____xx____x("", "\u0099ï×|\u000C\u0018XÝ:wR"), 0);
            __xx__x_xx_x_x_x____xx_x.MarginLeft = 20;
            _x____x___x__x_xx____(panel, __xx__x_xx_x_x_x____xx_x, true);
            _x___xxxx______xxxxx_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("vS->46+6\u001F\u0011\rëìçä", "\u009BØJv\u0094í"), _x__xxx_x___x____xx____x("ü±¿½\u0089\u008C\u0086\u0097¸\u0099`bsXTSOVT./?,,", "[\u001EïT\u0086ãNüfX´"), 0);
            _x____x___x__x_xx____(panel, _x___xxxx______xxxxx_x, true);
            __xxxx_____xx__xxx___x__ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "½\u008FÂÇI"), _x__xxx_x___x____xx____x("\u009F»µ\u0096¸\u008B\u0090©my~xOIFZN", "FÐ\u0011¤#\u0007"), 0);
            _x____x___x__x_xx____(panel, __xxxx_____xx__xxx___x__, true);
            _xxx___xx_x_x___xxxx_x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "=Ù\u0098,Þþ´áÕ"), _x__xxx_x___x____xx____x("Tu}CIP^&\u000B\"8)\u0016\t\u0001", "©\u009F(\u009Flµz"), 0);
            _x____x___x__x_xx____(panel, _xxx___xx_x_x___xxxx_x_, true);
            _x__xxx_xxxx_xx_xxxx__x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "½Æ³[~Pp\u0085´\u0085"), _x__xxx_x___x____xx____x("", "\u008DUV%ze\u0093L"), 0);
            // This widget's packing follows the second ClientInfo flag rather than the one used on
            // the first page.
            _x____x___x__x_xx____(panel, _x__xxx_xxxx_xx_xxxx__x, WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___);
            ______x_x__x_x_x__x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "Û\u001FSÃ³\u0007x"), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(panel, ______x_x__x_x_x__x, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÐÒÅÑÉ", ""), false);
            // This two-column row is packed onto secondPage by name. panel is then pointed at each
            // column in turn, so the widgets that follow go into the columns rather than the page.
            var columnsRow = new HBox { Spacing = 0 };
            secondPage.PackStart(columnsRow);
            var leftColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            var rightColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            columnsRow.PackStart(leftColumn, true);
            columnsRow.PackStart(rightColumn, true);
            panel = leftColumn;
            _x_xx_x_x__xxx____xxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("Æäÿû×", "ºGw\u0010ûÓ\u001E"), _x__xxx_x___x____xx____x("\u0094·»¿¡\u0098\u0090\u0091ntA{]SZ]Q\\'9=4\u000C,\u0008\u001E\n", "´äÂkî\u0004"), 0);
            _x____x___x__x_xx____(panel, _x_xx_x_x__xxx____xxx, true);
            __x_x_xx_xx__x_xxx__xxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("ÖÔÏËÇ", "ÒdÖ\u008B1;é"), _x__xxx_x___x____xx____x("ÑÂÒØÕÖ¼¨\u0084·\u0087\u0091±\u0099\u009AEbzoGGDxP\u0001#&8\r\r,\u001A\u0014çà", "£±5\u0012ö¥"), 0);
            _x____x___x__x_xx____(panel, __x_x_xx_xx__x_xxx__xxx, true);
            panel = rightColumn;
            // The link row exists only when this flag is true. When it is false, this method never
            // assigns the fields for its widget and link label.
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x)
            {
                var linkRow = new HBox();
                __xxxx_xx_x_xx_xxx_xx___ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("ÂàóÇÛ", ""), _x__xxx_x___x____xx____x("", "«Ðù\u0007æwSâ¨\u008E!D%"), 0);
                linkRow.PackStart(__xxxx_xx_x_xx_xxx_xx___);
                // The link label gets GetText text with number argument 1, centred vertically and
                // marked visible.
                __x___x___x_xx_____xx__x = new LinkLabel
                {
                    Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("êÜÝ¯¥¶ö\u008F\u0094\u0088\u0092\u009Eqo\u007F{zU\u0003`T7*82-$\u001F>\u0015ôûêÓëÁÅÆÊ", "-Ì\u008E&Ò"), 1, false),
                    VerticalPlacement = WidgetPlacement.Center,
                    MarginLeft = 5,
                    Visible = true
                };
                // Clicking passes a fixed string and true to the same static call that the other
                // two link labels in this method use.
                __x___x___x_xx_____xx__x.NavigateToUrl += (sender, e) =>
                {
                    _xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(_x__xxx_x___x____xx____x("", "Íìì\\ñ\u00A0ÝXÁC\u001E%ÄD"), true);
                };
                linkRow.PackStart(__x___x___x_xx_____xx__x);
                // The whole row, not each child, goes through the packing method, with true as its
                // third argument.
                _x____x___x__x_xx____(panel, linkRow, true);
            }

            // This widget is packed whether or not the link row was built, so it is the only
            // right-column widget when the flag is false.
            _xxxx_xxx_____xxx_xxxx_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_, _x__xxx_x___x____xx____x("", "eg\u0019ô#%"), _x__xxx_x___x____xx____x("ÀòÎßîÕÞ«¾¼\u00AD\u0093¨\u0080·\u008Eeb|jlN]A", "ª\u0011\u000BÌ'§ár#@"), 0);
            _x____x___x__x_xx____(panel, _xxxx_xxx_____xxx_xxxx_x, true);

            // The third page splits into two 280-pixel columns. Unlike the earlier rows, they are
            // packed without the expand argument.
            var thirdPage = new VBox { Spacing = 0 };
            thirdPage.Margin = 15;
            var thirdTab = _xx_____x______x__x_._xxxx___xx____xx__x_xx__(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "°¡[«Éà1"), 0, false), thirdPage);
            panel = thirdPage;
            var thirdColumns = new HBox { Spacing = 0 };
            thirdPage.PackStart(thirdColumns);
            var thirdLeft = new VBox { Spacing = 0, WidthRequest = 280 };
            var thirdRight = new VBox { Spacing = 0, WidthRequest = 280 };
            thirdColumns.PackStart(thirdLeft);
            thirdColumns.PackStart(thirdRight);
            panel = thirdLeft;
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_?\u001AèèæúÎ", "[£ã\u0010%r¯"), true);
            _xxx__x____xx__x_xxx___ = __xxx__x_xxx_xxx_____();
            // Items here carry a value as well as text. Only the enum values 0 and 3 are offered,
            // so selecting the second entry gives index 1 but value 3; code must read the stored
            // value, not the index.
            _xxx__x____xx__x_xxx___.Items.Add((Ixlerio.___x___x_x___xx__xx_xxx)0, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("mYVR*+}\n\u0013\r\t\u0013\u000FáåñüÓ\u0089ýÜÑ³¦´", "¤0þU\u0001õÌ\u0093"), 0, false));
            _xxx__x____xx__x_xxx___.Items.Add((Ixlerio.___x___x_x___xx__xx_xxx)3, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "ù\u001C\u0003Ãý\u009Dý Y\u0004GD¡%Çàú"), 0, false));
            _x___x__________xxx__xx(panel, _xxx__x____xx__x_xxx___, _x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("íÉÖÙÈ°", "AlªI§K\u00A0¹å¢ó"), _xx_xxx_____xx__xx_xxxx, 20);
            _xx_xx_x_xx_xx__x__x____ = __xxx__x_xxx_xxx_____();
            // The numbers become text through ToString with a format string. double formatting
            // follows the current culture, so 1.2 can appear with a comma as the decimal
            // separator. The list stores only these strings.
            _xx_xx_x_xx_xx__x__x____.Items.Add(1.2.ToString(_x__xxx_x___x____xx____x("¹¾§", "¡yÑ\u009CNL\u000B+(8")));
            _xx_xx_x_xx_xx__x__x____.Items.Add(1.4.ToString(_x__xxx_x___x____xx____x("\"7\u0010", "\u0015ñ1ÙtV")));
            _xx_xx_x_xx_xx__x__x____.Items.Add(1.6.ToString(_x__xxx_x___x____xx____x("ubc", "Ì:Lñ?")));
            _xx_xx_x_xx_xx__x__x____.Items.Add(1.8.ToString(_x__xxx_x___x____xx____x("°©¾", "îb?ï")));
            // 2 is an int literal, so this item goes through int.ToString rather than
            // double.ToString with the same kind of format argument.
            _xx_xx_x_xx_xx__x__x____.Items.Add(2.ToString(_x__xxx_x___x____xx____x("", "½j/L%.ì5")));
            _x___x__________xxx__xx(panel, _xx_xx_x_xx_xx__x__x____, _x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("ÝÄÆÊÄÜ¨", "z\u008Eg*çhçÀ¾\u0011"), _x__xxx_x___x____xx____x("Ln`pOSKRQQ!", ""), _xx_xxx_____xx__xx_xxxx, 20);
            _xx_x__xx_______xxxx____ = __xxx__x_xxx_xxx_____();
            // Enum values 0 through 3, each with a text, so index and stored value coincide here.
            _xx_x__xx_______xxxx____.Items.Add((WelreLio.____xx_x_xxxxx_xxxxx___.__x__x__x_xx_xxxx__x_x__)0, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("\u007F+(<89K<\u0001\u001FçíýóóÇÎÁ\u0097\u0088®ª°", "pGØª>l\\\t\u0093¢×"), 0, false));
            _xx_x__xx_______xxxx____.Items.Add((WelreLio.____xx_x_xxxxx_xxxxx___.__x__x__x_xx_xxxx__x_x__)1, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "EF£."), 0, false));
            _xx_x__xx_______xxxx____.Items.Add((WelreLio.____xx_x_xxxxx_xxxxx___.__x__x__x_xx_xxxx__x_x__)2, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ""), 0, false));
            _xx_x__xx_______xxxx____.Items.Add((WelreLio.____xx_x_xxxxx_xxxxx___.__x__x__x_xx_xxxx__x_x__)3, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("(\u001A\u001Bíçè¸ÍÖÎÔÜ²¢\u00A0¶¹\u0090Ä¸\u0096ln`p", "±cÑ\u0085ûï"), 0, false));
            _x___x__________xxx__xx(panel, _xx_x__xx_______xxxx____, _x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("", ""), _xx_xxx_____xx__xx_xxxx, 20);
            __x_x____xxx__xx____xx = __xxx__x_xxx_xxx_____();
            // Float values 1, 1.3 and 1.6 are stored with their texts, so the selection reads back
            // as a float.
            __x_x____xxx__xx____xx.Items.Add(1f, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "\u0012ý+¥\u008EJ\"yÎ"), 0, false));
            __x_x____xxx__xx____xx.Items.Add(1.3f, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ÒôÅÇÝÞî\u0097¼°º\u0086\u0098\u0094\u0096cb};QFNXMR", ""), 0, false));
            __x_x____xxx__xx____xx.Items.Add(1.6f, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("XJK]WXh\u001D&>\u0004\u000C\u0002\u0012\u0010æéà´íÉÝÑØ", "i!²ÞX"), 0, false));
            _x___x__________xxx__xx(panel, __x_x____xxx__xx____xx, _x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("2\u0019íïãùó", ""), _x__xxx_x___x____xx____x("åÊÁßÕ\u0090£«½", ""), _xx_xxx_____xx__xx_xxxx, 20);
            __x_x_x_xxxx_xxxx_xx_xx_ = __xxx__x_xxx_xxx_____();
            // The first value is read from a field at build time, so this entry carries whatever
            // that field held when this ran. The next two entries carry 100 and 120.
            __x_x_x_xxxx_xxxx_xx_xx_.Items.Add(_x___xx_xxxx___xxx___x_, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "\u0004ä«Å\u0010]ï"), 1, false));
            __x_x_x_xxxx_xxxx_xx_xx_.Items.Add(100, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("¢\u0084\u0095\u0097lm?HmCKQI''32-K-\u0007\u000EàëçûøÊßÁÿ¯©º\u0086µ\u0099\u008F", ""), 2, false));
            __x_x_x_xxxx_xxxx_xx_xx_.Items.Add(120, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ÖðÁËÁÒ\u0092\u0093¸´¾º\u0094\u0088\u009A\u0098fy?YkRLWS/,>#-#\u0003\u001D\u000EÒáõó", "\u0015\u008E:´Ï®vgÜ:52ûà(&"), 3, false));
            _x___x__________xxx__xx(panel, __x_x_x_xxxx_xxxx_xx_xx_, _x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("4\u001Fïíý÷ñ", "@÷ú@°4pv\u009E\u0080Y"), _x__xxx_x___x____xx____x("¯\u0081\u0088ehztEIZFz,$%\u000B6\u001C\u0008", ""), _xx_xxx_____xx__xx_xxxx, 20);
            // The row is indented 20 pixels and packed straight onto the left column, below the
            // lists.
            var thirdLinkRow = new HBox { MarginLeft = 20 };
            ___xx___x_x___x_xx_xxxxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("ôß¯\u00AD½·±", "¾\u0018+±k¶\u0016ùàùfýÁ"), _x__xxx_x___x____xx____x("\u00032=!3\u000E.\u0010\u000C\u001AÀâæöÃÝþØÊ\u00A0¿", "Ð|í\u0005\u00AD"), 0);
            thirdLinkRow.PackStart(___xx___x_x___x_xx_xxxxx);
            panel.PackStart(thirdLinkRow);
            // This link label's text uses number argument 1. Unlike the other two link labels,
            // Visible is not set here, and its top margin is 2.
            ________xx_xxxxx_xxx__x_ = new LinkLabel
            {
                Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ""), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                MarginTop = 2
            };
            ________xx_xxxxx_xxx__x_.NavigateToUrl += (sender, e) =>
            {
                _xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(_x__xxx_x___x____xx____x("¶\u0091\u0098\u0083À-&g`i\u000BX[_#:.?3J\u0008\u001D\u0014¯ãáöï\u008CÎÐÌÚë¹½¶\u0087Ä\u0096\u0098\u008Ckl`6KGVX", ""), true);
            };
            thirdLinkRow.PackStart(________xx_xxxxx_xxx__x_);
            // An entry 150 wide with 40-pixel side margins and 2-pixel vertical margins.
            _____xxxxx__x_x_x_____xx = new _xxx__xx_xxxxx_____x_x_
            {
                WidthRequest = 150,
                MarginLeft = 40,
                MarginRight = 40,
                MarginTop = 2,
                MarginBottom = 2
            };
            // With this ClientInfo flag set, the vertical margins grow from 2 and 2 to 5 and 7.
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
            {
                _____xxxxx__x_x_x_____xx.MarginTop = 5;
                _____xxxxx__x_x_x_____xx.MarginBottom = 7;
            }

            panel.PackStart(_____xxxxx__x_x_x_____xx);
            // The label's 40-pixel left margin lines it up with the entry above it.
            __xx____xxxxx__xx__x__xx = new _x____xxx__x_x__x__x_xx { MarginLeft = 40 };
            panel.PackStart(__xx____xxxxx__xx__x__xx);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("sW$ <=O8\u001D\u0013\u001Báù÷÷ÃÂÝ\u009Bý\u00AD£¼¹«\u008F\u0082\u009A", "Ç{k\u0088¥9\u009C-"), false);
            __xxx__xx____xxxxxx_x_x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("[OABWI-$<", ""), _x__xxx_x___x____xx____x("", "ÔD®åPõØB>n\u0094\u0086¡sf¾"), 0);
            _x____x___x__x_xx____(panel, __xxx__xx____xxxxxx_x_x_, true);
            _x_xxxx______xx__xxx_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", "WDñ=z\u0010¹%ù°&Ù¥\u008D1"), _x__xxx_x___x____xx____x("LyuMArMM5\"&", "\u0012¾Õg\u0008â"), 0);
            _x____x___x__x_xx____(panel, _x_xxxx______xx__xxx_x, true);
            __x__xx_x___x___xx____x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("ÜÊÂßØ´®¡»", "Ðk\u0084Ü"), _x__xxx_x___x____xx____x("", "\r\u001D¥\u0087õ=o-Ze"), 0);
            _x____x___x__x_xx____(panel, __x__xx_x___x___xx____x_, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("¿jk}wx\u0008}F^$,\"20\u0006\t\0TÉíîòøÖêÜÝ\u0086¨¡¡¹\u0091", "J\u0015ÉÒÓÑé"), false);
            ___x___x_xxxx__xx_______ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", "äå\u0011Ì¯@Üù%hoÄ\u0002ú"), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(panel, ___x___x_xxxx__xx_______, true);
            _x_x__x__x___x______x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("\n,13;\u0017-\u001D\u001EÇçàâøÖ", "#/T\u009B,"), _x__xxx_x___x____xx____x("", ""), 0);
            // Indented 20 pixels under the widget packed just before it.
            _x_x__x__x___x______x_.MarginLeft = 20;
            _x____x___x__x_xx____(panel, _x_x__x__x___x______x_, true);
            _____xxxx__x_x__x__xxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("\u00182?\u0001\t\u0001;ïìÉùòÐÎÀ", "S\u0019\u000C×â>B"), _x__xxx_x___x____xx____x("#\u0014\u000CóïõÔöÈÆÇ", "9þôAmÒ\u0090úRS"), 0);
            _x____x___x__x_xx____(panel, _____xxxx__x_x__x__xxx, true);
            ___x_xx__x_xxx____xxxx_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x(".\u0008\u0015\u001FçûÑùúãÃÜÎ¤º", "\u008D.î»Ðòð"), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(panel, ___x_xx__x_xxx____xxxx_, true);
            _xx_x_xxx___x_xx_x_xx_x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("", ".t»z¼\u0003\u0019I[\u0096sÎf,"), 0);
            _x____x___x__x_xx____(panel, _xx_x_xxx___x_xx_x_xx_x_, true);
            ___x_xx_x___x_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("\u000B/0<:\u0014,\u001A\u001FÄæÿãû×", "~Ãu\u008BoWEM~Q\u0017"), _x__xxx_x___x____xx____x("ÃûýÅ÷ÜÜÊ¢¾´\u009A¾\u0085\u0086\u0098\u0092mabYqBxZW+';2:(\t\u001D\u000Eèçáå", "\u001E[!ð&\u0098£"), 0);
            _x____x___x__x_xx____(panel, ___x_xx_x___x_x, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/G\u007FbtKEA", "%|$¼¸XZ5y"), false);
            _x__xxx___xxxxxxx_x_x___ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("¥\u0081\u008Cih`f", "<Xìi\u008E\u008C"), _x__xxx_x___x____xx____x("s+?7*,\u000E\0\u001E/ææôûëçÉÞÚ¡¬¾£\u008A\u0080\u0094\u0087", ""), 0);
            _x____x___x__x_xx____(panel, _x__xxx___xxxxxxx_x_x___, true);
            __x_xx_____x_x____xxx___ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("SS^XWQ5", "'\u0004B®º\u001Aê¸"), _x__xxx_x___x____xx____x("", "!IÀ¡&ë>yh"), 0);
            _x____x___x__x_xx____(panel, __x_xx_____x_x____xxx___, true);
            _xx___x_xxx____xx___x_xx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("cCN('!%", "\u0003fIyt_¼ã\u0091íõ"), _x__xxx_x___x____xx____x("dYGU\u0013-!70\r\u0005\u00155ééåæ", "\rê.þ\u000B"), 0);
            _x____x___x__x_xx____(panel, _xx___x_xxx____xx___x_xx, true);
            _xx_xx_xx__xx_x__x_xx___ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("åÁÌÖ©£§", ""), _x__xxx_x___x____xx____x("", ""), 0);
            _x____x___x__x_xx____(panel, _xx_xx_xx__xx_x__x_xx___, true);
            __x___x_x____xxx_xxx___x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("s3>871\u0015", ">¹3\u0011ÎáC"), _x__xxx_x___x____xx____x("¾nkxt^HIdS-'5\u0019+\u0008\u000E\u0016\u0008ÓíìùúÊÂÆÐ¯©", "úä\u0006\u0016nD"), 0);
            _x____x___x__x_xx____(panel, __x___x_x____xxx_xxx___x, true);
            _x_x__xxxxxx_xx____x__ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("|J5! 8.", "H®\u00039jà\u001B\u0019"), _x__xxx_x___x____xx____x("¦\u0098\u008E`~gVHFDcM+%\u0017!\u0014\u0015\u000F\u0016\u0008ÀâøôûòÅÛÎ¥¡¤", ""), 0);
            _x____x___x__x_xx____(panel, _x_x__xxxxxx_xx____x__, true);
            panel = thirdRight;
            // The right column's first heading passes true, like the first heading of a page.
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "¥9%PM"), true);
            ___xx_x_xxx_x___x_x_x_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x(",\u0006\u0005\rèêë", "ÇÞjWÐÛ*ªà"), _x__xxx_x___x____xx____x("", "9^3\u00A0\u0016"), 0);
            _x____x___x__x_xx____(panel, ___xx_x_xxx_x___x_x_x_x, true);
            _xxx_x_x_x_xx__x__xxx_xx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("mYDN)-*", "híþÓ\u00AD½ª\n¦ÜÔÜ3+x\u008Eµ\u009Cõ"), _x__xxx_x___x____xx____x("\u0013-!28\u0016>\u001C\u001DåõýöóÑÏðËö²¬¸²\u0081\u009A", "HG\u000C¥\u008F*\u0019Édg"), 0);
            _x____x___x__x_xx____(panel, _xxx_x_x_x_xx__x__xxx_xx, true);
            _____xxx__x__xxx__xx_xxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("¯\u009B\u008Aqdno", "VX\u009C\u00A0(ïu'ù\nÞ"), _x__xxx_x___x____xx____x("%\u0015ëüßøÒÌÊÚË\u00AD", ""), 0);
            _x____x___x__x_xx____(panel, _____xxx__x__xxx__xx_xxx, true);
            _x_xxxx_x__xx__xxxx___ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("RtW[^X9", "\u0008ü\u0015û\nÇ¦"), _x__xxx_x___x____xx____x("QICKx]1!57(\u0008:\u001C\u001EìÀþöýÑÅÅß", ""), 0);
            // The 20-pixel indent is set before packing, as elsewhere in this method.
            _x_xxxx_x__xx__xxxx___.MarginLeft = 20;
            _x____x___x__x_xx____(panel, _x_xxxx_x__xx__xxxx___, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("ÍùöòÊË\u009Dê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&ZexVb\\M%5(4?\u0006", "Ø\u0017\u008C\r\u000BÊôò"), false);
            _xx__x_xxx__xx_xxx_x_xx_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("`ZH&9\u001272\u0016\u000C\u0017\u000FÖæÿûüÄÞÀ", "\u0085Amùl"), 0);
            _x____x___x__x_xx____(panel, _xx__x_xxx__xx_xxx_x_xx_, true);
            _xx_xxx__x_xx__x_xx__xx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("HWN@p.3+':\u0002\t\u0014", ""), _x__xxx_x___x____xx____x("\u00ADnbcWKG[c_7+6.(\u0006?\u0019\rñûÅðÎÃÁÂ", ""), 0);
            _x____x___x__x_xx____(panel, _xx_xxx__x_xx__x_xx__xx, true);
            ______x_x_x____xxxx__x_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", "ÖÃ\u001D\u0005Cw"), _x__xxx_x___x____xx____x("¨gzdxl@oFH2'=\u00173\08\u0011\u000Bïëâ§", "O ~\rUç\u001A]\u0019ß"), 0);
            _x____x___x__x_xx____(panel, ______x_x_x____xxxx__x_x, true);
            // The caption method returns its widget unpacked, so the 3-pixel top and bottom
            // margins are set before it is placed.
            var firstCaption = __x_x_xxxxx__x_xxx__x__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("\\}qRD[U'-\u0004?1\u0010\u000B\u001B\u000EÏéâóî", "5j\u0013^éb%Ü\u0087ó"), ____x_x____xxxxx_x_xx_x);
            firstCaption.MarginBottom = 3;
            firstCaption.MarginTop = 3;
            _x____x___x__x_xx____(panel, firstCaption, true);
            // A list indented 20 pixels under the caption, holding three GetText items with number
            // arguments 1, 2 and 3.
            __x___x____xxxxxxx_xxxx = __xxx__x_xxx_xxx_____();
            __x___x____xxxxxxx_xxxx.MarginLeft = 20;
            __x___x____xxxxxxx_xxxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "\u0010¨ä·\u00A0"), 1, false));
            __x___x____xxxxxxx_xxxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "}ØÌå+\u0008"), 2, false));
            __x___x____xxxxxxx_xxxx.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("\t=:\u000E\u0006\u0017Y.÷éõÿÓÍÁÕØ·å\u009F¼\u008E\u0093\u0087\u009A\u0092aoFqORI]H\r+<=,", "´\tGH\u00072Ú\u0097"), 3, false));
            _x____x___x__x_xx____(panel, __x___x____xxxxxxx_xxxx, true);
            var secondCaption = __x_x_xxxxx__x_xxx__x__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", "¡\u00108Ò3bz&ºç&ì\u0086:»"), _x__xxx_x___x____xx____x("", "f\u001Dqmh~ó®[,"), ____x_x____xxxxx_x_xx_x);
            secondCaption.MarginBottom = 3;
            secondCaption.MarginTop = 3;
            _x____x___x__x_xx____(panel, secondCaption, true);
            // The same layout as the previous caption's list, with two items using number
            // arguments 1 and 2.
            _x__x_x__xx_x__x_x_____x = __xxx__x_xxx_xxx_____();
            _x__x_x__xx_x__x_x_____x.MarginLeft = 20;
            _x__x_x__xx_x__x_x_____x.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("\u0094¾¿\u0089\u0083\u0094ÔR{uq{WI]Y$;a\u00151\r\u0008\u0019\u0010îàÂüòÈÙøÖñ©¹±¨", "Öµ·\u008C·\u0086ãb"), 1, false));
            _x__x_x__xx_x__x_x_____x.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ú¬\u00AD¿µ\u0086Æ¿\u0084\u0098cia\u007FOKJE\u0013\u0007';:\u000B\u000E\0\u00120êäúëÖÈãÛÏ§º", ""), 2, false));
            _x____x___x__x_xx____(panel, _x__x_x__xx_x__x_x_____x, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "\u000BJñ\u009A\u0085úF(\u0090õÈlih"), false);
            _xx_xx_x_xx___xx____xx_x = __xxx__x_xxx_xxx_____();
            // The items are one member projected from each element of a static collection. The
            // list follows that collection's order, and an empty collection leaves the list empty.
            foreach (var name in Ixlerio._x__xx__xx__x_x___xx_x_x.__x_xxx____x_xxx____xx__._x_x_xx__x_xxxxx_x_x_.Select(item => item._xx_xx__xx_xx_x_x_x____x))
            {
                _xx_xx_x_xx___xx____xx_x.Items.Add(name);
            }

            // This list and the next share a handler with the sixth page's list, not with the
            // third page's left-column lists.
            _x___x__________xxx__xx(panel, _xx_xx_x_xx___xx____xx_x, _x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("~GU->868", "$¾\u0086Ä)Ã!\u009D¨"), _x__xxx_x___x____xx____x("", "}ä=©\u001B"), ___x_xx_xxx___x_x_xxx_, 20);
            ___xxxxx_xx___xxx_x__x = __xxx__x_xxx_xxx_____();
            ___xxxxx_xx___xxx_x__x.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ÊüýÏÅÖ\u0096ï´¨²¾\u0090\u008C\u009E\u0094\u009Bu#DtP]BVW1", "Ý\u0016c7b\u008DÁû"), 0, false));
            ___xxxxx_xx___xxx_x__x.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ7ãçôäýÄÜÖ", "½\u009D¯ê"), 0, false));
            _x___x__________xxx__xx(panel, ___xxxxx_xx___xxx_x__x, _x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("ÞçõÍÞØÖØ", "Ø\u0099b¹/Î5¾U"), _x__xxx_x___x____xx____x("XnqxkY[\\.3/!5\u000C\u0004", ""), ___x_xx_xxx___x_x_xxx_, 20);
            _x___x______xxx__x__xxxx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("ÖÿýõÖÀÞÐ", ""), _x__xxx_x___x____xx____x("", "!6¼·\u000EwÞ\u0006"), 0);
            _x____x___x__x_xx____(panel, _x___x______xxx__x__xxxx, true);
            _x_x___x_xx__x_x__x__x_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("úÃÑÑ²¤º¼", ""), _x__xxx_x___x____xx____x("$\u001A\u0018îüôòÒÄÎÖÖ", ""), 0);
            _x____x___x__x_xx____(panel, _x_x___x_xx__x_x__x__x_x, true);
            _xxx_xxxx_xxxx___x__xx__ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("Yb~pQE]]", "¤¼\u008D\u001AÆÅú"), _x__xxx_x___x____xx____x("ÔÊÈÞÌ¤¢\u0082¼²\u0088\u0099°\u0096dJk{hJE_K", "$cV¿\u008A4QÊ-"), 0);
            _x____x___x__x_xx____(panel, _xxx_xxxx_xxxx___x__xx__, true);
            _x_x_xx__x__xx_xxxx__x_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", "·\u0014\u009Cî2Ê32Jì\u0012ëHãò"), _x__xxx_x___x____xx____x("\u000B'3;+\u0001\t2\u000EõéìþðÁÅÆÊ", "\u0086øb`\u0080¬\u0015\u000B»ò SÎk"), 0);
            _x____x___x__x_xx____(panel, _x_x_xx__x__xx_xxxx__x_x, true);
            __xxx_xxxxx__x__xxx_x___ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("EnJDEQQ!", ""), _x__xxx_x___x____xx____x("", "\u0006º\u009BÇ"), 0);
            _x____x___x__x_xx____(panel, __xxx_xxxxx__x__xxx_x___, true);
            __x___x_____x____x_x___ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("ÑúæøéÍÅÕ", "\u0080\r\u009AYDjÙvÐ÷3"), _x__xxx_x___x____xx____x("2öûúøÎïËÔØ¦¸", "Úk\u008Cª»vÍ^ß"), 0);
            _x____x___x__x_xx____(panel, __x___x_____x____x_x___, true);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐEa}k@FQEZ", "çð\u0001¦uy¥\u0084\u00AD)"), false);
            // The last section of the right column: three widgets, all packed with true.
            ___xxx_x_xxx_x_x_x_xxxx_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("±\u0095hxmy|VO", ""), _x__xxx_x___x____xx____x("ôÈÄ×£ªµ\u0082\u008C©", ""), 0);
            _x____x___x__x_xx____(panel, ___xxx_x_xxx_x_x_x_xxxx_, true);
            _x__x__xx______xxx__x__x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("Kc\u007FmFDSK$", ""), _x__xxx_x___x____xx____x("ÄúÑÝÕà×±¤¼¯\u0095®\u0080\u0084\u0090dxgsOO", ""), 0);
            _x____x___x__x_xx____(panel, _x__x__xx______xxx__x__x, true);
            ___x___x_x_x_________xx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("\"\u0018óóëÂõ×ÂÞÍË\u0085¢¸´\u0090\u009A", ""), 0);
            _x____x___x__x_xx____(panel, ___x___x_x_x_________xx, true);

            // The fourth page has a single column, and its heading passes true as the first on the
            // page.
            var fourthPage = new VBox { Spacing = 0 };
            fourthPage.Margin = 15;
            var fourthTab = _xx_____x______x__x_._xxxx___xx____xx__x_xx__(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "6¾J\u0010ñØõÜ\n"), 0, false), fourthPage);
            panel = fourthPage;
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("PrCE_P\u0010\u0015>6<\u0004\u001A\n\u0018\u001Eáø¼ÌÐÃÏÁÙ°", ""), true);
            // Three items whose GetText calls all pass 0.
            __x___x___xxx__xxxxxx__ = __xxx__x_xxx_xxx_____();
            __x___x___xxx__xxxxxx__.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "wÛ\u008Dl¹Ä"), 0, false));
            __x___x___xxx__xxxxxx__.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ""), 0, false));
            __x___x___xxx__xxxxxx__.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("Ó÷ÄÀÜÝï\u0098½³»\u0081\u0099\u0097\u0097bm|8SA]WK", ""), 0, false));
            _x___x__________xxx__xx(panel, __x___x___xxx__xxxxxx__, _x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x("àÌ§«¥½¬", "ç#(\u0082o"), _x__xxx_x___x____xx____x("", "ì\u0084p¼×Ñ·¢\u0095"), ____x_x____xxxxx_x_xx_x, 20);
            __xxx__x__xxxxxxxx____x_ = __xxx__x_xxx_xxx_____();
            // Items are the names of enum values 1, 2 and 3 produced by ToString. A value with no
            // named member would show as its number.
            __xxx__x__xxxxxxxx____x_.Items.Add(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____x____x__x_x_xx_x_xx)1).ToString());
            __xxx__x__xxxxxxxx____x_.Items.Add(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____x____x__x_x_xx_x_xx)2).ToString());
            __xxx__x__xxxxxxxx____x_.Items.Add(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____x____x__x_x_xx_x_xx)3).ToString());
            // The item for value 4 is added only when the setting differs from one specific enum
            // value and the matching entry has its flag set.
            if (___xx__x_x__x_______x.__x_x____xxxxxx__xx_xx_ != WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____)
            {
                // Single throws InvalidOperationException when no entry or more than one entry
                // matches the setting, which would abort the whole build. The collection needs
                // exactly one entry for each setting value that reaches this line.
                if (___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.__x_x_xxx_xxxxx__xxx__xx
                        .Single(entry => entry.__x_x_x_xx_xxx_x__xxxxx == ___xx__x_x__x_______x.__x_x____xxxxxx__xx_xx_)._x__xx____x__x__x____)
                {
                    __xxx__x__xxxxxxxx____x_.Items.Add(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____x____x__x_x_xx_x_xx)4).ToString());
                }
            }

            _x___x__________xxx__xx(panel, __xxx__x__xxxxxxxx____x_, _x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x("", ""), _x__xxx_x___x____xx____x("", "Bv×3Ã*"), ____x_x____xxxxx_x_xx_x, 20);
            // Only when this flag is true does the page get this heading, the widget and the text
            // line.
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
            {
                _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "ú|_a\u0004#t&p"), false);
                ___x__xxx____xx_xx_xx_xx = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x("?\u0013\u000FâäàôÁÉÍÐ", "\tq,È\u008CTz"), _x__xxx_x___x____xx____x("", "Tx\u00A0e+\u00039)Â\u009E"), 0);
                _x____x___x__x_xx____(panel, ___x__xxx____xx_xx_xx_xx, true);
                _x___x___x__x_xx__x___(panel, _x__xxx_x___x____xx____x("?ëèüøù\u008BüÁß§\u00AD½³³\u0087\u008E\u0081×BgaexV]W|.\"<2%&\u0012\u0001\u0014\u001Eïãñÿ", "ë\u0007\\,K³ù0~¦§\u001D\u0014Ø"));
            }

            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("\u000C&71\u000B\u000C\\)òâèðîÆÄÒÝÌè\u0081»¸\u0083\u0085\u0099\u008D\u009Frd{u", "¨\u001B`$ë1"), false);
            __x__xxxx_xxx___xxx_xx_x = __xxx__x_xxx_xxx_____();
            // The code equal to the current one is shown through GetText, with that code appended
            // to a fixed key. Every other code is shown by its CultureInfo English name; for
            // example, a code of fr that is not current appears as French. new CultureInfo throws
            // CultureNotFoundException for a name the runtime does not know.
            foreach (var languageCode in WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x._x_xxx_xx_xx_x_xx_____x_)
            {
                __x__xxxx_xxx___xxx_xx_x.Items.Add(languageCode == WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.___x___x__xxxx__xx__xx_x
                    ? WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("³\u0097ga{|\u000CyBRX >64\u0002\r\u001CX", "³øbè1\u000FxT") + WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.___x___x__xxxx__xx__xx_x, 0, false)
                    : new System.Globalization.CultureInfo(languageCode).EnglishName);
            }

            _x___x__________xxx__xx(panel, __x__xxxx_xxx___xxx_xx_x, _x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x("", "Æa\u008Dq7DbüÑ1õ´n^!"), _x__xxx_x___x____xx____x("", "¬Ó\u0012/LN?"), ____x_x____xxxxx_x_xx_x, 20);
            __xx__x_xxxxxx__x_xxx__x = __xxx__x_xxx_xxx_____();
            // The same display rule, applied to a second source of codes; both lists compare
            // against the same current code.
            foreach (var languageCode in Ixlerio.__xx__xx_xx__x_x_xx_xxxx._xx_xxx___x_xxx__xxxx_xx)
            {
                __xx__x_xxxxxx__x_xxx__x.Items.Add(languageCode == WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.___x___x__xxxx__xx__xx_x
                    ? WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "°èÂý\u000B;7") + WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.___x___x__xxxx__xx__xx_x, 0, false)
                    : new System.Globalization.CultureInfo(languageCode).EnglishName);
            }

            _x___x__________xxx__xx(panel, __xx__x_xxxxxx__x_xxx__x, _x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x("", "\u0093\u009B@>"), _x__xxx_x___x____xx____x("¨so}t|NHWP\u000E(>0+\u0004\u000B\u0016", "ãKþÍÇ\u0006\u0002"), ____x_x____xxxxx_x_xx_x, 20);
            // With this flag set, the second language list is still shown but disabled, and a text
            // line is added after it.
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
            {
                __xx__x_xxxxxx__x_xxx__x.Sensitive = false;
                _x___x___x__x_xx__x___(panel, _x__xxx_x___x____xx____x("\u0085¡®º²\u0083Å¢\u008BdnjdxJHWJn\n/6\u000F\u0013\u000F\u001D\u0014\u001Cîè÷ðçÑÀÛß¬¢¶¾", ";\u0081\u0015ï"));
            }

            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("\\vGA[\\l\u0019\"28\0\u001E\u0016\u0014âíü¸ÎÐÄÀØ§¢", ""), false);
            // The text line is added before the indented rows, which are packed onto fourthPage
            // directly.
            _x___x___x__x_xx__x___(panel, _x__xxx_x___x____xx____x("k_\\($5w0\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083öÉ£\u00A0¾\u0091±\u0089\u0088\u0096\u0088NfsvjLC]", ""));
            var row1 = new HBox { MarginLeft = 20 };
            // A read-only entry 400 wide. The flag raises its vertical margins to 5 and 7, the
            // same as the entry on the third page.
            _x_x_x____xxx_x___xx = new _xxx__xx_xxxxx_____x_x_();
            _x_x_x____xxx_x___xx.WidthRequest = 400;
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
            {
                _x_x_x____xxx_x___xx.MarginTop = 5;
                _x_x_x____xxx_x___xx.MarginBottom = 7;
            }

            _x_x_x____xxx_x___xx.ReadOnly = true;
            row1.PackStart(_x_x_x____xxx_x___xx);
            __x__x____x_____x_xxx__ = new _x____x__x_x__xxx____x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "e\u000E\u0018\t¸Ý[tT;¿Jç\u008Fo"), 0, false));
            row1.PackStart(__x__x____x_____x_xxx__);
            // fourthPage is also panel at this point. These direct PackStart calls and the
            // packing-method calls therefore share one order, which is the on-screen order.
            fourthPage.PackStart(row1);
            var row2 = new HBox { MarginLeft = 20 };
            __xxxx__x_xx___x_xxx___x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x("ÕùûéÃÎÕ", "¬N\u0081\nùv£Ù\u0085"), _x__xxx_x___x____xx____x("¿\u0080\u0084\u0096lbt^HZJUI+9+", "¶\u0004#\u000BÙ\u0094[´"), 0);
            row2.PackStart(__xxxx__x_xx___x_xxx___x);
            fourthPage.PackStart(row2);
            // The bottom margin is 5 when the other ClientInfo flag is true and 0 otherwise. The
            // same rule is used on the rows below and on the sixth page.
            row2.MarginBottom = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x ? 5 : 0;
            var row3 = new HBox { MarginLeft = 20 };
            // A second read-only 400-wide entry, with the same flag-dependent margins and a
            // GetText-labelled widget beside it.
            _______xxx__x_xx__x_____ = new _xxx__xx_xxxxx_____x_x_();
            _______xxx__x_xx__x_____.WidthRequest = 400;
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
            {
                _______xxx__x_xx__x_____.MarginTop = 5;
                _______xxx__x_xx__x_____.MarginBottom = 7;
            }

            _______xxx__x_xx__x_____.ReadOnly = true;
            row3.PackStart(_______xxx__x_xx__x_____);
            __xx____xx_xx____xxxx_xx = new _x____x__x_x__xxx____x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA%\u0018èîñíæÈÂÑÙ±", ""), 0, false));
            row3.PackStart(__xx____xx_xx____xxxx_xx);
            fourthPage.PackStart(row3);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", ""), false);
            var row4 = new HBox { MarginLeft = 20 };
            _x_x_xx__xxx_xx_xxx____ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x("^gs[Sb]K2$:<\u0011", "\u0014/Ã\u0007\u001BB\u000C¹5+G"), _x__xxx_x___x____xx____x(")ðïÁêðÞÔçÞ°¿µ¥", "1þýNè\u001Ak_Ñ.GeXÉl¥"), 0);
            row4.PackStart(_x_x_xx__xxx_xx_xxx____);
            fourthPage.PackStart(row4);
            row4.MarginBottom = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x ? 5 : 0;
            // A row indented 40 pixels, holding a label, a 300-wide entry, a second label and a
            // 45-wide entry, packed left to right.
            var row5 = new HBox { MarginLeft = 40 };
            ____xxx_xx__x___xxxx_x = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "Ñ¨ò®áO)"), 0, false));
            row5.PackStart(____xxx_xx__x___xxxx_x);
            __xxx_x__xxxx_xxx_xxx__ = new _xxx__xx_xxxxx_____x_x_ { WidthRequest = 300 };
            row5.PackStart(__xxx_x__xxxx_xxx_xxx__);
            _xx__xx___xx__x_x_x_x_x_ = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü©sgwoMKYF", "\u001Cew{Ò"), 0, false));
            row5.PackStart(_xx__xx___xx__x_x_x_x_x_);
            _xxxx_xx_x_x_xx_x_x_xxx_ = new _xxx__xx_xxxxx_____x_x_ { WidthRequest = 45 };
            row5.PackStart(_xxxx_xx_x_x_xx_x_x_xxx_);
            fourthPage.PackStart(row5);
            var row6 = new HBox { MarginLeft = 20 };
            _x_xxxxxxx_x______x____ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x("R{\u007FogvIGN(&(%", "´Èr\u0012Á"), _x__xxx_x___x____xx____x("òÛßÏÇ\u0097©¢¯\u0088\u009A\u008A\u0085¼px{\u007FO\\FU\\0\"=7", "\u0094\u000B^¤zé,·Àa\u001BK"), 0);
            row6.PackStart(_x_xxxxxxx_x______x____);
            fourthPage.PackStart(row6);
            row6.MarginBottom = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x ? 5 : 0;
            // Another 40-pixel row: a label, a 180-wide entry, a label, and a 180-wide widget of a
            // different type.
            var row7 = new HBox { MarginLeft = 40 };
            ______xx_x___x_xx_xx___x = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ""), 0, false));
            row7.PackStart(______xx_x___x_xx_xx___x);
            __xx__x_xxxxx_xx_x__xxx_ = new _xxx__xx_xxxxx_____x_x_ { WidthRequest = 180 };
            row7.PackStart(__xx__x_xxxxx_xx_x__xxx_);
            _x__xxx__xxx___xxx__xx_x = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("\u008E¸¹³\u0089\u008AÚ«qow}mCCW^1g\0%1\u001D\u0015#\u001BòûøùïÀ", ""), 0, false));
            row7.PackStart(_x__xxx__xxx___xxx__xx_x);
            _x__x_x____xx_xxx_x__ = new _xx_xx_x__xx_xxx__x____x { WidthRequest = 180 };
            row7.PackStart(_x__x_x____xx_xxx_x__);
            fourthPage.PackStart(row7);

            // The fifth tab's content is one object constructed with this window, not a VBox, so
            // this method sets no margin on it.
            __x_xx_x__xxxx_xxx___xx = new _x__xxx__xxx_xxxx_xx_x(this);
            var fifthTab = _xx_____x______x__x_._xxxx___xx____xx__x_xx__(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("ÏûøÌÈÉ\u009Bì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$Z}fDBUI&", "éÂäù«\u0007~»\u0008^{Ë"), 0, false), __x_xx_x__xxxx_xxx___xx);
            // The content object's method runs each time the tab raises this event; nothing else
            // in this method calls it.
            fifthTab._xx___x__xx_____x_x_xx += (sender, e) =>
            {
                __x_xx_x__xxxx_xxx___xx.___xxx_x_xxx_x_xxx_____x();
            };

            var sixthPage = new VBox { Spacing = 0 };
            sixthPage.Margin = 15;
            var sixthTab = _xx_____x______x__x_._xxxx___xx____xx__x_xx__(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", "ZÍ®9=ì"), 0, false), sixthPage);
            panel = sixthPage;
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", " gciÏz\u0002`"), true);
            _x___x___x__x_xx__x___(panel, _x__xxx_x___x____xx____x("", ""));
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "\u000FÒ.5í0\u00A0\u0084Ã\rY"), false);
            // Each item wraps an enum value, 1, 5 or 7, together with a string. Position and value
            // differ: position 2 holds value 7.
            __xx___xxx__x____x_____x = __xxx__x_xxx_xxx_____();
            __xx___xxx__x____x_____x.Items.Add(new _x_x___xx__xxxxxxxx__((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__)1, _x__xxx_x___x____xx____x("[kV@]^D (sr&8;[Ië¢", "Ñ$>ß\u009BqgvE")));
            __xx___xxx__x____x_____x.Items.Add(new _x_x___xx__xxxxxxxx__((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__)5, _x__xxx_x___x____xx____x("", "\u008EP Î\u0085¨7~*")));
            __xx___xxx__x____x_____x.Items.Add(new _x_x___xx__xxxxxxxx__((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__)7, _x__xxx_x___x____xx____x(". #S±ã", "Êm@ðª")));
            // This is the only list call whose return value is kept, stored in a field.
            ____xx_x___xx____xxx_x = _x___x__________xxx__xx(panel, __xx___xxx__x____x_____x, _x_____x__xx__x__x___x_x.____x_xx_xx_xx_x_x______, _x__xxx_x___x____xx____x("$\u0005 \u001Fõüæøú×", ""), _x__xxx_x___x____xx____x("", ""), ___x_xx_xxx___x_x_xxx_, 20);
            var row8 = new HBox { MarginLeft = 20 };
            _xx______xx_xx_x_xxx_x_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____, _x__xxx_x___x____xx____x(":ëÚõãêÌÂÔÉ", ""), _x__xxx_x___x____xx____x("", ""), 0);
            row8.PackStart(_xx______xx_xx_x_xxx_x_);
            // The third link label follows the same pattern: GetText text with number argument 1,
            // centred, a 5-pixel left margin, visible.
            var sixthLink = new LinkLabel
            {
                Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("\u008C¦·±\u008B\u008CÜ©smisoAEQ\\3i\u001B&9 \u001F\u0002\u000C\u0010ëÂäþÌèÙüÛ¼", "PÆ\u0003®Ê÷÷0"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                Visible = true
            };
            sixthLink.NavigateToUrl += (sender, e) =>
            {
                _xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(_x__xxx_x___x____xx____x("adcn\u001F\u0003\u001CM6?a\"5\u0001\t\0\u0018éé\u00A0öóÎ\u0085Õ×Üµâ»«\u0087\u0087\u0091\u009EÓg}}6ILI\u001AV  #", "`³ï\u0005î\u0082}ËÍ"), true);
            };
            row8.PackStart(sixthLink);
            panel.PackStart(row8);
            // The bottom margin follows the same flag rule as the fourth page's rows.
            row8.MarginBottom = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x ? 5 : 0;
            // A row indented 40 pixels with a label and a 300-wide entry, packed directly on the
            // page.
            var row9 = new HBox { MarginLeft = 40 };
            _x_xxx__x____xxxxxxxx__x = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_x__xxx_x___x____xx____x("", ""), 0, false));
            row9.PackStart(_x_xxx__x____xxxxxxxx__x);
            __xxx____xxx__x___xx_xx = new _xxx__xx_xxxxx_____x_x_ { WidthRequest = 300 };
            row9.PackStart(__xxx____xxx__x___xx_xx);
            panel.PackStart(row9);
            _xx__xx_x_xx__x_xxxxxxx_(panel, _x__xxx_x___x____xx____x("", "al\u000CÁ"), false);
            _x___x___x__x_xx__x___(panel, _x__xxx_x___x____xx____x("5\u0011\u001EêâóµòÛÕÑÛ·©½¹\u0084\u009BÁ¢\u008FjyqvD[GYR0\"<>%\u001F\u001E\u0019\u001Dêäôü", "\u0084_W6u»4gm\u00AD["));
            // Text lines and widgets alternate down the rest of the page, each widget packed with
            // true.
            _____x_xx_xx_xxx_xxxx_ = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x.____x_xx_xx_xx_x_x______, _x__xxx_x___x____xx____x("", "9£âkB½pä0"), _x__xxx_x___x____xx____x("Gcby}JH|Z0-'6,\0>\u0016\u0014åíýÿóÃ", "÷òÍJý²9\u0007\u0090¡$"), 0);
            _x____x___x__x_xx____(panel, _____x_xx_xx_xxx_xxxx_, true);
            _x___x___x__x_xx__x___(panel, _x__xxx_x___x____xx____x("", ""));
            __xxx_x_x_x_xx__x_x_x = ___xx__x_xx__xx_xx__xx__(_x_____x__xx__x__x___x_x.____x_xx_xx_xx_x_x______, _x__xxx_x___x____xx____x("", "SÚÌVw"), _x__xxx_x___x____xx____x("\u0019\r\u0018\u0013\u001BìâÚúØÌæØËË", "<pDlZô"), 0);
            _x____x___x__x_xx____(panel, __xxx_x_x_x_xx__x_x_x, true);
            _x___x___x__x_xx__x___(panel, _x__xxx_x___x____xx____x("\r962\n\u000B]*óíéóïÁÅÑÜ³é\u008A¼¯\u0082\u0088\u009D\u009DThJzPJYE}G6!52\u000C\u000C\u0014", "É:ße}©ÍÔ\u000EÎv`"));

            // The first tab is the default. The chain below switches only for the five enum values
            // it names, so any other value, including the default argument, leaves the first tab
            // selected.
            _xx_____x______x__x_.__xx_____x____x__xx = generalTab;
            if (initialTab == _x_____x__xx__x__x___x_x._xxxxxxxx_xxx__x__x___x_)
            {
                _xx_____x______x__x_.__xx_____x____x__xx = secondTab;
            }
            else if (initialTab == _x_____x__xx__x__x___x_x._x___xx____xx___x_x_x__x)
            {
                _xx_____x______x__x_.__xx_____x____x__xx = thirdTab;
            }
            else if (initialTab == _x_____x__xx__x__x___x_x._xxxxx__x__x_____xx____)
            {
                _xx_____x______x__x_.__xx_____x____x__xx = fourthTab;
            }
            else if (initialTab == _x_____x__xx__x__x___x_x._xxxxx_______x____x_x___)
            {
                // No control in this method is created with this enum value; it is used only to
                // choose the fifth tab.
                _xx_____x______x__x_.__xx_____x____x__xx = fifthTab;
            }
            else if (initialTab == _x_____x__xx__x__x___x_x.____x_xx_xx_xx_x_x______)
            {
                _xx_____x______x__x_.__xx_____x____x__xx = sixthTab;
            }

            // Raised only after every page is built and the tab chosen. The flag is still false
            // during all control creation and during the direct update call made while building
            // the first page.
            __xx__x__x____x__x__x_xx = true;
            // The redraw is queued only when this field is non-null. TimeoutInvoke waits 50
            // milliseconds, and because the callback returns false it runs once instead of
            // repeating.
            if (___x_xxx__x_x_xxxx_x_x is not null)
            {
                Application.TimeoutInvoke(50, () =>
                {
                    _xx_____x______x__x_.QueueDraw();
                    return false;
                });
            }
        }
    }
}
