/*
 * Draws a hover button for an owner panel with an icon centred in its bounds. It uses leftImage
 * when the owner's ___xx_______x_x_xx__xx is Postion.Left and topImage otherwise. The base OnDraw
 * paints the background first, so the icon sits on top. Image names and the tooltip key are
 * decoded once, in the constructor. A mouse release calls two owner methods in a fixed order.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.utils;

namespace WelreLio._xxxxx_xx____x___x_____;

class PanelActionButton : PanelHoverButton
{
    private Image leftImage;

    private Image topImage;

    public PanelActionButton(_x__x__xx_xxx_x_xx__x_xx ownerPanel)
        : base(ownerPanel)
    {
        base.ButtonReleased += HandleButtonReleased;
        leftImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(DecodeString("", "a¼¾m5Ml$"), true);
        topImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(DecodeString("áÔ¦\u0088£¹¶\u0088Ã°\u009Epaewo\u0008dYZ%,#y\r\u0015\0\u001A\u000Eõíý¸ÎÔÇÛÍ´¢¼\u0087³\u0097\u008B\u0085\u009DRbxpnPO\u001FHQ!", ""), true);
        base.TooltipText = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "4Ñ\u009F»mßá\u0095"), 0, false);
    }

    protected override void OnDraw(Context ctx, Rectangle dirtyRect)
    {
        base.OnDraw(ctx, dirtyRect);
        if (owner.___xx_______x_x_xx__xx == Postion.Left)
        {
            // Centring rounds to whole pixels: bounds 24 wide at Left 0 with a 16-wide image give
            // X = 4.
            ctx.DrawImage(leftImage, Math.Round(base.Bounds.Left + (base.Bounds.Width - leftImage.Width) / 2.0), Math.Round(base.Bounds.Top + (base.Bounds.Height - leftImage.Height) / 2.0));
        }
        else
        {
            ctx.DrawImage(topImage, Math.Round(base.Bounds.Left + (base.Bounds.Width - leftImage.Width) / 2.0), Math.Round(base.Bounds.Top + (base.Bounds.Height - leftImage.Height) / 2.0));
        }
    }

    private void HandleButtonReleased(object sender, ButtonEventArgs e)
    {
        owner._x__xxxxxx_x____x___x_();
        owner._xxx______x____x_x_x__();
    }

    private static string DecodeString(string data, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = data.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            // Each character is XORed with (c + 7i) % 255, where c is the sum of the first four
            // key characters, so running the result through again with the same key restores the
            // input.
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }
        return new string(array);
    }
}
