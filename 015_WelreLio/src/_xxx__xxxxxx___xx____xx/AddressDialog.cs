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

public class AddressDialog : __x___xx_____x_x___x___x
{
    private TextEntry _nameEntry;

    private TextEntry _addressEntry;

    public string NameText
    {
        get
        {
            return _nameEntry.Text;
        }
        set
        {
            _nameEntry.Text = value;
        }
    }

    public string Address
    {
        get
        {
            return _addressEntry.Text;
        }
        set
        {
            _addressEntry.Text = value;
            UpdateOkButton();
        }
    }

    public AddressDialog()
    {
        BuildContent();
        _addressEntry.Changed += delegate
        {
            UpdateOkButton();
        };
    }

    private void UpdateOkButton()
    {
        ((Widget)_x__xx_xxx_x_x___x_xxxx_).Sensitive = _x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx.__xx_____x__xx___xx_xxxx(_addressEntry.Text, false) && (_addressEntry.Text.StartsWith(Decode("º\u00AD\u0094\u0097ÔÚÓ", "Ø=ÈóÂ6\u001Aë\u008F")) || _addressEntry.Text.StartsWith(Decode("qTS^F\u0006le", "")));
    }

    private void BuildContent()
    {
        base.Title = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "¿;Ý\u008B\u0017§Jõ¶%"), 0, false);
        base.Width = 350.0;
        _xx_x__xxxxx_xx__x___(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "6gÎHã\u0014\u0012HÎò¯"), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "áq¤¶ùÏ\u008C\r9\u0002ÜâK("), 0, false));
        _nameEntry = new __x_xx__x_xxx______x { WidthRequest = 300.0 };
        _addressEntry = new __x_xx__x_xxx______x { WidthRequest = 300.0 };
        Table val = new Table();
        ((Table)val).Add((Widget)new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "Ù~}\u008AM"), 0, false) + Decode("J", "")), 0, 0, 1, 1, false, false, (WidgetPlacement)4, (WidgetPlacement)4, -1.0, -1.0, -1.0, -1.0, -1.0);
        ((Table)val).Add((Widget)_nameEntry, 1, 0, 1, 1, false, false, (WidgetPlacement)4, (WidgetPlacement)4, -1.0, -1.0, -1.0, -1.0, -1.0);
        ((Table)val).Add((Widget)new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("ú¬\u00AD¿µ\u0086Æ¢\u0097\u0093dkv_OL_YT*?!w!\u0003\n\u0007\u0019ðù"), 0, false) + Decode("Ê", "")), 0, 2, 1, 1, false, false, (WidgetPlacement)4, (WidgetPlacement)4, -1.0, -1.0, -1.0, -1.0, -1.0);
        ((Table)val).Add((Widget)_addressEntry, 1, 2, 1, 1, false, false, (WidgetPlacement)4, (WidgetPlacement)4, -1.0, -1.0, -1.0, -1.0, -1.0);
        base.Content = (Widget)(object)val;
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
