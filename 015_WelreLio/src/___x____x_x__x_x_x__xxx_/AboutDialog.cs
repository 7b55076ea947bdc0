using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    public class AboutDialog : __xxxxxx__xxxxx___x_x_xx {
        VBox infoBox;
        readonly WelreLio._xx_xx_x__xx______x____x._________x__x__xx__x_x_x brain;
        ImageView imageView;
        const int ImageSize = 100;
        readonly WelreLio._xx_xx_x__xx______x____x._xxxx_____x_xxx__x__xx._xx__x__xx___x_xx_xxx__ store;
        readonly WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx context;
        readonly string loadingText;
        Label ratioLabel;

        public Guid _x_xxxx_xx_x__xxx_xxx { get; private set; }

        long firstCount = -1;
        long secondCount = -1;
        long thirdCount = -1;

        public AboutDialog(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx context) {
            this._x_xxxx_xx_x__xxx_xxx = context._x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__;
            this.context = context;
            this.brain = context._x_x___xx__x__x__xxx__x;
            this.store = context._x_x___xx__x__x__xxx__x._xxx_____xx_xx_xxxx__xxx;
            this.loadingText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("z[6?2=\u0004F,\u0017\u0011çþþøÔÎÀÒ", ""), 0, false);
            this.InitializeContent();
        }

        void InitializeContent() {
            this.Title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble(">èéãùú\u008AøÆØ´®½¡µ\u0080\u0099ß¬isbp", "\u0008¯±\u0011ý"), 0, false);
            this.Width = 500;
            this.Height = 320;
            this.Padding = 0;
            HBox mainBox = new HBox() {
                Margin = 15
            };
            this.Content = mainBox;
            this.imageView = new ImageView();
            this.imageView.WidthRequest = this.imageView.HeightRequest = ImageSize;
            this.imageView.VerticalPlacement = WidgetPlacement.Start;
            this.LoadImageAsync();
            mainBox.PackStart(this.imageView);
            this.infoBox = new VBox() {
                Spacing = 0,
                MarginLeft = 5
            };
            mainBox.PackStart(this.infoBox);
            this.AddHeading(this.context._x_x___xx__x__x__xxx__x.__xx_xxx_xx_x__x___xxx_x, true);
            this.AddRow(Unscramble("ÝÁÓËòÙ\u00AD¯£¹«\u0083\u0089", ""), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(DateTime.Now, true, true, true, true), true);
            var idLabel = this.AddRow("", this._x_xxxx_xx_x__xxx_xxx.ToString(), true);
            idLabel.ButtonReleased += (sender, e) => {
                __xxx_x__xx_x_x__xx_xx__.___xxxxx_xx_xxxx___x__x_(idLabel);
            };
            this.AddRow(Unscramble("\u0006>;>\n$\u0010", ""), _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx___x__x__xx_xxx__xx_x(this.brain._xx_______xx_x____xx_xxx.__x_xx_x__xx__xxxxxx___x) + Unscramble(",", "¦\u001DÒlÓ2Ú\u009A") + _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx_x__x_____xxx_x_x__(this.brain._xx_______xx_x____xx_xxx.__x_xx_x__xx__xxxxxx___x, this.brain.___xxx_xx_______xx___x__), true);
            WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx.___xx____x__xx__xxxxxxxx entry = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.__x_x_x____x__xxx_xxx__x.Single(e => e._x___x_____x_xxx_xxx___x == this.brain._xx_______xx_x____xx_xxx.__xxx_xxxx_x_x_xxxxxxxx && e._xx__x_xx_xxxxxx__x == this.brain._xx_______xx_x____xx_xxx.__x_xx_x__xx__xxxxxx___x);
            string dateText;
            if (entry._x___x_xxx__x__x__xx__ != DateTime.MinValue) {
                dateText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xxx___xxx___x_x_xx_x_._xx_____xx___xx__xx__x_(entry._x___x_xxx__x__x__xx__.ToLocalTime(), true);
            }
            else {
                dateText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("uQ^*\"3u1\u0010\u001E\u0014PËéåÿÓ", "ð«ÏÄy\u0088\u001A"), 0, false);
            }
            this.AddRow("", dateText, true);
            this.AddSection("", false);
            this.AddRow(Unscramble("#\u0016êùôòÕÛ", "ÎË¥7ÊéæíO\u0015"), () => this.store.___________x___x__x_x_(this._x_xxxx_xx_x__xxx_xxx), l => {
                this.firstCount = l;
                this.UpdateRatio();
                return l.ToString(Unscramble("ß¨", "×fO\u0004ÒÇ\u0095É"));
            });
            this.AddRow(Unscramble("\u001B\u000B\u0019\u0015\u0016ôóëûÈËÅÄß×²¾", ""), () => this.store.___xxxx__xx_____x___x_x_(this._x_xxxx_xx_x__xxx_xxx), l => {
                this.secondCount = l;
                this.UpdateRatio();
                return l.ToString(Unscramble("\"C", "Ýúé©$Ï2\u0095\u00AD"));
            });
            this.AddRow(Unscramble("½\u0091nl}", "WôH]F"), () => this.store._x__x__x__xx__x__xx____(this._x_xxxx_xx_x__xxx_xxx), l => {
                this.thirdCount = l;
                this.UpdateRatio();
                return l.ToString(Unscramble("F?", "%d¹Ä.í%\u008F\u0018u"));
            });
            this.ratioLabel = new _x_x__xxxx_x_xx_xx_x____(this.loadingText);
            this.AddRow("Item Ratio", this.ratioLabel, true);
            this.AddSection(Unscramble("ÐòâüÓæÀÑè¢\u00AD¢", "Ë5Ó¯9È"), false);
            this.AddRow(Unscramble("×âþíøÎÙàÂ²¬£", "E$JÏî\u0094¢©Ó"), this.context._xx__xxx_xxxx___x_x__xx()._x__xx_xx_xxxxx_xxx_xxx().Count);
            this.AddRow(Unscramble("ÂüòÈþÈÈÚµ", "3È¿Ò\\b%\u0084"), this.context.__x__x_xxxx__x__x_x____x()._x__xx_xx_xxxxx_xxx_xxx().Count);
            this.AddRow(Unscramble("xR]2", ""), this.context.___xx_x__xx___x___x_xxxx()._x__xx_xx_xxxxx_xxx_xxx().Count);
            this.AddSection(Unscramble("8\u0012ðîáØÎÃïÁÈ¢©¹µº\u0088\u0099\u0087", ""), false);
            this.AddRow(Unscramble("\u00191\u0011\t\0", "\u001B\u000EZÓùGªÚ]"), () => this.store._xxx__x_xxx_xx____xxxx_x(this._x_xxxx_xx_x__xxx_xxx), null);
            this.AddRow(Unscramble("2ìýõåðÄÀõÓ\u00AD\u00AD¼", "\u0013\u0084³0ø¤8"), () => this.store._xxx__x__x__x______x____(this._x_xxxx_xx_x__xxx_xxx), null);
            this.AddRow(Unscramble("6èùñéÌÈÜñÑ©¨¶¨\u0092", ""), () => this.store._x___x___xxx_xxx__x____x(this._x_xxxx_xx_x__xxx_xxx, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)7), null);
            this.AddRow(Unscramble("'\u0011\u0004\u0012\u000CëíÿÜÈÄÊÅ", "\u000C,\u0097\u0092Þ.éEq"), () => this.store._x___x___xxx_xxx__x____x(this._x_xxxx_xx_x__xxx_xxx, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)2), null);
            this.AddRow(Unscramble("½xskgrBFwWS\"(&(", "Q:Ð\u009CIw\u008Cþ¼¼\u0014Çz4õh"), () => this.store._x___x___xxx_xxx__x____x(this._x_xxxx_xx_x__xxx_xxx, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)8), null);
            this.AddRow(Unscramble("rIQv(&$%", "\u0082H$66þOQvºóä:r¿"), () => this.store._x___x___xxx_xxx__x____x(this._x_xxxx_xx_x__xxx_xxx, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)3), null);
            this.AddRow(Unscramble("tO0#66:\u0002$\u0017\u0014ìú", "[ó\u009EG}\"¸n\u001E*ã\\¸dð\u0096/"), () => this.store._x___x___xxx_xxx__x____x(this._x_xxxx_xx_x__xxx_xxx, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)5), null);
            this.AddRow(Unscramble("<\u0012÷ïãöþÊëÝ×§º\u0083¾¤\u0080", "u\u0083\ts("), () => this.store._xx_x__xxx_xxx_x_xx_(this._x_xxxx_xx_x__xxx_xxx), new NumToStringConverter(value => _xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<WelreLio._xx_xx_x__xx______x____x.INativeClientUtilities>().____x___x____xx_xxx_xx__(value)));
            this.AddRow(Unscramble("!\u000C\u0019\u0013ÂâþüÓôÇÏÙ", "]ð\u0011\tc-ÉAþ«"), () => this.store._xx_x___x_x_xxxx__xxx_x_(this._x_xxxx_xx_x__xxx_xxx), new NumToStringConverter(value => _xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<WelreLio._xx_xx_x__xx______x____x.INativeClientUtilities>().____x___x____xx_xxx_xx__(value)));
        }

        void AddSection(string title, bool large = false) {
            this.AddHeading(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("3\u0017äàüý\u008FûÛ×É\u00AD¸¦°\u0083\u0094À", "Ñ?K\u001B°^\u0089|§") + title, 0, false), large);
        }

        void AddHeading(string text, bool large) {
            Label heading = new _x_x__xxxx_x_xx_xx_x____(text);
            if (large) {
                heading.Font = heading.Font.WithSize(15).WithWeight(FontWeight.Bold);
            }
            else {
                heading.Font = heading.Font.WithWeight(FontWeight.Bold);
                heading.MarginTop = 10;
            }
            this.infoBox.PackStart(heading);
        }

        static string Unscramble(string data, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void UpdateRatio() {
            if (this.firstCount != -1 && this.thirdCount != -1 && this.secondCount != -1) {
                this.ratioLabel.Text = ((float)this.thirdCount / (float)(this.firstCount + this.secondCount)).ToString(Unscramble("¬Û", ""));
            }
        }

        void AddRow(string name, Func<object> valueSource, NumToStringConverter converter = null) {
            var valueLabel = this.AddRow(name, this.loadingText, true);
            WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(() => Application.Invoke(() => {
                var result = valueSource();
                bool hasValue;
                long value;
                if (result is WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<int> intResult) {
                    hasValue = intResult.Succeeded();
                    value = intResult.Item;
                }
                else if (result is WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<long> longResult) {
                    hasValue = longResult.Succeeded();
                    value = longResult.Item;
                }
                else throw new Exception(Unscramble("\u0002\u0006\r\u001E\u001Bñåäöû÷ØÑÉ»é½¢\u00AD\u0091Ì\u0081\u009Fv|by>bI]_3!,\u00048\u0017\u001B\u001D\u0017óâ²üò×\u0094\u0091×Íæ\u008A±µ\u0087\u009B\u0099\u0094¬c~dtLZU\u000BR*\"4d", "\u001BQþôçø]O§\u0017"));
                if (result != null && hasValue) {
                    valueLabel.Text = converter == null ? value.ToString(Unscramble("Ä¡", "")) : converter(value);
                }
                else {
                    valueLabel.Text = "";
                }
            }, true)));
        }

        Label AddRow(string name, int value) {
            return this.AddRow(name, value.ToString(Unscramble("×\u0090", "¶ò\u0089fö")), true);
        }

        Label AddRow(string name, float value) {
            return this.AddRow(name, value.ToString(Unscramble(">E", "")), true);
        }

        Label AddRow(string name, string value, bool nameFirst = true) {
            var valueLabel = new _x_x__xxxx_x_xx_xx_x____(value);
            this.AddRow(name, valueLabel, nameFirst);
            return valueLabel;
        }

        void AddRow(string name, Label valueLabel, bool nameFirst) {
            var row = new HBox() {
                Spacing = 0
            };
            if (!nameFirst) {
                valueLabel.WidthRequest = 120;
                valueLabel.TextAlignment = Alignment.End;
                row.PackStart(valueLabel);
            }
            var caption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("ÅáîúòÃ\u0085áÍ¡³§¦¨\u008A\u0089\u0082Ö", "") + name, 0, false);
            if (nameFirst) caption += Unscramble("p", "r¨ÛS\u009CVN\u007F¢");
            row.PackStart(new _x_x__xxxx_x_xx_xx_x____(caption) {
                WidthRequest = nameFirst ? 120 : 300
            });
            if (nameFirst)
                row.PackStart(valueLabel);
            this.infoBox.PackStart(row);
        }

        async Task LoadImageAsync() {
            string path = await _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._x___x_____xx_xx____xxx_(this.brain);
            var imagePath = path;
            Application.Invoke(() => {
                Image image = null;
                if (File.Exists(imagePath))
                    try {
                        image = _xxxxx_____x_xxxx___x.Images._xxx_xx__xx__x_x__xx_x__(imagePath, -1, -1);
                    }
                    catch (NotSupportedException) { }
                if (image != null)
                    this.imageView.Image = image.WithSize(ImageSize);
            }, true);
        }

        delegate string NumToStringConverter(long value);
    }
}
