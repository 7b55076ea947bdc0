using System;
using System.Threading.Tasks;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio.garvabex;
using WelreLio.___xx__xxx____xx_xxx___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x {

    public class BrainTile : Canvas {

        public const int _x__x__x_xx_x_x_______xx = 256;

        public const int _xx_xx_x_x___xxxx = 20;

        private __xx_xx_xx____x_x_xxxx_           _brain;

        private _x__x__x_x__xxxx_x___x__._x____xxxx__xx_____xxxxx _colorInfo;

        private bool                              _option;

        public Action<__xx_xx_xx____x_x_xxxx_>    __x___x___xx__xx_xxxx__;

        private Rectangle                         _syncIconBounds;

        private Rectangle                         _shareIconBounds;

        private Rectangle                         _menuIconBounds;

        private ColorDot                          _colorDot;

        private ImageView                         _syncIcon;

        private ImageView                         _shareIcon;

        public static __xx_xx_xx____x_x_xxxx_     _xx____xx_x_x__xx___xx { get; set; }

        public Guid                               _xxx____xxxxxxxx__xxx {
            get {
                return _brain._xx_x___xxxx________xx__;
            }
        }

        public Guid                               ____x_xxxxxx_x_xxx__xxx {
            get {
                return _brain._x___xxx__x___xxx__xx_;
            }
        }

        private ImageView                         _thumbnail = new ImageView();

        public BrainTile(__xx_xx_xx____x_x_xxxx_ brain, bool option) {
            _brain = brain;
            _option = option;
            this.LoadThumbnail();
            ThumbnailCard card = new ThumbnailCard(_thumbnail, brain.__x___________xxx_xx_x__, option);
            if (!brain.__x___x__xxx__xxx_x_x_) {
                card.Opacity = 0.25;
            }
            this.AddChild(card, 0, 0);
            _thumbnail.WidthRequest = _thumbnail.HeightRequest = _x__x__x_xx_x_x_______xx;
            _thumbnail.VerticalPlacement = WidgetPlacement.Center;
            _syncIcon = new ImageView();
            _shareIcon = new ImageView();
            _colorDot = new ColorDot();
            UpdateStatusIcons();
            var menuIcon = new ImageView(__xxx__xxxxxx_xx_x_xxx._x_xx_x___x___x__xxx_xx_(Unscramble("", "Ì\u0084\u0088o%Ð"), false));
            var iconBounds = new Rectangle() { Left = _x__x__x_xx_x_x_______xx - 24 * 3, Top = _x__x__x_xx_x_x_______xx - 24, Height = _xx_xx_x_x___xxxx - 6, Width = _xx_xx_x_x___xxxx - 6 };
            AddChild(_shareIcon, iconBounds);
            _shareIconBounds = iconBounds;

            iconBounds.Left += 24;
            AddChild(_syncIcon, iconBounds);
            _syncIconBounds = iconBounds;

            iconBounds.Left += 24;
            AddChild(menuIcon, iconBounds);
            _menuIconBounds = iconBounds;

            iconBounds.Left = 10;
            iconBounds.Top = 221;
            iconBounds.Width = 25;
            iconBounds.Height = 25;
            AddChild(_colorDot, iconBounds);
            if (_x________xxxx_x_x_x__x.IsWindows) {
                card.Overlay.ButtonPressed += OnButtonPressed;
            }
            this.ButtonPressed += OnButtonPressed;
            WidthRequest = 256;
            Margin = _xx_xx_x_x___xxxx;
        }

        public void __xx_x_x___x_____xxx___x(__xx_xx_xx____x_x_xxxx_ brain) {
            _brain = brain;
            UpdateStatusIcons();
        }

        private void UpdateStatusIcons() {
            if (_brain.__x_x_____xxxxx__x__x_xx == __x_x_xxxxx___xxxx_xx_xx.___x_x___xx___xxxx_x_) {
                _syncIcon.Image = Image.FromResource(Unscramble("žqå\u0087\u00ad", "\u008CÚ)Ìí;Ó#þ"));
                _syncIcon.TooltipText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble(" \u0011\u0008ñè÷ò°çÞÒÓ¯\u009B»·©\u0091\u0098Ü«de`bx", "ÚÚ¬P´Éù"), 0, false);
            } else if (_brain.__x_x_____xxxxx__x__x_xx == __x_x_xxxxx___xxxx_xx_xx.________x__x___x____x___xxx) {
                _syncIcon.Image = Image.FromResource(Unscramble("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ùÚß¢©\u00A0ô£\u009A\u008E\u009F\u0093VxrnT[\u0001eD*(7=N\u0017\0\u0012", "`Z¹Ä\u009B±o"));
                _syncIcon.TooltipText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("\r\"=&=\u0004\u000F_:\rçäúÈÖÈÄÂÍë\u009Fª´\u0082\u008D\u008B", "\u009E¶ŸM\u0098\u0083²ìO"), 0, false);
            } else if (_brain.__x_x_____xxxxx__x__x_xx == __x_x_xxxxx___xxxx_xx_xx.______x___xxxx_x_xx__x) {
                _syncIcon.Image = Image.FromResource(Unscramble("µÜÄËÜ¬×", "M×pB\u0011w"));
                _syncIcon.TooltipText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("³c~gzEL\u001EuL$%=\t\u0015\t\u001B\u0003\u000EªÇýúÁË", ";ON&ßÈ\u0084"), 0, false);
            }
            if (_brain.__xx___xx_x___x_xx___xxx == _x____x___x__x__xx_xx__.___xx_x_xxxx_x_xxxxx_xxx.________x_x_xxxxx__x || _brain.__xx___xx_x___x_xx___xxx == _x____x___x__x__xx_xx__.___xx_x_xxxx_x_xxxxx_xxx.__x_x___x___xxx_xx__) {
                _shareIcon.Image = Image.FromResource(Unscramble("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0094¯\u0085\u0082\u009Cªui{cn\n~\\U)4:08M\u001A\u001F\u001F", "£Ç£ã±ãø±÷"));
                _shareIcon.TooltipText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("õÚµ¾µ¼\u0087Ç²\u0085\u009FocBrQ@R^R,8*t4\u0006\u0003\u001F\u000Eðîö", "¬º×yô\u0003\u0011za%Ü\u001B@"), 0, false);
            } else if (_brain.__xx___xx_x___x_xx___xxx == _x____x___x__x__xx_xx__.___xx_x_xxxx_x_xxxxx_xxx.__xx_xxxx_x___x_xx_xx) {
                _shareIcon.Image = Image.FromResource(Unscramble("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u0015,\u0004\u0005\u001D)õéûãî\u008AûÇÛ¬®\u00ADû¬\u008D\u008D", "\u0013S\u000C<úýJ¾ã"));
                _shareIcon.TooltipText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("°`\u007F`{FM\u0001tO%\"<\u000F\t\u0014\u0007\u0017\u0015ïãåá±öØÖ×«ª", "§¢Àò\u009E2>u»"), 0, false);
            } else if (_brain.__xx___xx_x___x_xx___xxx == _x____x___x__x__xx_xx__.___xx_x_xxxx_x_xxxxx_xxx.Private) {
                _shareIcon.Visible = false;
                _shareIcon.TooltipText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("ËèçèÃÎÕ\u0099ü·\u00ADº´·\u0081\u009C\u009F\u009Fl`znX\u0006\u007FDT2*&<", "G¥_:\u000C¾6Ç"), 0, false);
            }
            __xx_xxxxxxx___x___xxxxx(__x_x_____xx___x___xx_xx._x__xx_______x___._xx__x_x_xxx___x___xx_x_(_brain._xx_x___xxxx________xx__, _brain._x___xxx__x___xxx__xx_));
        }

        public void __xx_xxxxxxx___x___xxxxx(_x__x__x_x__xxxx_x___x__._x____xxxx__xx_____xxxxx colorInfo) {
            _colorInfo = colorInfo;
            if (colorInfo != null) {
                if (colorInfo.__xxx_____xx_xx_____xxxx != null) {
                    if (colorInfo.__xxx_____xx_xx_____xxxx.Value._x___x_xxx____x_x___xxxx != 0) {
                        _colorDot.FillColor = __xxx__xxxxxx_xx_x_xxx.___x_xxx_xx__x____xxxxx_(colorInfo.__xxx_____xx_xx_____xxxx.Value);
                        _colorDot.Visible = true;
                        return;
                    }
                }
            }
            _colorDot.Visible = false;
        }

        private async Task LoadThumbnail() {
            var thumbnailImage = await ___xx_xx_xx______x__x___(_brain);
            Application.Invoke(() => {
                _thumbnail.Image = thumbnailImage?.WithSize(_x__x__x_xx_x_x_______xx);
            }, true);
        }

        public static async Task<Image> ___xx_xx_xx______x__x___(__xx_xx_xx____x_x_xxxx_ brain) {
            if (brain == null) {
                return null;
            }
            string path;
            if (!brain.__x___x__xxx__xxx_x_x_) {
                path = brain._xx___xx__xx_x_xxx_x_x;
            } else {
                path = await __x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_._xxxx____xx__xx_x_x_x_x(brain);
            }
            Image image = null;
            if (System.IO.File.Exists(path)) {
                try {
                    image = __x_x_____xx___x___xx_xx.__xx__xx_____xxxx___xx_.__xx___x_xx__x___xx___x(path, -1, -1);
                } catch (Exception ex) {
                    Log._x_x__xxx_x___x_x______x(__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Unscramble("åýlRh/Ìƒå¯½ǽ\u0082½éÔ¡·ñ«\u00ad¥ª¸wßÊ\u0092ÓÅ\u0095çé\u0084ÊÅâÔ\u0090îþCùùhã\u0083á¹ÀÃÁîŸ¯{ëò¡åß{c\u0096ØºPóäàûþüôúöñÚãóç×\u0095Ô¶\u0097ûÒŒÏúö¢ÂÅê ", "\u0001¿WXY\u001B-J£!\u0080Ï") + path + Unscramble("T\u008BÍ÷õøÔßÛÖ®ýî", "º?F:ª\u009F") + ex, Array.Empty<object>()), 177);
                    System.IO.File.Delete(path);
                }
            }
            return image;
        }

        private void OnButtonPressed(object sender, ButtonEventArgs args) {
            args.Handled = true;
            if (!_brain.__x___x__xxx__xxx_x_x_) {
                return;
            }
            if (__x_xx__xx___xxxx__x_.__x_x_x___xx___xxx_x__(args)) {
                _xx____xx_x_x__xx___xx = _brain;
                _x_____x_x__x_xx_xxx_xx.___xx____xx___xxx___xx_();
                return;
            }
            if (args.Button == PointerButton.Left && args.MultiplePress == 1 && !_syncIconBounds.Contains(args.X, args.Y) && !_shareIconBounds.Contains(args.X, args.Y)) {
                if (_menuIconBounds.Contains(args.X, args.Y)) {
                    _xx____xx_x_x__xx___xx = _brain;
                    _x_____x_x__x_xx_xxx_xx.___xx____xx___xxx___xx_();
                    return;
                }
                __x___x___xx__xx_xxxx__.Invoke(_brain);
            }
        }

        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly __xxx__x____xxxx_x_x_xx.ILogger Log = __xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(Unscramble("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ÔïÅÂÜõ©´º\u009C¨\u0086\u0087", ""));

        private class ThumbnailCard : Canvas {

            private Label _nameLabel;

            public __x___x____x__xxx_xxx_xx Overlay;

            public ThumbnailCard(ImageView thumbnail, string name, bool option) {
                WidthRequest = HeightRequest = 256;
                var bounds = new Rectangle(0d, 0d, 256d, 256d);
                _nameLabel = new __x__x______x_xxxx_(name + Unscramble("®\u0083", "¤ëKÈ\u001B·Ñ1âjí:\u0086æ}") + _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("w$;<7:\u0001E>\u0016áãçûû÷ÂÄÕÝ¨¬½·", "ÆÔ×\u0085÷¥úZð·¥Ù¡¬"), 0, false) + Unscramble("\u000C", "N\u009d\u001fÍ>\u008cþðC\u00ad\u009d¸Ä8"));
                _nameLabel.Wrap = WrapMode.WordAndCharacter;
                _nameLabel.TextAlignment = Alignment.Center;
                _nameLabel.VerticalPlacement = WidgetPlacement.Center;
                AddChild(_nameLabel);
                _________x__xxxx______x.__x_____x___x____x___xxx(this, _nameLabel, bounds);
                AddChild(thumbnail);
                _________x__xxxx______x.__x_____x___x____x___xxx(this, thumbnail, bounds);
                Overlay = new __x___x____x__xxx_xxx_xx(25.6, _x_xx____xxxxxxxx_xx__._x_x_x_xxx_____x_xx_x_x_, _x_xx____xxxxxxxx_xx__._xxxxx_x___x__x_xxx_xxx_, _x_xx____xxxxxxxx_xx__.__x_x_xx__x____xxxx_x_xx, option);
                AddChild(Overlay);
                _________x__xxxx______x.__x_____x___x____x___xxx(this, Overlay, bounds);
            }

            private static string Unscramble(string text, string key) {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++) {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }

        private class ColorDot : Canvas {

            private Color _fillColor;

            public Color FillColor {
                get {
                    return _fillColor;
                }
                set {
                    _fillColor = value;
                    QueueDraw();
                }
            }

            protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
                var circleBounds = this.Bounds.Inflate(-4, -4);
                ctx.Arc(circleBounds.Center.X, circleBounds.Center.Y, circleBounds.Width / 2, 0, 360);
                ctx.SetColor(FillColor);
                ctx.FillPreserve();
                ctx.SetColor(_x_xx____xxxxxxxx_xx__.__xx_xxx_xxx___x____x__);
                ctx.SetLineWidth(1);
                ctx.Stroke();
            }
        }

    }
}
