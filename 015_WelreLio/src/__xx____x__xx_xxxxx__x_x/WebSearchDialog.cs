using System;
using System.Net;
using Key = Xwt.Key;
using Xwt;
using WelreLio._x_x_xxx__xx_x__x_xx_x;
using WelreLio._xxxxx_xx____x__xx_x_x_;

namespace WelreLio.__xx____x__xx_xxxxx__x_x;

public class WebSearchDialog : _____xxx_xxxxx___xx_xx_
{
    private TextEntry searchEntry;
    private ComboBox engineCombo;
    private VBox mainBox;
    private HBox engineBox;
    private Button settingsButton;
    private Label engineLabel;

    private int dialogWidth = 300;

    private string dialogTitle =
        ___xxx_x_xxxx_x____x___x.GetText(
            DecodeString("ÙÍÊÞÖ§é\u0099°¾°\u008F\u0090\u008AcoJ|}OEV\u0016k/98>", ",q«TÃ"), 0, false);

    public WebSearchDialog(string searchText)
    {
        Build(searchText);
    }

    private void Build(string searchText)
    {
        Title = dialogTitle;

        searchEntry = new __xxx__x_xx______xxx_x_();
        searchEntry.Text = searchText;
        searchEntry.Changed += (sender, e) =>
            UpdateOkButton();


        ____xxxx_____xx_xx__x__x(
            ___xxx_x_xxxx_x____x___x.GetText(
                DecodeString(
                    "XJK]WXh\u001A191\u000C\u0011\u0005\u001DíÈúûÍÇÈ\u0098î¡ª\u00A0º\u0088",
                    "¨ÌÇ¦ÎÇ"), 0, false),
            Search);
        _x__xx_xx_x__xxxxx__x(
            ___xxx_x_xxxx_x____x___x.GetText(
                DecodeString("", "J}\u0015tÉ["), 0, false),
            () => { Close(); });

        settingsButton = new ___xx__x_xxx_xx_x_x_xx_x(
            ___xxx_x_xxxx_x____x___x.GetText(
                DecodeString("\u0003'40\u000C\r_/\u001AäÞñúÐÊØó×¤\u00A0¼½Ï\u00AD\u008B\u009F\u0089",
                    "³\u0083X·\u0082ã±"), 0, false));
        if (______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x)
        {
            _xxxxxxx_xx_xxx__x__x_x_(settingsButton);
        }

        settingsButton.Clicked += (sender, e) =>
            OpenSettings();

        engineBox = new HBox();
        engineLabel = new __xx____x__x_x_xx___x_(
            ___xxx_x_xxxx_x____x___x.GetText(
                DecodeString("#\u0007\u0014\u0010ìí¿ÏúÄþÑÚ°ª¸\u0093·\u0084\u0080\u009C\u009D,ZuvlFDvT&!!3", "»ÊÏ¸÷ª¶È«Æù×Æ·Ô»º²ÄºîÚìèùÇÑØöÆÜ.dàÚâÕ×Ý&çÎ"), 0, false));
        engineBox.PackStart(engineLabel);

        engineCombo = new ______xx_xx_x____x_x_xxx();
        foreach (var engine in __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx_xxx__x__x_x___x_xx)
            engineCombo.Items.Add(engine.__xxxx_x_x_x_x_xxx_x_);
        engineBox.PackStart(engineCombo);
        engineCombo.SelectedIndex =
            __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___xxxxx___xx__x_x______;
        engineCombo.SelectionChanged += (sender, e) =>
            UpdateOkButton();

        engineBox.PackStart(settingsButton);

        UpdateOkButton();

        mainBox = new VBox();
        mainBox.PackStart(searchEntry);
        mainBox.PackStart(engineBox);
        Content = mainBox;

        Width = dialogWidth;
        Shown += OnShown;
    }

    void UpdateOkButton()
    {
        ______xxxxxxxx___xx___x.Sensitive = engineCombo.SelectedIndex > -1
                                          && engineCombo.SelectedIndex <
                                          __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx_xxx__x__x_x___x_xx
                                              .Count
                                          && searchEntry.Text.Length > 0;
    }

    void OnShown(object sender, EventArgs args)
    {
        searchEntry.SetFocus();
        searchEntry.SelectionStart = 0;
        searchEntry.SelectionLength = searchEntry.Text.Length;
    }

    void Search()
    {
        var engine =
            __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx_xxx__x__x_x___x_xx[engineCombo.SelectedIndex];
        var encodedText = WebUtility.UrlEncode(searchEntry.Text);
        
        _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x(string.Format(engine.__xx___xx____xxxxx_x_xxx.Replace(
            WelreLio._xx__x_x_x_x__x___x__xxx.__x__xx_xxx_xxx_xx_xx__x._xxxx_____xxx__x_x__xxxx,
            DecodeString(" R\u0014", "¯´Ã§Ù£®")), encodedText), true);
            

        __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___xxxxx___xx__x_x______ = engineCombo.SelectedIndex;

        Close();
    }

    void OpenSettings()
    {
        var settingsDialog =
            new ___xxx__xx_x_xxxx_x__x_x(_x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x, this);
        settingsDialog._x__x_xxxx__x_x__xx_xxx(this);
    }

    public void _xxxx___xx_xxxxxx_xx_x()
    {
        engineCombo.Items.Clear();
        foreach (var engine in __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx_xxx__x__x_x___x_xx)
            engineCombo.Items.Add(engine.__xxxx_x_x_x_x_xxx_x_);
    }
    public void _xxxxxxx_xx_xxx__x__x_x_(Button button)
    {
        button.WidthRequest = button.Surface.GetPreferredSize(false).Width + 10;
    }

    private static string DecodeString(string encoded, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = encoded.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }

}
