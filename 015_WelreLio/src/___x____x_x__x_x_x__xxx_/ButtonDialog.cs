using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
public class ButtonDialog : __xxxxxx__xxxxx___x_x_xx
{
public ButtonDialog()
{
}

public void SetupOkButton(Action onOk)
{
SetupOkButton(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(Unscramble("SmkRBZ\u0015\r\u0002", ""), 0, false), onOk);
}

public void SetupOkButton(string text, Action onOk)
{
_xxxx__xxx_xx_x__xx_xxx = new _x_x__xx_xxx_xx__x___x_(text);
if (WelreLio.Common.ClientInfo.IsWindows || WelreLio.Common.ClientInfo.IsMacOS && Environment.OSVersion.Version.Major >= 14)
{
_xxxx__xxx_xx_x__xx_xxx.IsDefault = true;
}

_xxxx__xxx_xx_x__xx_xxx.Clicked += delegate (object sender, EventArgs e)
{
onOk();
};
_x______xxxx_xx_xxxxx__x = onOk;
}
public void AddCancelButton()
{
sz = new _x_x__xx_xxx_xx__x___x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(Unscramble("\u0005;!(\u000C\u0004_;\u001Eèîñ÷", "\t\u0012z±\\ '¸.ÚEè"), 0, false));
sz.Clicked += delegate (object sender, EventArgs e)
{
__xx_x_____x_x__x__xx_x();
};
______x__x_____xxx____xx.Add(sz);
}
public void AddButton(string text, Action onClick)
{
var s = new _x_x__xx_xxx_xx__x___x_(text);
s.Clicked += delegate (object sender, EventArgs e)
{
onClick();
};
______x__x_____xxx____xx.Add(s);
}
public void AddSecondaryButton(string text, Action onClick)
{
var s = new _x_x__xx_xxx_xx__x___x_(text);
s.Clicked += delegate (object sender, EventArgs e)
{
onClick();
};
_xxxxx__x__x___x__.Add(s);
}

private static string Unscramble(string text, string key)
{
char seed = (char)(key[0] + key[1] + key[2] + key[3]);
char[] chars = text.ToCharArray();
for (int i = 0; i < chars.Length; i++)
{
chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
}
return new string(chars);
}
}
}
