using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio.__x_x___xx_x_x_x___xx__x;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x;

public class FeatureToggleDialog : _x_x_xx__x__x_x___x__x
{
    private CheckBox _optionCheckBox;
    private __xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx _info;

    private readonly bool _isOn;

    public FeatureToggleDialog(bool isOn)
    {
        _isOn = isOn;
        __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x__x__xx_____x_x_xxx_x(this, true);
        BuildContent();
    }

    private void BuildContent()
    {
        Title = Decode("ËåãêÊÂ\u009Dã¤»", "").GetText(0, false);
        Width = 450.0;
        _x_x_xx_xxxx__xx_xxx___(Decode("ËåãêÊÂ\u009Dã¤»", "").GetText(0, false), new[] { Decode("", "=\u00AD\"Ã\u0012Ûd").GetText(0, false) });
        var layout = new VBox
        {
            Spacing = 20.0
        };
        Content = layout;
        var messageLabel = new ___x_____xx_x_x_x_xx_x__(Decode(_isOn ? "ÅáîúòÃ\u0085õË¡·¦¼¿\u0090®\u0083\u0091vb|AyP^\u001FkJ%.1(\u0011" : "", _isOn ? "wv@SËÆG\u0082" : "").GetText(0, false));
        layout.PackStart(messageLabel);
        var buttonRow = new HBox();
        layout.PackStart(buttonRow);
        var linkButton = new _xx__x___x__x_x__x__x_xx(Decode("ú¬\u00AD¿µ\u0086Æ¨\u0084\u009CudzyRl]_K!9\u0006<\u0013\u0013@9\u0019âøÿÕðÔÈ", "À\u009F|áî®Ö\u007F\u009DB¬]0ë").GetText(0, false));
        linkButton.Clicked += delegate
        {
            __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x__xxx_x_xxxxx_____x(Decode("\u007FjQ\\@\0ng8!*J\u001F\u001A\u001Câõïüò\u008DÉÞÕ\u0090¢¢·¨Í\u009E\u0099\u0099\u009Aizg6E[QGV,/ w\u0005\u001A\u0006\0\u0018ö¦ûêÓÒË", "Î!\u0010\u0017Ó·5T"));
        };
        buttonRow.PackStart(linkButton);
        _optionCheckBox = new _x_xxxxx_x____x_x_xx_x_x(Decode("^HICYZj\u000C 8\u0010\u000F\u0007\u0016\u000FÇøøîúÔùÑÈ¶ç\u0094¸\u0090\u008A\u0098¡\u009Fo`~s_BMZT", "").GetText(0, false));
        _optionCheckBox.Toggled += delegate
        {
            __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx_xx__xxxx_x___x_xx___ =
                _optionCheckBox.State == CheckBoxState.On;
        };
        layout.PackStart(_optionCheckBox);
    }

    internal static void _x____x__xxxx___xx_x(bool isOn)
    {
        if (isOn && __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__x__x___xx________x_xxx
            || !isOn && !__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__x__x___xx________x_xxx)
        {
            var dialog = new FeatureToggleDialog(isOn);
            if (dialog.____xx_x____xxx_x___x_xx(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_) ==
                Decode("", "£-p\u0011·").GetText(0, false))
            {
                __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__x__x___xx________x_xxx =
                    !isOn;
                __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.___xxx___xx_xxxx____x_(!isOn);
            }
        }
    }

    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
