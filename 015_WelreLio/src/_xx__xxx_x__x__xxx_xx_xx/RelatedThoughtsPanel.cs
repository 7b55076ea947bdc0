using System;
using WelreLio._x__x_xx__xxx_x_xx___._x___xxxxxxx_xx_x_x___;
using WelreLio._x_xxx__xx______x__xxx_;
using WelreLio._x_xxxx__xx_x__xxxxxx_;
using WelreLio.Core.Extra;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class RelatedThoughtsPanel
    {
        void ___xx_xx__x__xxx_xx__x_()
        {
            this.BackgroundColor = _x__x_xx__xxx_x_xx___._x_x__xxx__x___x___xx__;

            this.Spacing = 2;

            var top = new HBox { MarginLeft = 5, MarginRight = 5, MarginTop = ____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 0 : 5, MarginBottom = ____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 0 : 5 };
            this.PackStart(top, false);

            var topper = new VBox { Spacing = ____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 0 : 5 };
            top.PackStart(topper, true);

            var row1 = new HBox();
            row1.Spacing = 5;
            row1.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 0, false) + __x___xx_xxxxxx_xxxxx_x_("w", "ô¹\u0087\u0017Àì")) { WidthRequest = 64 });
            ____xx__xxxxxx_____x_x_ = new _x_x_xxxx___xxx__x_xxxx();
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
                ____xx__xxxxxx_____x_x_.MarginLeft = 8;
            ____xx__xxxxxx_____x_x_.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 0, false));
            ____xx__xxxxxx_____x_x_.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "\nÊ\u008A\u001C®ïR"), 1, false));
            ____xx__xxxxxx_____x_x_.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("7\t\u0003\u0015óü¡ÄøÔÄÀÍ\u0094¾¾°¯", "A\u009F«Øñ:O®lô"), 2, false));
            ____xx__xxxxxx_____x_x_.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "/)\u0004v+\u0091ú"), 3, false));
            ____xx__xxxxxx_____x_x_.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("\u0099·©\u008F\u0095\u009AÛ®a{}kTsWEY0", ""), 4, false));
            ____xx__xxxxxx_____x_x_.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("\u0095«¥³\u0091\u009EßªewaghwSA]L", "\u00972í\u0010+;yÑß²"), 5, false));
            ____xx__xxxxxx_____x_x_.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("k%7!'(M8\u0014\u0008\u0010ôùÀâÒÌÃ", ""), 6, false));
            ____xx__xxxxxx_____x_x_.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 7, false));
            row1.PackStart(____xx__xxxxxx_____x_x_);

            ____xx__xxxxxx_____x_x_.SelectedIndex = 0;
            ____xx__xxxxxx_____x_x_.SelectionChanged += delegate {
                __xx_x___x_xx__xx_____ = (_xxx____x_xx_xx___x__xxx._x___x___x___xx__x__xx__)(____xx__xxxxxx_____x_x_.SelectedIndex + 1);
            };

            Button actionButton = new __xxx_____x___x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("&\u001Eòæâã°÷ÉÀßµ", ""), 0, false));
            row1.PackStart(actionButton);
            actionButton.Clicked += _xxx___x__x_x_xxxxx_x___;
            topper.PackStart(row1);

            ____x__x___x__xxx_x____x = new HBox();
            ____x__x___x__xxx_x____x.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("C}oI_@\u0015\u00160 2-", ""), 0, false) + __x___xx_xxxxxx_xxxxx_x_("¢", "\u0095·rØb÷9ÏàY")) { WidthRequest = 64 });
            __x__xx_x_x___x___x_x = new __xxx_____x___x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_(")çùÿåê\u008BíßÖ", "\u0003Ëu7~l×\u001C"), 0, false)) { WidthRequest = 64 };
            ____x__x___x__xxx_x____x.PackStart(__x__xx_x_x___x___x_x, true);
            __x__xx_x_x___x___x_x.Clicked += _xxxx_x_xxx_x__xxxxxxx;
            topper.PackStart(____x__x___x__xxx_x____x);

            _xx_x_xx_xx__xxx_xx__x__ = new HBox();
            _xx_x_xx_xx__xxx_xx__x__.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "÷\u000C<\u000FÉ«©"), 0, false) + __x___xx_xxxxxx_xxxxx_x_("f", "m\u001C.¤±R\u0003A5Õ]ÎY")) { WidthRequest = 64 });
            ______x_x__xxx_x_x___xx_ = new __xxx_____x___x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("*\u001Aöâæï\u008CèÜÛ", "L\u009BY7ÇËH¼\u007F#"), 0, false)) { WidthRequest = 64 };
            _xx_x_xx_xx__xxx_xx__x__.PackStart(______x_x__xxx_x_x___xx_, true);
            ______x_x__xxx_x_x___xx_.Clicked += _x__xx___x____x_x_x_x_;
            topper.PackStart(_xx_x_xx_xx__xxx_xx__x__);

            __xx__xxxx____x_xxxxx_xx = new HBox();
            __xx__xxxx____x_xxxxx_xx.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 0, false) + __x___xx_xxxxxx_xxxxx_x_("\u0011", "")) { WidthRequest = 64 });
            _x____xxx_xx_xxx___xxx__ = new _x_x_xxxx___xxx__x_xxxx();
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
                _x____xxx_xx_xxx___xxx__.MarginLeft = 4;
            _x____xxx_xx_xxx___xxx__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "c\u0015rª\u0081CÀ¯"), 0, false));
            _x____xxx_xx_xxx___xxx__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "Un\u0004Òäô_\u0090B^"), 0, false));
            _x____xxx_xx_xxx___xxx__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "Í_R?\u007FÙ/"), 0, false));
            _x____xxx_xx_xxx___xxx__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("bRN*>'t \u001C\u001B\u0017\u001Eìæ÷÷ÔÔ\u0080ûÓ·¯¢", "ø\u0084eMÔÍ"), 0, false));
            _x____xxx_xx_xxx___xxx__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_(",àüüèÕ\u0086îÂÉ¥¨º´\u0085\u0089\u009A\u0086ÒMef|RIOYz,&5=-\u0015", ""), 0, false));
            _x____xxx_xx_xxx___xxx__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("\u009Bµ§±\u0097\u0098Ý»v}qtvHI]N2f\n.)\u0001\u0019\u001C\u0018ìÁáùøÆØÂ", ""), 0, false));
            _x____xxx_xx_xxx___xxx__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("½\u0093\u008Dj~g4`\\[W^,&77\u0014\u0014@%\u001D÷ââÌðòßÝÖ", ""), 0, false));
            _x____xxx_xx_xxx___xxx__.SelectionChanged += delegate {
                _x_____x_xxxxx_x_x__x_x_ = "";
                __xxx__xxxxx_xxxxxxxxx_x = (_xxx____x_xx_xx___x__xxx.__xxx_xx__x____xx__x_x)(_x____xxx_xx_xxx___xxx__.SelectedIndex + 1);
            };
            _x____xxx_xx_xxx___xxx__.SelectedIndex = 0;
            __xx__xxxx____x_xxxxx_xx.PackStart(_x____xxx_xx_xxx___xxx__, true);
            topper.PackStart(__xx__xxxx____x_xxxxx_xx);

            __x_xxx___x____xx_x_x__ = new HBox();
            var hintLabel = new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("^vjNZ[\u0018|0?3:\u0008\n\u000B\u001B\u0008ðÚðì÷ÕùÛï°\u00A0½\u0092¦\u0095\u0080\u0092\u0094c}yxp", "\u001EËo²À\n"), 0, new string[] { 150.ToString() })) { MarginLeft = 79, Wrap = WrapMode.Word, WidthRequest = 220, MarginBottom = 2 };
            __x_xxx___x____xx_x_x__.PackStart(hintLabel);
            topper.PackStart(__x_xxx___x____xx_x_x__);
            
            _x_xx_x__xxxxxxx_x_x_xx = new HBox();
            _x_xx_x__xxxxxxx_x_x_xx.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("7\t\u0003\u0015óü¡×éÐÊÑÑ\u00AD¢\u00A0¡¯\u00AD\u008B\u009C\u009D", "V\u0092\u0085ö\u0088¥2O¦Ùe\r\u0086@DñÂ"), 0, false) + __x___xx_xxxxxx_xxxxx_x_("-", "Æ/ÑO\u0004")) { WidthRequest = 64 });
            _x_x_x__x__xxx__xxxx_xx_ = new _xxx__x___xxxx__x_xxx_x() {
                PlaceholderText = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("7\t\u0003\u0015óü¡×éÐÊÑÑ\u00AD¢\u00A0¡\u0092\u0082\u0087\u0094¹ncAgZJFTlF6(", ""), 0, false)
            };
            _x_x_x__x__xxx__xxxx_xx_.Changed += delegate {
                _x_____x_xxxxx_x_x__x_x_ = _x_x_x__x__xxx__xxxx_xx_.Text;
            };
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                _x_x_x__x__xxx__xxxx_xx_.MarginLeft = 7;
                _x_x_x__x__xxx__xxxx_xx_.MarginRight = 7;
            }
            _x_x_x__x__xxx__xxxx_xx_.KeyPressed += (object sender, KeyEventArgs e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    __xxx__x__xxx_x__xxxxx = true;
                    __xx______xx___x__x__(sender, e);
                }
            };
            _x_xx_x__xxxxxxx_x_x_xx.PackStart(_x_x_x__x__xxx__xxxx_xx_, true);

            topper.PackStart(_x_xx_x__xxxxxxx_x_x_xx);

            _xxxxx___x_x__x__x_____ = new HBox();
            _xxxxx___x_x__x__x_____.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("\u0096®¢¶\u0092\u0093À´\u0088pjqqMB@AO\u0010#+=", "\u0008ùâß\u000FØâ5>"), 0, false) + __x___xx_xxxxxx_xxxxx_x_("\u0019", "¡Ô/}1/å»")) { WidthRequest = 64 });
            _xx_x__x_xx_x_x__xxxxx_x = new _xxx__x___xxxx__x_xxx_x() {
                PlaceholderText = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("ØôèðÔÙ\u009Aú¶½±´¶\u0088\u0089\u009D\u008EqZym{lBUU", "I¹$c\\åo%>x"), 0, false)
            };
            _xx_x__x_xx_x_x__xxxxx_x.Changed += delegate {
                _xx_x__xx___xxx____x____ = _xx_x__x_xx_x_x__xxxxx_x.Text;
            };
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                _xx_x__x_xx_x_x__xxxxx_x.MarginLeft = 7;
                _xx_x__x_xx_x_x__xxxxx_x.MarginRight = 7;
            }
            _xx_x__x_xx_x_x__xxxxx_x.MarginTop = 5;
            _xx_x__x_xx_x_x__xxxxx_x.KeyPressed += (object sender, KeyEventArgs e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    __xxx__x__xxx_x__xxxxx = true;
                    __xx______xx___x__x__(sender, e);
                }
            };
            _xxxxx___x_x__x__x_____.PackStart(_xx_x__x_xx_x_x__xxxxx_x, true);

            topper.PackStart(_xxxxx___x_x__x__x_____);

            ______x_xxxx_x_xx_xxx = new HBox();
            ______x_xxxx_x_xx_xxx.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "~\u0094úÀ»_ \u0007w["), 0, false) + __x___xx_xxxxxx_xxxxx_x_("Ù", "-Ò\u0003àu¦")) { WidthRequest = 64 });
            ____xx_xx_xx_xxxxxx___x_ = new __xxx_____x___x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("BrnJ^G\u0014\0$#", "x2«¹Ý\u001Fà¸ "), 0, false)) { WidthRequest = 64 };
            ______x_xxxx_x_xx_xxx.PackStart(____xx_xx_xx_xxxxxx___x_, true);
            ____xx_xx_xx_xxxxxx___x_.Clicked += ___x_x__xx___xx___xx_x_x;
            topper.PackStart(______x_xxxx_x_xx_xxx);

            _x_____xx________xx__xxx = new HBox();
            _x_____xx________xx__xxx.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("jZ6\"&/L:\u0015\u0016\u000Cæä", "Ê\u008Eøå!c\u0010hß"), 0, false) + __x___xx_xxxxxx_xxxxx_x_("\u00A0", "\u0007Ä)¥pÖ")) { WidthRequest = 64 });
            __x_x__x______xxx__x__xx = new _xxx__x___xxxx__x_xxx_x() {
                PlaceholderText = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 0, false)
            };
            __x_x__x______xxx__x__xx.Changed += delegate {
                _x__x______xx____xxxxx = __x_x__x______xxx__x__xx.Text;
            };
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                __x_x__x______xxx__x__xx.MarginLeft = 7;
                __x_x__x______xxx__x__xx.MarginRight = 7;
            }
            __x_x__x______xxx__x__xx.KeyPressed += (object sender, KeyEventArgs e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    __xxx__x__xxx_x__xxxxx = true;
                    __xx______xx___x__x__(sender, e);
                }
            };
            _x_____xx________xx__xxx.PackStart(__x_x__x______xxx__x__xx, true);

            topper.PackStart(_x_____xx________xx__xxx);

            _xx_x_________x_xxxxxx__ = new HBox { MarginTop = 4 };
            _xx_x_________x_xxxxxx__.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("\u009Bµ§±\u0097\u0098Ý»ajudm", ""), 0, false) + __x___xx_xxxxxx_xxxxx_x_("Æ", "i\u000E¢âÞÅ¯")) { WidthRequest = 64 });
            _x_x_____x___xxxx___x__ = new _x_x_xxxx___xxx__x_xxxx() { WidthRequest = 64 };
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                _x_x_____x___xxxx___x__.MarginLeft = 4;
                _x_x_____x___xxxx___x__.MarginRight = 4;
            }
            _x_x_____x___xxxx___x__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("ÀüÐÈÜÁ\u0092\u0091¯¡·\u00AD\u0092¬\u0097\u0098fybLfVH", "9½Ý½\u0080E^¢"), 0, false));
            _x_x_____x___xxxx___x__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 1, false));
            _x_x_____x___xxxx___x__.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("\u0014($4\u0010\u001D^%\u001BõãáîàËÌÓÎ·\u009F«©\u0085", ""), 2, false));
            _xx_x_________x_xxxxxx__.PackStart(_x_x_____x___xxxx___x__, true);
            _x_x_____x___xxxx___x__.SelectedIndex = 0;
            topper.PackStart(_xx_x_________x_xxxxxx__);
            _x_x_____x___xxxx___x__.SelectionChanged += delegate {
                __x_____x__xx_xxxxx___ = (_xxx____x_xx_xx___x__xxx._x_xxxxx_x_x_xxxxx)(_x_x_____x___xxxx___x__.SelectedIndex + 1);
            };


            var periodRow = new HBox();          
            _xxxxxxx__xxxx__xx__xx_x = new _x_x_xxxx___xxx__x_xxxx();
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
                _xxxxxxx__xxxx__xx__xx_x.MarginLeft = 4;
            _xxxxxxx__xxxx__xx__xx_x.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("½\u0093\u008Dj~g4oIBS", "\u0013g3B"), 0, false));
            _xxxxxxx__xxxx__xx__xx_x.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("MC][I6g\u00146*\0!\u001C\u001Eèîæóù", "\u0087\u0088NÀ^¼[<MÔh\u0095[z"), 0, false));
            _xxxxxxx__xxxx__xx__xx_x.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("·\u0089\u0083\u0095p}>VjQMPR,-!\".7\u0002\u0008\u001CÓèüá", ""), 0, false));
            _xxxxxxx__xxxx__xx__xx_x.WidthRequest = 145;
            _xxxxxxx__xxxx__xx__xx_x.SelectedIndex = (int)___x_xx__x_x_x_xx_x___ - 1;
                        
                    _xxxxxxx__xxxx__xx__xx_x.SelectionChanged += delegate {
                        __xxxx_xx_____xxxxx_x_ = (_xxx____x_xx_xx___x__xxx.____x_x__x_xxx_xxxxx__)(_xxxxxxx__xxxx__xx__xx_x.SelectedIndex + 1);
                    };
            periodRow.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "B\u008AÒ2\u0094Æ\""), 0, false) + __x___xx_xxxxxx_xxxxx_x_("1", "õYShQ9«gaq")) { WidthRequest = 64 });
            periodRow.PackStart(_xxxxxxx__xxxx__xx__xx_x);
            var runButton = new _x___xxx____xxxx__x_x__x(__x___xx_xxxxxx_xxxxx_x_("ËÎÈöÉ£\u00A0¾ù\u009A\u0080\u009F\u0098\u008Emy>^sDKVIo\n=9*\u0017\u000E\0-ïèâ÷ýÑ\u0084ãÝÓ©¬°õ\u0092\u0087\u0097", "}ßUì\u001F`\u008A*Ý°"), null) {
                ___x______xxxx_xx_xxx_ = false,
                MarginLeft = 5,
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24,
            };

            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                runButton.MarginTop = 4;
                runButton.MarginBottom = 4;
            }
            runButton._xx__xxxx_xxx_x_xxxx__x += __xx______xx___x__x__;
            periodRow.PackStart(runButton);

            __xx_x_xxxx__xxx_____x_ = new _x___xxx____xxxx__x_x__x(__x___xx_xxxxxx_xxxxx_x_("", "\u0082¾\u000Eq±îi3"), null) {
                ___x______xxxx_xx_xxx_ = false,              
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24,
                _x_xx___x_x_____xx_x_x__ = true
            };
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                __xx_x_xxxx__xxx_____x_.MarginTop = 4;
                __xx_x_xxxx__xxx_____x_.MarginBottom = 4;
            }
            __xx_x_xxxx__xxx_____x_._xx__xxxx_xxx_x_xxxx__x += delegate
            {
                var m = _xx_xxxx_x_xxxxxxx___x._xx_x_xx_x__x_xxxxxx__xx(__xx_x_xxxx__xxx_____x_);
                if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows)
                {
                    __xx_x_xxxx__xxx_____x_.___x______xxxx_xx_xxx_ = true;
                    m.Closed += delegate
                    {
                        __xx_x_xxxx__xxx_____x_.___x______xxxx_xx_xxx_ = false;
                    };
                }                                
            };
            periodRow.PackStart(__xx_x_xxxx__xxx_____x_);
            topper.PackStart(periodRow);

            _x___x__x_xxxxx__x__x_x_ = new VBox { Spacing = 0, BackgroundColor = ___x_xxx_xx_x___x__xx_xx };

            _______x__xxx_x_______ = new _xx_xx_xxx_xxx___xxx__x_() { HorizontalScrollPolicy = ScrollPolicy.Never, Content = _x___x__x_xxxxx__x__x_x_ };
            _______x__xxx_x_______.VisibleRectChanged += delegate {
                var rect = _______x__xxx_x_______.VisibleRect;
                if (rect.Height > 0 && _x____xx__xx_xxx_x_xxx_ > _x___x___xx___xx____xx__) {
                    __x_xxxx_xxx__x____xx_xx = (int)rect.Top / _xx_x___x_xxx__xxxxx____;
                    _x_x_x__xxx__x_xx_xx_x_x();
                }
            };
            this.PackStart(_______x__xxx_x_______, true);



            Xwt.HBox display = new Xwt.HBox();
            this.PackStart(display, false);
            display.MarginLeft = 4;
            display.MarginRight = 4;
            __x__xx_x_x___xxxx_x__x = new _xxx__xxx__x_xx_xx_x(_x____xx__xx_xxx_x_xxx_.ToString() +
                                                              __x___xx_xxxxxx_xxxxx_x_("¤", "6¸\u0019|'è´à¬") +
                                                              ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("\u00184(0\u0014\u0019Z)çùÿåê", "ÏK\u0008'G\u001DÞ 3"), 0, false));
            display.PackStart(__x__xx_x_x___xxxx_x__x);
            
            var doProgressSync = __x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______;

            if (! doProgressSync){
                _______x__xxx_x_______.Visible = false;
                display.Visible = false;

                var controls = new Xwt.HBox { MarginLeft = 5, MarginTop = 40 };
                this.PackStart(controls);

                var lb = new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 0, false));
                lb.MarginBottom = 2;
                controls.PackStart(lb);

                _xx_x_x_x_____x_xxxx__x_ upgradeButton = new _xx_x_x_x_____x_xxxx__x_(__x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___x___xx_xx_xxxxxx__xxx(__x___xx_xxxxxx_xxxxx_x_("gR$\n=74\nE6\u001Cóìúúì\u008DãÜÙØ£¾ú\u008B\u0090\u0086Þ\u0087\u0090a", "_Á¦k\u008Fzñ")), ButtonStyle.Flat);
                upgradeButton.ExpandVertical = false;
                upgradeButton._xx__xxxx_xxx_x_xxxx__x += (object sender, EventArgs e) => {
                     __x____x__x_xx_xxxx_xxx._x_xxx_xxxx_x__x_x_____(null, false);
                };
                controls.PackStart(upgradeButton);
            }
            __xx_x_x__x__xxx_x_____x();
        }
    }
}
