using System;
using WelreLio._x_xx__xx_xxx___._x___xxx_x__x____xx__x_;
using WelreLio._x_xxx__xx_xxx___;
using static WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_;
using WelreLio._x_xxx__xx_xxx___._x__x_x__x_x__x__xx_xx_;
using WelreLio._x_xxx__xx_xxx___._xxxx__x_x_x_xxx_x_x__x;
using WelreLio._x_xxx__xx_xxx___._x_xxxxx_x_xxx_x__x__x;
using WelreLio._x_xxx__xx_xxx___.____x__x__x___x_xx____xx;
using WelreLio.____x_xx__xxxxx__xx_x__x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx;

internal sealed class ReportDialog : __x___xx_____x_x___x___x
{
    private readonly CheckBox _sendCheckBox;

    private readonly TextEntry _commentEntry;

    private Button _copyButton;

    private Label _commentLabel;

    private Label _idNoteLabel;

    private Label _introLabel;

    private Label _idCaptionLabel;

    private Label _idLabel;

    internal bool SendReport => _sendCheckBox.State == CheckBoxState.On;

    internal string UserComment => _commentEntry.Text;

    internal ReportDialog(bool singleButton, Guid reportId)
    {
        VBox val = new VBox
        {
            Spacing = ((!global::WelreLio.Common.RuntimeOptions.UiTestingEnabled) ? 0u : 5u)
        };
        _introLabel = new __xxx__x______x_x__x
        {
            Wrap = Xwt.WrapMode.Word,
            Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("g[BXLk\u001E6*\u000E\u001A\u001B&\u000FáûóëÅÃùÚÉ¯®\u009D±´\u0083¹\u009B¨kkc}"), 0, false),
            MarginBottom = 10.0
        };
        _sendCheckBox = new ___xx__x_x___xxx_x__xxx_
        {
            State = (__x__x_xx__x_x_xx___x_x._xxx__xx______xx____ ? CheckBoxState.Off : CheckBoxState.On),
            Label = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "áï\u000C©u"), 0, false),
            MarginBottom = 10.0
        };
        _commentLabel = new __xxx__x______x_x__x
        {
            Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("ßÓÚÀÄ\u0093\u0090®¾µµ\u0094¹\u009D\u009DpR}lwB\\Px,#??", "Êõ\u009D<§J\u0090"), 0, false),
            MarginLeft = 20.0,
            MarginBottom = 5.0
        };
        _commentEntry = new TextEntry
        {
            MultiLine = true,
            HeightRequest = 100.0,
            MarginLeft = 20.0
        };
        _idNoteLabel = new __xxx__x______x_x__x
        {
            Wrap = Xwt.WrapMode.Word,
            Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u0007;\"8,K?\u0006\nñçýâÔÊÍÝ", "á'\r,\u009C'\u0015"), 0, false),
            MarginLeft = 20.0
        };
        HBox val2 = new HBox
        {
            MarginLeft = 20.0
        };
        _idCaptionLabel = new __xxx__x______x_x__x
        {
            Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode(""), 0, false)
        };
        _idLabel = new __xxx__x______x_x__x(reportId.ToString());
        _copyButton = new _x_x___x__xx___xx___x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("åÕÜÚÎí\u0089¾¨¦"), 0, false))
        {
            MarginTop = ((global::WelreLio.Common.RuntimeOptions.IsWindows) ? 4u : 0u)
        };
        _copyButton.Clicked += delegate
        {
            Clipboard.SetText(reportId.ToString());
        };
        ((Box)(object)val2).PackStart((Widget)(object)_idCaptionLabel);
        ((Box)(object)val2).PackStart((Widget)(object)_idLabel);
        ((Box)(object)val2).PackStart((Widget)(object)_copyButton);
        ((Box)(object)val).PackStart((Widget)(object)_introLabel);
        ((Box)(object)val).PackStart((Widget)(object)_sendCheckBox);
        ((Box)(object)val).PackStart((Widget)(object)_idNoteLabel);
        ((Box)(object)val).PackStart((Widget)(object)val2);
        ((Box)(object)val).PackStart((Widget)(object)_commentLabel);
        ((Box)(object)val).PackStart((Widget)(object)_commentEntry);
        _sendCheckBox.Toggled += OnSendToggled;
        OnSendToggled(null, null);
        base.Title = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("dZ]YOj\u001E<<\u0018\u0017\u000B\u0016\u0008æîÔêíÉß", "J\u001A°\u000CÚóÜ:vÈÝ"), 0, false);
        if (singleButton)
        {
            _xx_x__xxxxx_xx__x___(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("¦\u0098\u0083\u0097r)\\poWKCL"), 0, false));
        }
        else
        {
            _xx_x__xxxxx_xx__x___(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("Åõüúî\u008DéÞÖË¯£¡¾", "\u00AD\u0013Tk1!6\u001Eq¿¾¸\u000E"), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(Decode("HfiM[\u001Ee[682(\u0015", "\u008Fd´dÙ9\u0080B"), 0, false));
        }
        base.Content = (Widget)(object)val;
        base.Width = 400.0;
        base.CloseRequested += OnCloseRequested;
    }

    private void OnSendToggled(object? sender, EventArgs? e)
    {
        bool flag = _sendCheckBox.State == CheckBoxState.On;
        ((Widget)_commentEntry).Sensitive = flag;
        ((Widget)_copyButton).Sensitive = flag;
        Color val = (flag ? ((Widget)_introLabel).TextColor : _x_xxx_x_xxx_xx_xx__x_x_._xxxxxxx____xxx_xx_);
        ((Widget)_commentLabel).TextColor = val;
        ((Widget)_idNoteLabel).TextColor = val;
        ((Widget)_idCaptionLabel).TextColor = val;
        ((Widget)_idLabel).TextColor = val;
    }

    private void OnCloseRequested(object sender, CloseRequestedEventArgs args)
    {
        if (string.IsNullOrEmpty(_______x___xx__xxxx_xx_x))
        {
            args.AllowClose = false;
        }
    }

    private static string Decode(string text, string key = "eFq\u001E\u0097")
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
        }
        return new string(array);
    }
}
