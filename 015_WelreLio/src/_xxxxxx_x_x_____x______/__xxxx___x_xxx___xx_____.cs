/*
 * Builds a panel of Xwt widgets. A top area holds labelled rows of drop-down selectors, buttons
 * and text entries, with platform-specific margins. Below it are a scrollable list area and a
 * bottom status label. Each selector writes its choice into an enum field by mapping SelectedIndex
 * + 1. Each entry copies its text into a string field on every change and, on Enter, runs the same
 * handler as the round go button. Scrolling works out a first visible row index and calls a
 * refresh method. When a static flag is false, the list and status area are hidden and an info row
 * with a link button is shown instead.
 */
using System;
using Xwt;
using RectangleF = Xwt.Rectangle;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public partial class __xxxx___x_xxx___xx_____  : VBox
    {

        /// <summary>
        /// Creates and packs every widget into this VBox and assigns the widget fields the rest of
        /// the class uses. The call at the end runs only after all those fields exist.
        /// </summary>
        private void __xxxx___xx_x__x_x____x()
        {
            BackgroundColor = _x_x_xx_x__xx___x_xxx_.__xx__xxx______xxxxxx_;
            Spacing = 2d;

            // Outer horizontal container for the controls. On macOS it gets no top or bottom
            // margin, elsewhere 5 on each side.
            HBox hMainB = new()
            {
                MarginLeft = 5,
                MarginRight = 5,
                MarginTop = _x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 0 : 5,
                MarginBottom = _x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 0 : 5
            };
            PackStart(hMainB);

            VBox vLeft = new() { Spacing = _x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 0 : 5 };
            // Packed with expand set to true so the column of control rows fills the width of the
            // outer box.
            hMainB.PackStart(vLeft, true);


            HBox h_tb1 = new(){ Spacing = 5 };


            // Every row label in this method requests width 64, so the controls to their right
            // start at the same x position in each row.
            h_tb1.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("ÄøÔÄÀÍî\u0095«¥³\u0091\u009E", "\u0014IÔdn"), 0, false) + __xxxx_x_x__x_______x___("´", "\u0008\u008A¼?\tV.")) { WidthRequest = 64 }, false);

            _xx__xx_x___x__xxxxx___ = new __xx_xx_x___x__x_xxx__()
            {
                MarginLeft = _x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 8 : 0
            };
            _xx__xx_x___x__xxxxx___.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("{UGQ78}\u0008\u0004\u0018\0\u0004\tÐòâüÓ", "Í¸Aa\u0007ª\u001C"), 0, false));
            _xx__xx_x___x__xxxxx___.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "PF\u0002öIÖ8d«òõú¦7¾"), 1, false));
            _xx__xx_x___x__xxxxx___.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("\u0095«¥³\u0091\u009EßªewaghwSA]L", ""), 2, false));
            _xx__xx_x___x__xxxxx___.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "\u0095r>F¥\u001A3O"), 3, false));
            _xx__xx_x___x__xxxxx___.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("\u00184(0\u0014\u0019Z)çùÿåêñÕÃß²", "ÑöÎ²ê¸\n½"), 4, false));
            _xx__xx_x___x__xxxxx___.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "}×¦\u0005È\u0084ê"), 5, false));
            _xx__xx_x___x__xxxxx___.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("êÚ¶¢¦¯Ì»\u0095\u0087\u0091ty@bRLC", "\u009A³(BG·o4"), 6, false));
            _xx__xx_x___x__xxxxx___.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("i'9?%*K>\u0016\nîúûÂäÔÎÁ", ""), 7, false));

            h_tb1.PackStart(_xx__xx_x___x__xxxxx___);
            // The initial index is set before the handler is attached. This initial selection
            // therefore does not write the enum field, which keeps whatever value it already had.
            _xx__xx_x___x__xxxxx___.SelectedIndex = 0;
            _xx__xx_x___x__xxxxx___.SelectionChanged += delegate (object o, EventArgs e)
            {
                // Maps the zero-based index to the enum by adding one. For example, selecting the
                // third item (index 2) stores the enum value 2 + 1 = 3. If nothing is selected
                // (index -1), the stored value is 0.
                _x__xxx_x___xxxxx___x__x = (_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx__x_xx__xxxxx_x_xx)(_xx__xx_x___x__xxxxx___.SelectedIndex + 1);
            };
            Button modeButton = new ___x__xxxx_x_x___xxx_xx_(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "~ßè\u001DgY\u008A9B"), 0, false));
            h_tb1.PackStart(modeButton);

            // Clicking the mode button runs a separate handler from the go button.
            modeButton.Clicked += _x_x___x_xxx__xx_xx_x_x;
            vLeft.PackStart(h_tb1);

            // Each row like this is kept in a field rather than a local, so other code in the
            // class can reach the row container as a whole.
            _x_x_x_xxx_xx_x_xx______ = new HBox();
            _x_x_x_xxx_xx_x_xx______.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "¬¿æ\u0089åÍØ\u001C±78"), 0, false) +  __xxxx_x_x__x_______x___("y", "\u000B2Ì9qw»")) {WidthRequest = 64d});
            _x_xxxxx___x_xxx__xx__x =  new ___x__xxxx_x_x___xxx_xx_(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("(äøàäé\u008AêÞÕ", "xL«\nO°nî"), 0, false)) { WidthRequest = 64 };
            _x_x_x_xxx_xx_x_xx______.PackStart(_x_xxxxx___x_xxx__xx__x, true);
            // The button fills the rest of its row because it is packed with expand true, while
            // the label keeps its 64-wide slot.
            _x_xxxxx___x_xxx__xx__x.Clicked += _x_x_xx__xx________x_xxx;
            vLeft.PackStart(_x_x_x_xxx_xx_x_xx______);
            
            _xx___x_x__xxx___x_x_x_ = new HBox();
            _xx___x_x__xxx___x_x_x_.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("¦\u009Esecl1rLSH", "o¤U\u008Bm\u0086ó\u0088=ñ-Þ!S"), 0, false) + __xxxx_x_x__x_______x___("M", "")){WidthRequest = 64d});
            _xxx_x___xxxxx__xx_xx_ = new ___x__xxxx_x_x___xxx_xx_(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "\u0094Ë[\u008Cñ°úÃY29?5Û2"), 0, false)) {WidthRequest = 64 };
            _xx___x_x__xxx___x_x_x_.PackStart(_xxx_x___xxxxx__xx_xx_, true);
            _xxx_x___xxxxx__xx_xx_.Clicked += ____xx__x_x_xxxxxxxx____;
            vLeft.PackStart(_xx___x_x__xxx___x_x_x_);

            __xx__x__x__x_xx_xx_x__x = new HBox();
            __xx__x__x__x_xx_xx_x__x.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("k%7!'(M+\u0005\u000C\u001EååùþÌÝÃãÇµ©", ""), 0, false) +  __xxxx_x_x__x_______x___("Ý", "_ìý\u009D\u00A0h¡d\r\u0017")){WidthRequest = 64d});
            ___xxx_x____x_xx_x____x_ = new __xx_xx_x___x__x_xxx__()
            {
                MarginLeft = _x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 4 : 0
            };
            ___xxx_x____x_xx_x____x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", ""), 0, false));
            ___xxx_x____x_xx_x____x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "\r'¼£¯Þ\u0008x±"), 0, false));
            ___xxx_x____x_xx_x____x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("sM_YO0e\u0013-\u0014\u0006\r\u001D\u0011æäåë±óÿøÈ", ""), 0, false));
            ___xxx_x____x_xx_x____x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "\u0018zvÖ\u008F²|Ií,X©\u0014TîÁ\u001D`"), 0, false));
            ___xxx_x____x_xx_x____x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("¢\u0092\u008Ei\u007F`5c]DV]-!64\u0015\u001BA?\u0013ðîà÷ÁËèÚÐ§¯£«", ""), 0, false));
            ___xxx_x____x_xx_x____x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", ""), 0, false));
            ___xxx_x____x_xx_x____x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("jZ6\"&/L(\u0004\u0003\u001FæäþÿÏÜÜ\u0098í¥¿ºª´\u0088º\u0087\u0095i", ""), 0, false));
            ___xxx_x____x_xx_x____x_.SelectionChanged += (_, _) =>
            {
                __xx_x_x_xx____x_xxxx_ = "";
                _xxx_xxx__xxx_x__x_xxxx = (_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.______xx_xxx_x_______)(___xxx_x____x_xx_x____x_.SelectedIndex + 1);
            };
            // Here the index is set after the handler is attached. If the programmatic change
            // raises SelectionChanged, the handler runs once during construction, clearing the
            // string field and storing enum value 1.
            ___xxx_x____x_xx_x____x_.SelectedIndex = 0;
            __xx__x__x__x_xx_xx_x__x.PackStart(___xxx_x____x_xx_x____x_, true);
            vLeft.PackStart(__xx__x__x__x_xx_xx_x__x);


            ___xxxx__xx___xx_xx_xx = new HBox();
            // This GetText call passes 150 as a string in its third argument instead of the bool
            // the other calls use. The note is indented 79 and word-wrapped at 220 wide so it sits
            // under the controls rather than the labels.
            Label noteLabel = new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "òs\u009D¦~"), 0, 150.ToString())) { MarginLeft = 79, Wrap = WrapMode.Word, WidthRequest = 220, MarginBottom = 2};
            ___xxxx__xx___xx_xx_xx.PackStart(noteLabel);
            vLeft.PackStart(___xxxx__xx___xx_xx_xx);
            _____xxx_xxx_xx_x_x__xx = new HBox();

            _____xxx_xxx_xx_x_x__xx.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", ""), 0, false) + __xxxx_x_x__x_______x___("\u001C", "")) { WidthRequest = 64 });
            _x__xxxx__xx_xxxxx___xxx = new ____x_x_____xxx_xx_xx___
            {
                PlaceholderText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("\u0090¬\u00A0¸¬\u0091Â²\u008Evhs\u007Fs@BGt %*\u00173\0$\0?éëëÁåÓÏ", ""), 0, false)
            };
            // Copies the entry text into the field on every edit. Other code reads the field
            // rather than the widget, so the field always holds the latest typed value.
            _x__xxxx__xx_xxxxx___xxx.Changed += delegate (object _, EventArgs _)
            {
                __xx_x_x_xx____x_xxxx_ = _x__xxxx__xx_xxxxx___xxx.Text;
            };
            if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
            {
                _x__xxxx__xx_xxxxx___xxx.MarginLeft = 7;
                _x__xxxx__xx_xxxxx___xxx.MarginRight = 7;
            }

            _x__xxxx__xx_xxxxx___xxx.KeyPressed += delegate (object _, KeyEventArgs _e)
            {
                if (_e.Key == Key.Return || _e.Key == Key.NumPadEnter)
                {
                    __xx_x____x_x__xx_xxx___ = true;
                    __x___x_x___xxx_xxxx__xx(_, _e);
                }
            };                  
            _____xxx_xxx_xx_x_x__xx.PackStart(_x__xxxx__xx_xxxxx___xxx, true);
           
            vLeft.PackStart(_____xxx_xxx_xx_x_x__xx);


            _xx_x___xx_xxxxxx_x_x_ = new HBox();
            _xx_x___xx_xxxxxx_x_x_.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("£\u009Dph|a2b^EY\\. 15\u0016\u001A#\u001E\u0004à", "vo\u001Bð"), 0, false)  + __xxxx_x_x__x_______x___("\u0087", "pkìôñ\u0015Dón")) { WidthRequest = 64 });
            __xx_xx__xxxx_xxx_xx_x_x = new ____x_x_____xxx_xx_xx___
            {
                PlaceholderText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("[ugqWX\u001D{5<.55\t\u000E\u001C\róÔçïùêÄ××", "\u0003S\u0007«ì"), 0, false)
            };
            // Same pattern as the entry above: each change overwrites a separate string field with
            // the current text.
            __xx_xx__xxxx_xxx_xx_x_x.Changed += delegate (object _, EventArgs _)
            {
                _x_x_xxx___xxx_xx__xx_x_ = __xx_xx__xxxx_xxx_xx_x_x.Text;
            };
            if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
            {
                __xx_xx__xxxx_xxx_xx_x_x.MarginLeft = 7;
                __xx_xx__xxxx_xxx_xx_x_x.MarginRight = 7;
            }

            // Adds 5 to the top margin of this entry on every platform, on top of the macOS-only
            // side margins set just before.
            __xx_xx__xxxx_xxx_xx_x_x.MarginTop = 5;
            // Enter handling matches the first entry: set the flag, then call the shared go
            // handler with this entry as sender.
            __xx_xx__xxxx_xxx_xx_x_x.KeyPressed += delegate (object _, KeyEventArgs _e)
            {
                if (_e.Key == Key.Return || _e.Key == Key.NumPadEnter)
                {
                    __xx_x____x_x__xx_xxx___ = true;
                    __x___x_x___xxx_xxxx__xx(_, _e);
                }
            };

            _xx_x___xx_xxxxxx_x_x_.PackStart(__xx_xx__xxxx_xxx_xx_x_x, true);
            vLeft.PackStart(_xx_x___xx_xxxxxx_x_x_);


            _xxx_x__x__x_x_xx__x__xx = new HBox();
            _xxx_x__x__x_x_xx__x__xx.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "ÓÜÈEüÌ©\u008Fè"), 0, false)+  __xxxx_x_x__x_______x___("¸", "`\t\u000E\u000BÃÒ'\u0003")) {WidthRequest = 64d });

            _x____x__x___x = new ___x__xxxx_x_x___xxx_xx_(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "Ñd\u001E\u000CE"), 0, false)) {WidthRequest = 64};
            _xxx_x__x__x_x_xx__x__xx.PackStart(_x____x__x___x, true);
            // The button in this row is wired to its own click handler, separate from the other
            // row buttons.
            _x____x__x___x.Clicked += _x_x__x_______x_x___;
            vLeft.PackStart(_xxx_x__x__x_x_xx__x__xx);

            ___xxx_x_xx____x_xx_xxx = new HBox();
            ___xxx_x_xx____x_xx_xxx.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "Þ®Á\tô\u0090"), 0, false) + __xxxx_x_x__x_______x___("G", "")){WidthRequest = 64d});
            _x_xxx__x___xx_x_xxx__xx = new ____x_x_____xxx_xx_xx___
            {
                PlaceholderText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("\u009D³\u00AD\u008B\u0099\u0086×Rmnd~Lb\\_/", "\u001C\u0084]ÑûÀ"), 0, false)
            };
            // A third string field tracks this entry. All three entries share one Enter-to-submit
            // behaviour.
            _x_xxx__x___xx_x_xxx__xx.Changed += delegate (object _, EventArgs _)
            {
                _xxx_xx_xx_x__xx_x____xx = _x_xxx__x___xx_x_xxx__xx.Text;
            };
            if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
            {
                _x_xxx__x___xx_x_xxx__xx.MarginLeft = 7;
                _x_xxx__x___xx_x_xxx__xx.MarginRight = 7;
            }

            _x_xxx__x___xx_x_xxx__xx.KeyPressed += delegate (object _, KeyEventArgs _e)
            {
                if (_e.Key == Key.Return || _e.Key == Key.NumPadEnter)
                {
                    __xx_x____x_x__xx_xxx___ = true;
                    __x___x_x___xxx_xxxx__xx(_, _e);
                }
            };

            ___xxx_x_xx____x_xx_xxx.PackStart(_x_xxx__x___xx_x_xxx__xx, true);      
            vLeft.PackStart(___xxx_x_xx____x_xx_xxx);

         
            __xx__xx_x_x__xxx_x_xx_x = new HBox(){  MarginTop = 4 };
            __xx__xx_x_x__xxx_x_xx_x.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("©fz~jk\u0008lWX':#", ">q^íÆG1¨\u001B\u0012:¦"), 0, false) +  __xxxx_x_x__x_______x___("b", ")\u008BºèÊt$×\u000E:~\u0087§")) { WidthRequest = 64d });
            ________x__x_x_xx___x_x = new __xx_xx_x___x__x_xxx__() { WidthRequest = 64d };

            if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
            {
                ________x__x_x_xx___x_x.MarginLeft = 4;
                ________x__x_x_xx___x_x.MarginRight = 4;
            }
            ________x__x_x_xx___x_x.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("\u001A*&2\u0016\u001F\\+å÷áçèâÉÒÝÌµ\u0099\u00AD«\u0087", "@$)ºA\u0081|H&¬UÏoh"), 0, false));
            ________x__x_x_xx___x_x.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", ""), 1, false));
            ________x__x_x_xx___x_x.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("\u0092¢¾º®\u0097Ä£\u009Dph|a]@ITKL\u00124$>", "i?\u009C{"), 2, false));
            __xx__xx_x_x__xxx_x_xx_x.PackStart(________x__x_x_xx___x_x, true);
            ________x__x_x_xx___x_x.SelectedIndex = 0;
            vLeft.PackStart(__xx__xx_x_x__xxx_x_xx_x);

            ________x__x_x_xx___x_x.SelectionChanged += (_, _) =>
            {
                // Three items map to enum values 1 through 3. For example, index 1 stores 2.
                __xx___xx_x_xxxxx_x_xx = (_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx__xx_xxxxx_____x__x)(________x__x_x_xx___x_x.SelectedIndex + 1);
            };

            HBox boo = new();

            _xxx________xxx_xx__x_x_ = new __xx_xx_x___x__x_xxx__()
            {
                MarginLeft = _x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 4 : 0
            };
            _xxx________xxx_xx__x_x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "yíÇ#\u0099´YåíÂ"), 0, false));
            _xxx________xxx_xx__x_x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", "\u0001K¯1ylÔ\u0016"), 0, false));
            _xxx________xxx_xx__x_x_.Items.Add(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", ""), 0, false));
            _xxx________xxx_xx__x_x_.WidthRequest = 145;
            // Reverse of the usual mapping: the enum field's current value minus one becomes the
            // index. A stored value of 2 selects index 1. The field is expected to hold 1, 2 or 3
            // so the index lands on one of the three items just added.
            _xxx________xxx_xx__x_x_.SelectedIndex = (int)_xx_x____xxxxxx_________ - 1;
            _xxx________xxx_xx__x_x_.SelectionChanged += (_, _) =>
            {
                __x_x___x_xxxxxxx_xx_x_x = (_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__)(_xxx________xxx_xx__x_x_.SelectedIndex + 1);
            };
            boo.PackStart(new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("", ""), 0, false) + __xxxx_x_x__x_______x___("\u0014", "_D~\u000C\u0002?Íjj")) { WidthRequest = 64 });
            boo.PackStart(_xxx________xxx_xx__x_x_);
            // Square button at least 24 by 24, vertically centred in the row. Its boolean property
            // starts as false here.
            _x_x__xx__x__x__xxxxxx__ goButton =  new _x_x__xx__x__x__xxxxxx__(__xxxx_x_x__x_______x___("ì×£\u008F¦º\u008B\u0087Þ³\u009Buf`tR\u0007yZ_\") t#\u001A\0\u0001\u000EáùÆöÏËÌÔÎí\u0098´´°\u0087\u0089Ú\u008Bmm", "(¹ogDØ[")) { __x_x___xxxx_xxxxx___xx_ = false, VerticalPlacement = WidgetPlacement.Center, MarginLeft = 5, MinWidth = 24, MinHeight = 24 };
            if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
            {
                goButton.MarginTop = 4;
                goButton.MarginBottom = 4;
            }

            // The same handler is reached from this click and from Enter in the three text
            // entries.
            goButton._xx_xxxxxxx_x__xxx__ += __x___x_x___xxx_xxxx__xx;
            boo.PackStart(goButton);

            // Second square button in the same row. It sets an extra boolean property to true,
            // which the go button does not set.
            __x__xxx_x__xx_x__x_x = new _x_x__xx__x__x__xxxxxx__(__xxxx_x_x__x_______x___("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s'\u0004\u001F\u0014áéê×é×ÞÞÖ\u0091§®\u00A0²\u008D\u0087\u0083Ù\u008Ehj", "ø¬e°ß \rÉÞ0\u0095R")) { __x_x___xxxx_xxxxx___xx_ = false, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24, ____x__xx_xxxxxx__x_xx_x =true };
            if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
            {
                __x__xxx_x__xx_x__x_x.MarginTop = 4;
                __x__xxx_x__xx_x__x_x.MarginBottom = 4;
            }

            __x__xxx_x__xx_x__x_x._xx_xxxxxxx_x__xxx__ += delegate (object _, EventArgs _)
            {
                // The menu is built by a static method that receives the button, so the menu is
                // created fresh on each click.
                Menu campouts = ___xxxxx_xx___x_x____x_x.___________x_x_x_xxxx___(__x__xxx_x__xx_x__x_x);
                // On Windows only, the button's boolean property is set to true while the menu is
                // open and reset in the Closed handler. On other platforms the property stays
                // false after a click.
                if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
                {
                    __x__xxx_x__xx_x__x_x.__x_x___xxxx_xxxxx___xx_ = true;
                    campouts.Closed += delegate (object camp_, EventArgs wigle)
                    {
                        __x__xxx_x__xx_x__x_x.__x_x___xxxx_xxxxx___xx_ = false;
                    };
                }
            };


            boo.PackStart(__x__xxx_x__xx_x__x_x);


            vLeft.PackStart(boo);

            _x____x_____x__x__x = new VBox()
            {
                Spacing = 0,
                BackgroundColor = __xx__xx__xxx_xxxxxxxx_,
            };

            // Vertical scrolling only, because horizontal scrolling is disabled by policy.
            __xx___x_x_xx__x___xxxx_ = new __x__xxx__xxxx___xxx_x_()
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                Content = _x____x_____x__x__x
            };

            __xx___x_x_xx__x___xxxx_.VisibleRectChanged += delegate (object _, EventArgs _)
            {
                RectangleF visibleRect = __xx___x_x_xx__x___xxxx_.VisibleRect;
                // The handler does nothing when the visible height is zero, or when the count does
                // not exceed the threshold field. In those cases no row index is computed and no
                // refresh happens.
                if (visibleRect.Height > 0 && __x_x_x_x__xxx___xx_xxx_ > ___x_x_xx__xxx_x___xxxx_)
                {
                    // The cast applies to Top before the integer division by the row-height field.
                    // For example, Top 250.7 becomes 250, and 250 / 25 gives row 10. A row height
                    // of 0 would throw DivideByZeroException here.
                    __x_xxxxx_______xx_xx_x_ = (int)visibleRect.Top / _x_xxx_xxxx_x_______xxxx;
                    _x__xxx____x_xx_x_xxxxxx();
                }
            };

            PackStart(__xx___x_x_xx__x___xxxx_, true);

            HBox hBottom = new();
            PackStart(hBottom, false);
            hBottom.MarginLeft = 4;
            hBottom.MarginRight = 4;
            // The label text is built once from the count field's value at this point, followed by
            // two pieces of text. Nothing in this method updates it later.
            _x_____xxxxx_x_x_x_xx_x_ = new __x_xx_x_x__xxxxxxxx___x($"{__x_x_x_x__xxx___xx_xxx_}" + __xxxx_x_x__x_______x___("6", "\u0007ÔÂwÝPV\u0092m§Ï[8-") + _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("ÔèäôÐÝ\u009EåÛµ£¡®", "-x\u0089W\u0086U"), 0, false));
            hBottom.PackStart(_x_____xxxxx_x_x_x_xx_x_);


            // When the static flag is false, the scroll view and bottom bar are hidden rather than
            // removed. An extra row with a 40-pixel top margin is appended below them.
            if (!___xxxx_x_x_xx__x_____x.__x_x____x_x__x__xxxxxx_)
            {
                __xx___x_x_xx__x___xxxx_.Visible = false;
                hBottom.Visible = false;
                HBox dbito = new HBox() { MarginLeft = 5, MarginTop = 40 };
                PackStart(dbito);
                Xwt.Label infoLabel = new __x_xx_x_x__xxxxxxxx___x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__xxxx_x_x__x_______x___("ÓîÆÏôÜÖ²¤»µÌ»\u0095\u0087\u0091tygRLyBX", "\u008F[\u000B\u009F8vmã"), 0, false)) { MarginBottom = 2 };
                dbito.PackStart(infoLabel);
                // The flat button shows an image fetched through the static Images member and does
                // not stretch vertically.
                _xx_xxxxx_xx_xx_xxxx___x linkButton = new _xx_xxxxx_xx_xx_xxxx___x(___xxxx_x_x_xx__x_____x.Images._______x__xx____xx____x(__xxxx_x_x__x_______x___("", "h^ár\u0013\u0087QÒ")), ButtonStyle.Flat) { ExpandVertical = false };
                linkButton._xx_xxxxxxx_x__xxx__ += delegate (object _e, EventArgs _f)
                {
                   // Clicking calls the static method with null and false as its arguments.
                   ___xxxx_x_x_xx__x_____x._xx_xxxxxx_xxxxxx_x_x_x(null, false);
                };
                dbito.PackStart(linkButton);
            }
            
            // Runs last, after every field above has been assigned and every widget packed.
            __xxxx___xx_x___x_x__xx();
        }
    }
}
