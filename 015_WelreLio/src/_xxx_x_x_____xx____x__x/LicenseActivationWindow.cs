using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using Xwt;
using System;
using System.IO;


namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class LicenseActivationWindow : ______x_x__xx_xx_xxx_
    {
        private TextEntry pwdd;
        private string pwd = "";
        private string OPwd = "";

        public LicenseActivationWindow()
        {
            Width = 550; Height = 170;
            Padding = 30;
            Resizable = false;
            Title = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("µ\u0092hartE\u0006nFM(\"18\u0014\u000E\u0001\u001BRÂéåñéÇÙÑô¤¯¼¾°\u0080", "y0\u000CAÏ;\u0013"), 0, false);
            var vb = new VBox();
            this.Content = vb;

            var l = new __x__x______x_xxxx_(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", "q}Ò¢¹§ïP\u007Fª\u001A"), 0, false));
            l.Wrap = WrapMode.Word;
            var pwd = new _x_x_xx___x_xxxx_x__xx__();
            pwd.Text = WelreLio.___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__._x__xx_____xxx____x_xx_x._x_xx__xx__xx__x___x__x_ + Decode("[\u001AáêÿâðÑ\u0093ÜÜ§¤¦¸¸¥\u0088\u0086\u0090wi{\u007FrJ`W@}", "Î\u009F3Òx¼ý") + __x_x_____xx___x___xx_xx._x__x_____xxx_x____xxx_.____xx___xxxx_x_x_x_xx_;
            var lh = new __x__x______x_xxxx_(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(",\u0006\u0017\u0011ëì¼ØÃÓÇÃÝ·¯\u009E¾¹\u008A\u0084\u009A\u009E-K}jzGIMs#?5\u001B7\u0006\t\u001D\täÎæúø", "°]Ò\u0087H'm\t¡O9e"), 0, false));
            lh.MarginTop = 30;
            var bL = new __xxx_____x__x_x_x___(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("ïÛØ¬¨©û\u009D\u0080\u009E\u0098\u008EaskZzEFXVZh\u000F&4\u0015\u001A\u00151\u0011÷ÀúùÄÆÜÓû\u00AD§·", "¡¶\u00AD¥Ê× Æ"), 0, false));
            bL.Clicked += OnLoadFileClicked;
            var bHelp = new __x__x______x_xxxx_(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", "Î\u009FiÃk´n¯¿"), 0, false));
            bHelp.TextAlignment = Alignment.Center;
            var L1 = new __x__x______x_xxxx_(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", "²r6H\u0007Íp]\t"), 0, false));
            pwdd = new _x_x_xx___x_xxxx_x__xx__();
            pwdd.KeyPressed += delegate (object? sender, KeyEventArgs e) {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    CheckKey(pwdd.Text, true);
                }
            };
            pwdd.Changed += delegate (object? sender, EventArgs e) {
                if (pwdd.Text.Length - OPwd.Length > 1) {
                    CheckKey(pwdd.Text, true);
                    return;
                }
                else
                {
                    CheckKey(pwdd.Text, false);
                }
                OPwd = pwdd.Text;
            };
            vb.PackStart(l);
            vb.PackStart(pwd);
            vb.PackStart(lh);
            vb.PackStart(bL,true);
            vb.PackStart(bHelp,true);

            var hb = new HBox();
            hb.PackStart(L1);
            hb.PackStart(pwdd,true);
            vb.PackStart(hb);

            Clipboard.SetText(pwd.Text);
        }

        private static string Decode(string text, string key)
        {
            char xnum = (char)(key[0] + key[1] + key[2] + key[3]);
            var xrr = text.ToCharArray();
            for (int i = 0; i < xrr.Length; i++)
            {
                xrr[i] = (char)(xrr[i] ^ (xnum + (i * 7)) % 255);
            }

            return new String(xrr);
        }

        private void CheckKey(string key, bool showMessage)
        {
            _x_____xxx_x_x__xxxxxx x = null;
            ______xx__xxx__x__xx__x.__x_x__xx_x_xxxxxxxxx__x<_x_____xxx_x_x__xxxxxx>(key, out x);
            if (x != null && __x_x_____xx___x___xx_xx.___xxx_xx_xxx_xx_x_xx___._xxx_xx_xx_xxxx_xxxx____(x.LVUntil, x.LVer, x.__xxxxxx_xx__x_xxxxx___, x.LHCheck)) {
                bool wasSet = __x_x_____xx___x___xx_xx.___xxxx_x_xx_x_xxx___x;
                __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x__xxx__xx___xx_x_ = x.LVer;
                __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.____xxx_____x_xx_xx_xx = x.LVUntil;
                __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.______xxxx__x___xx___xx = x.LHCheck;
                __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.___xx_x_xxx_x__xx__x_ = x.__xxxxxx_xx__x_xxxxx___;
                if (!wasSet && __x_x_____xx___x___xx_xx.___xxxx_x_xx_x_xxx___x && __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(
                        _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", "\u001B\u0017ËS\"\u0008¤"), 0, false),
                        _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("TkEBkQU7#>6q3\u001D\u0013\tãíõÓûÑÉÐÎ¤¬", ""), 1, false),
                        new string[] {
                            _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("?ñÿæöÎ\u0089áþ", "\u008Aç·SU,\u0087"), 0, false),
                            _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("&\u001E\u0006\rïé\u00A0ÖýÍÉÔÔ", ""), 0, false)
                        }) == _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("ÎæîÕÇÁ\u0098ò\u008F", "ÀweîÃ\u0018ßä"), 0, false)) __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.____xxx___xx_xx___x_xx(true);
                Close();
            }
            else
            {
                if (showMessage)
                {
                    __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_xxxxx___xx__xxx__x__(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", "ÔÚ\u0097îì\u00ADFx\\Û"), 0, false), _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", "®;*\u0013÷f>\u009C1O%"), 0, false));
                }
            }
        }

        private void OnLoadFileClicked(object? sender, EventArgs e)
        {
            var fo = new OpenFileDialog(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("UrJ_WW4\u0011'0+M+\u0015\u001CQÊäúðöÆöÞÒ\u00A0", ""), 0, false));
            fo.Multiselect = false;

            if (fo.Run())
            {
                using (StreamReader sr = new StreamReader(fo.FileName))
                {
                    pwd = sr.ReadToEnd();
                }
                CheckKey(pwd, true);
            }
        }

        public void Close()
        {
            Decorated = true;
            base.Close();
        }

        static readonly ILogger logger = ___x__xx_x_____x__x_x.GetLogger(Decode("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÔÄÏÜÞÐ\u00A0\u008D°®\u0088\u009E\u008E\u0082\u0094jbWs@D@Q", "P(3xê?lì'×"));
    }
}
