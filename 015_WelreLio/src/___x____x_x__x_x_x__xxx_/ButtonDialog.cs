/*
 * Builds dialog buttons on the window base. The OK button becomes DefaultButton and its handler is
 * also stored as DefaultAction. The cancel button calls CancelAction. Extra buttons go into
 * Buttons or LeftButtons and only forward Clicked to their callback.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
public class ButtonDialog : WelreLio.Dialogs.WindowBase
{
public ButtonDialog()
{
}

public void SetupOkButton(Action onOk)
{
SetupOkButton(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("SmkRBZ\u0015\r\u0002", ""), 0, false), onOk);
}

public void SetupOkButton(string text, Action onOk)
{
DefaultButton = new DialogButton(text);
// && binds tighter than ||, so IsDefault is set on every Windows system and on macOS only from
// major version 14 up.
if (WelreLio.Common.ClientInfo.IsWindows || WelreLio.Common.ClientInfo.IsMacOS && Environment.OSVersion.Version.Major >= 14)
{
DefaultButton.IsDefault = true;
}

DefaultButton.Clicked += delegate (object sender, EventArgs e)
{
onOk();
};
DefaultAction = onOk;
}
public void AddCancelButton()
{
CancelButton = new DialogButton(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("\u0005;!(\u000C\u0004_;\u001Eèîñ÷", "\t\u0012z±\\ '¸.ÚEè"), 0, false));
CancelButton.Clicked += delegate (object sender, EventArgs e)
{
CancelAction();
};
Buttons.Add(CancelButton);
}
public void AddButton(string text, Action onClick)
{
var s = new DialogButton(text);
s.Clicked += delegate (object sender, EventArgs e)
{
onClick();
};
Buttons.Add(s);
}
public void AddSecondaryButton(string text, Action onClick)
{
var s = new DialogButton(text);
s.Clicked += delegate (object sender, EventArgs e)
{
onClick();
};
LeftButtons.Add(s);
}

private static string Unscramble(string text, string key)
{
// The seed is the sum of the first four key characters, truncated to a char. Each character is
// XORed with (seed + 7*i) % 255; for example, seed 10 at index 2 gives 24.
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
