using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class FeatureToggleDialog: _x__xxxx__xx____x______x
    {
        private Xwt.CheckBox optionCheckBox;
        private _xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ details;

        private readonly bool disable;

        public FeatureToggleDialog(bool disable)
        {
            this.disable = disable;
            _xxxxx_____x_xxxx___x.Platform._x_xx____xx_xx____x_x_x_(this, true);
            BuildContent();
        }

        private void BuildContent()
        {
            Title = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("÷Ó\u00A0¤\u00A0±ó£\u0099\u0093\u0089ialeYVBD\\2\u0013+&(M>\u0018\u000C\u0013ã", "/\"\u00A0Á Qsý"), 0, false);
            Width = 450;

            _xx________xx____xxx___x(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("", "^ÃÙé"), 0, false),
                new string[] { _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("ßÑßÆÖ®é\u0080º", "$ºäÙ@ø\vr_Wãà@"), 0, false) });

            VBox mainBox = new VBox { Spacing = 20 };
            Content = mainBox;

            _x_x__xxxx_x_xx_xx_x____ messageLabel = new _x_x__xxxx_x_xx_xx_x____
                (_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (disable
                ? Decrypt("", "¬\u000B\u0094ÞÑb4K>S.")
                : Decrypt("äÎÏÙÓ¤ä\u0096ª¾\u0096\u0085\u009D\u0098pNcqiC_`^1=~\u0011?\u000C\0\u0006\u0008ä", "Ïå\u0091YîKéÆ"),
                    0, false));
            mainBox.PackStart(messageLabel);

            HBox buttonRow = new HBox();
            mainBox.PackStart(buttonRow);

            _x_x__xx_xxx_xx__x___x_ infoButton = new _x_x__xx_xxx_xx__x___x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("\u00AD\u0099\u0096\u0092ij:\\PH@_W&?\u0017(\u0008\u001E\n\u0004)áøæ·ìÂÏÇÒ\u008E¥£½", "üÐê1\u0084Ub.\u0001ª"), 0, false));
            infoButton.Clicked += delegate
            {
				_xxxxx_____x_xxxx___x.Platform._xx___xx_x__x_xxxxxx___(Decrypt
                    ("uP_BJzha\"+\u0014D\u0005\u0010\u001AäÿõòÌ\u0087ÓØÓê¨¼¹\u0092Ç\u0098\u009F\u0093acdi\u000CO]WM,\"1*M\u0003\u001C\u001C\næø¼ñìÕØÑ", ""));

            };
                buttonRow.PackStart(infoButton);

            optionCheckBox = new _______xx_x____xx_xx__xx(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("ý©¦¢º»Í\u00AD\u0083\u0099pogvogXXNZ4\u00191(\u0016G4\u00180êøÁÿÌÁÁÒü£ª»·", "{\u0090\n£Ò´\u001EÓs"), 0, false));
            optionCheckBox.Toggled += delegate
            {
                _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__x_x__xxx__x___xxxxx = optionCheckBox.State == Xwt.CheckBoxState.On;
            };
            mainBox.PackStart(optionCheckBox);
        }

        internal static void _xx_x__xx_xx_xx__x_xx_x(bool disable)
        {
            if (disable && _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__x_xx_x___xx_xx_x__x
                || !disable && !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__x_xx_x___xx_xx_x__x)
            {
                FeatureToggleDialog dialog = new FeatureToggleDialog(disable);

                if (dialog.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx) ==
                    _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("YW]DXPk\u00156)", "" ), 0, false))
                {
                    _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__x_xx_x___xx_xx_x__x = !disable;
                    _xxxxx_____x_xxxx___x.Platform.___xxxx_x____x_xxxxxxx_(!disable);
                }
            }
        }

        private static string Decrypt(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] +
                             key[3]);

            char[] charArray = text.ToCharArray();
            for (var i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (num + i * 7) % 255);
            }

            return new string(charArray);
        }

    }

}
