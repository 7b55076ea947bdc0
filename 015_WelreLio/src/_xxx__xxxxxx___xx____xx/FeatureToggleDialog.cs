using WelreLio;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    public class FeatureToggleDialog : __x___xx_____x_x___x___x {
        private Xwt.CheckBox _dontAskCheckBox;
        private WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_ _panel;
        private readonly bool _enabling;

        public FeatureToggleDialog(bool enabling) {
            _enabling = enabling;
            __x__x_xx__x_x_xx___x_x.Platform._x______xx___xxx_x___x_(this, true);
            BuildContent();
        }

        private void BuildContent() {
            base.Title = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "í½S$>Qì"), 0, false);
            base.Width = 450d;
            _xx_x__xxxxx_xx__x___(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÐìÔÓÁÛ\u0092\u009A¯¢", "jøBì©y\u001D¶\u000FZd2"), 0, false), new string[] {
            WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("6\u000Eöýÿù°ëÃ", "x\u001Dûâ6Xù"), 0, false)
        });
            VBox layout = new VBox() {
                Spacing = 20d
            };
            Content = layout;
            __xxx__x______x_x__x messageLabel = new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_enabling ? Decode("«\u009F\u009Cict4fZNFU-(!\u001D\u0012\u000E\u0018\u0010\u000E×ïâì±õØ×Ø§º£", "M\u001C\u0088ýô°èÈZó") : Decode("i]Z.&7y\u0019\u0017\r\u0003\u0012èëüÒïÍÝ×Ë\u0094¢½¡ò¥\u008B\u0098\u0094uuk", ""), 0, false));
            layout.PackStart(messageLabel);
            HBox buttonRow = new HBox();
            layout.PackStart(buttonRow);
            _x_x___x__xx___xx___x__x helpButton = new _x_x___x__xx___xx___x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "(ä\u0081O»o¯«M_"), 0, false));
            helpButton.Clicked += new System.EventHandler((sender, e) => {
                __x__x_xx__x_x_xx___x_x.Platform._x__xx____x_____xx_xx_x_(Decode("±\u0094\u0093\u009E\u0086Æ+$enW\tZ]Y!8011H\u000E\u001B\u0016\u00ADíÿôí\u008AÛÚÔ¥§¸¥ð\u0083\u0099\u0093\u0089iale0@Y[O%5c</\u0010\u001F\u0014", ""));
                return;
            });
            buttonRow.PackStart(helpButton);
            _dontAskCheckBox = new ___xx__x_x___xxx_x__xxx_(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false));
            _dontAskCheckBox.Toggled += new System.EventHandler((sender, e) => {
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.___x__xx_xx_xx_x_x_xxxx_ = _dontAskCheckBox.State == Xwt.CheckBoxState.On;
                return;
            });
            layout.PackStart(_dontAskCheckBox);
        }

        internal static void _x____x_x_xx_xxx___xx__x(bool enable) {
            if (enable && __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxx__x__xxxx_xx__x___ || !enable && !__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxx__x__xxxx_xx__x___) {
                FeatureToggleDialog dialog = new FeatureToggleDialog(enable);
                if (dialog._x__x_____x_x_xx_xxxx__x(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_) == WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÈäìëÉÃ\u009Aâ§º", "ßV\\÷ø"), 0, false)) {
                    __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxx__x__xxxx_xx__x___ = !enable;
                    __x__x_xx__x_x_xx___x_x.Platform._x__xxx_x___xx__xx_x_xxx(!enable);
                }
            }
        }

        private static string Decode(string data, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
