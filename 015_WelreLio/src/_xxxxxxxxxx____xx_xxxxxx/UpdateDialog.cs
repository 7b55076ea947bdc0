namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

using System;
using Ixlerio._xxxxxx_xxxx____x_xx_x;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____;

public class UpdateDialog : ___x_x__x____xxx_x_x__xx
{
    private Version _version;
    private string _title;
    private string _notes;
    private string _buttonText;
    private bool _hideSkipOption;
    private bool _useAlternateText;
    private CheckBox _skipCheckBox;
    
    private __x__xxx__xxx_x_x_x____ _notesView;

    public UpdateDialog(Version version, string title, string notes, string buttonText, bool hideSkipOption, bool useAlternateText)
    {
        _version = version;
        _title = title;
        _notes = notes;
        _buttonText = buttonText;
        _hideSkipOption = hideSkipOption;
        _useAlternateText = useAlternateText;
        
        Build();
    }

    private void Build()
    {
        Title = _title;
        
        Width = 450;
        
        ______x_xx___xx_x_(_buttonText, new[] { WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("#\u001D\u001B\u0002\u0012ê¥ÑøÎÄËÙ", "?\u009E$_ä?n\u008E"), 0) });
        
        var box = new VBox
        {
            Spacing = 20
        };
        
        Content = box;

        var versionLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "\u008DpC#Ø\u0008è2¯!f«"), 0, new[] { _version.ToString() }));
        
        box.PackStart(versionLabel);

        _notesView = new (Ixlerio.____x_x_xxxxxx___x_x.__x___x_x___x_______x__x.Markdown, false, true, false);
       
        _notesView._x____xx_x_xxxx_xx__x_.__x_x______x__xxxx_x_xx._x_x____x__xxx_xxxx__xxx(0, 0, 5, 5);
        _notesView.BackgroundColor = _xx_xxxx__x_____xx_x__x._________xx_xx_xx__x__x_;
        _notesView.MarginLeft = 10;
        _notesView.MarginBottom = 10;
        _notesView._x__xx_xx_xxxx_xx_x__x = _notes;
        box.PackStart(_notesView);
        _notesView._x__x_xxxx_x_xx___xxxxxx += (sender, e) =>
        {
            var remaining = 10;
            Application.TimeoutInvoke(500, () =>
            {
                if (IsDisposed)
                    return false;
                
                Height = 0;
                remaining--;
                return remaining > 0;
            });
        };
        
        if (_useAlternateText)
        {
            var noticeLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "û[Ì!ë\u00843ZÇ)"), 0));

            noticeLabel.Font = noticeLabel.Font.WithWeight(FontWeight.Bold);
            box.PackStart(noticeLabel);
        }

        if (!_hideSkipOption)
        {
            _skipCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_useAlternateText ? Decode("(\u001A\u001Bíçè¸ÈÔÏÓÍ¥é\u0081»°\u009A¹\u0099\u0097wA|pyvZUYK#>", "\u009B0°ï3ÒÍ") : Decode("", "ËL\u001A)?4µ¢"), 0));

            _skipCheckBox.Toggled += (sender, e) =>
            {
                if (_useAlternateText)
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_xx_x____xx___ = _skipCheckBox.State == CheckBoxState.On;
                }
                else
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx__xx_x_x_xx_xx_xxx = _skipCheckBox.State == CheckBoxState.On ? _version : null;
                }
            };
            box.PackStart(_skipCheckBox);
        }
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        _notesView.Dispose();
    }

    static string Decode(string text, string key)
    {
        var seed = (char) (key[0]+ key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char) (chars[i] ^ (seed + i*7)%255);

        return new string(chars);
    }
}
