using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class MacOsVersionCheckDialog : _xx_x_xxxxx_x_x_xx_xx_x_
    {
        public MacOsVersionCheckDialog(Widget owner) : base(owner)
        {
        }

        public void Initialize(___xxx_xx___x__x____xx_x target)
        {
            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.____xxxx__x___x_xxx__x_x(this);
            Decorated = false;
            ShowInTaskbar = false;
            Resizable = false;
            Width = 240;
            Padding = new WidgetSpacing(0);


            var outerBox = new VBox {BackgroundColor = __xxx___x__xx__xx__x_.____xx_____x__xx_x_x__x};
            Content = outerBox;

            var contentBox = new VBox {BackgroundColor = ___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac
                ? __xxx___x__xx__xx__x_.__xxxx__xx___x_xx_xxx_x_
                : __xxx___x__xx__xx__x_._xxx____xx__xx_xx__x_x_, Margin = 1, Spacing = 0};
            outerBox.PackStart(contentBox);

            var lastCheckLabel = new ___x__xx___xx__x_xx__x__();
            lastCheckLabel.Font = lastCheckLabel.Font.WithScaledSize(0.8);
            lastCheckLabel.TextColor = __xxx___x__xx__xx__x_._xxx__x____x_xx_x_xxxxxx;

            var checkInfo =
                _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._x__x__xxxxxxx___x_x__xx.Single(
                    entry =>
                        entry._x_xx___x___x___x_x_xxx_ == target._xx_x_x_xx__x_x__x_xx__x._x_x_x_x____x_____x___x_
                        &&
                        entry._____xx_x_xxx__xx___xxx == target._xx_x_x_xx__x_x__x_xx__x._x_xxxx_x__xxx_xxxx__xx_);

            if (checkInfo.__xxxx_x__x___x_xxx__x_ != DateTime.MinValue)
            {
                lastCheckLabel.Text = _x_x_xx___xxx_x_x_x___.GetText(Decrypt("wS $ 1s7\u0012\u001C\u001A®ËïæèðÓßÛÚ¢", ""), 0, false) + Decrypt("#\0", "%vÒª+Y°ÛãbS\u0081") + _xxx_x_xx_____xxx_xx_xxx._x___xxxx_xx___x_xxx___(checkInfo.__xxxx_x__x___x_xxx__x_.ToLocalTime(), true);
            }
            else
            {
                lastCheckLabel.Text = _x_x_xx___xxx_x_x_x___.GetText(Decrypt("³\u0097ga{|\u000CzIY]k\u00026,\u0004\u001A", "mcm¹f\u0006³\tq£ò"), 0, false);
            }


            var layoutTable = new Table() {DefaultRowSpacing = 0,DefaultColumnSpacing = 0,Margin = 3};

            var statusImage = new ImageView() {Visible = false};

            var spinner  = new _x_xx_xx______x__x__xx() {HeightRequest = 20, WidthRequest = 20, Visible = false};

            var statusLabel = new ___x__xx___xx__x_xx__x__();
            
            var iconBox = new HBox {
                WidthRequest = 23
            };
            
            iconBox.PackStart(spinner);
            iconBox.PackStart(statusImage);
            
            layoutTable.Add(iconBox, 0, 0,3,1, false,false, WidgetPlacement.Center, WidgetPlacement.Start);
            layoutTable.Add(statusLabel,1,0,1,1,false,false,WidgetPlacement.Center,WidgetPlacement.Center);
            layoutTable.Add(lastCheckLabel,1,1,1,1,false,false,WidgetPlacement.Center,WidgetPlacement.Center);
            layoutTable.SetRowSpacing(2, 5);

            var autoCheckBox = new _xx__xx__xxx_xxx__xx_x(_x_x_xx___xxx_x_x_x___.GetText(Decrypt("\0\"35\u000F\0@&\u0005íé¿ÙêÒÂçÂ¬ª", ""), 0, false))
            {
                State = CheckBoxState.Off
            };

            if (!_xxx_x__x__x__xxxx__xx__.___x_x_x_x__x__x_xxxxx_x)
            {
                autoCheckBox.Sensitive = false;
            }
            else if (_xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_.__x__x_x_x_x_x____xx___x(target._xx_x_x_xx__x_x__x_xx__x))
            {
                autoCheckBox.State = CheckBoxState.On;
            }

            autoCheckBox.Toggled += (sender, args) =>
            {
                if (autoCheckBox.State == CheckBoxState.On )
                {
                    _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_.____x__xxxxx_x_x_xxxx__x(target._xx_x_x_xx__x_x__x_xx__x);
                }
                else
                {
                    _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_.__xx__xxxxxx_x____xxxx_x(target._xx_x_x_xx__x_x__x_xx__x);
                }
            };
            layoutTable.Add(autoCheckBox, 1, 2, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            
            if (target._xxx_x___xxxxx__x_x_x__ == _xx_____xxxx_x_xx__xx.DarwinX64)
            {
                spinner.Visible = true;
                statusLabel.Text = _x_x_xx___xxx_x_x_x___.GetText(Decrypt("íÙÖÒª«ý\u0089\u0098\u0086\u008CØ¾mipqHFHpR6\u0008:8\u000E\0\u000B\u0006", ""), 0, false);

                _xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.EnableExceptionLogging(Task.Run(() =>
                {
                    var result =
                        _xxx_x__x__x__xxxx__xx__._x___x______xx_x_xx____x.__x_x__xx_x___x____xx__x(target);

                    Xwt.Application.Invoke(() =>
                    {
                        if (result._xx____xxx___xxx__x_____)
                        {
                            if (result._xxx__x_x_xx___x_xxx____ != null)
                            {
                                statusLabel.Text = result._xxx__x_x_xx___x_xxx____;
                            }
                            else
                            {
                                statusLabel.Text = _x_x_xx___xxx_x_x_x___.GetText(Decrypt("", "l4\u0086<uá\u007F¢"), 0, false);
                            }
                        }
                        else if (!result.__xx_xx__x__xx_xx__x__x_)
                        {
                            statusLabel.Text = result._xxx__x_x_xx___x_xxx____;
                        }
                        else if (result._____xxx_x_xx_____xxxx_x && result._xxx_x__x_x_xxxx___xxxxx)
                        {
                            statusLabel.Text = _x_x_xx___xxx_x_x_x___.GetText(Decrypt("", ""), 0, false);
                            statusImage.Image = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decrypt("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005a@.$\u001D!=\u0017\u001F\u0002V-ãàûïÇåßÔß©\u008F»»\u008F\u008F\u008A\u0085Óubt", "9\u0001Sû\u0094ïüH\u0004îjê¬"), true);
                        }
                        else if (result._____xxx_x_xx_____xxxx_x)
                        {
                            statusLabel.Text = _x_x_xx___xxx_x_x_x___.GetText(Decrypt("", ""), 0, false);
                            statusImage.Image = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decrypt("", "1"), true);
                        }
                        else if(result._xxx_x__x_x_xxxx___xxxxx)
                        {
                            statusLabel.Text = _x_x_xx___xxx_x_x_x___.GetText(Decrypt("\u0004./93\u0004D\"\u0001\u0011å£ÆþÏÆÄÒý\u00AD\u00AD½½\u0084\u009B", ""), 0, false);
                            statusImage.Image = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decrypt("", "ç\u0087½iKGÊ\u0019"), true);
                        }
                        else
                        {
                            statusLabel.Text = _x_x_xx___xxx_x_x_x___.GetText(Decrypt("Ջֆ′ֲՈڃy4.C;,69=A<>15iߩڵӹ֣ۧդٹ۶", "uvwxo{ikab\0\u0002\u0004\u0006"), 0, false);
                            statusImage.Image = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decrypt("Ջք‶ՂձԬԄӼՄմ߬ڵնרֿهڵٚרխसڵմگպڤج", "Ã\u0080µHp\u001A¿éð\u00AD\u0096-Ç"), true);
                        }

                        spinner.Visible = false;
                        statusImage.Visible = true;
                    }, true);
                }));
            }
            else
            {
                statusLabel.Text = Decrypt("ü\u0096\u0081", "");
            }

            contentBox.PackStart(layoutTable);
        }

        static string Decrypt(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
