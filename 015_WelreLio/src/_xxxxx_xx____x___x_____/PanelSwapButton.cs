/*
 * Draws a hover button that shows topImage or leftImage centred over the PanelHoverButton
 * background, depending on whether the owner's ___xx_______x_x_xx__xx is Postion.Left. On mouse
 * release it calls _x__xxxxxx_x____x___x_ and then ______xxxxxx__x_x____xx_ on the owner. Resource
 * names and the tooltip key are decoded once, in the constructor.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.utils;

namespace WelreLio._xxxxx_xx____x___x_____;

class PanelSwapButton : PanelHoverButton
{
    private Image topImage;

    private Image leftImage;

    public PanelSwapButton(_x__x__xx_xxx_x_xx__x_xx ownerPanel)
        : base(ownerPanel)
    {
        base.ButtonReleased += HandleButtonReleased;
        topImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(DecodeString("9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦ó\u00AD\u0086\u0093\u009Ed{!EmHBFM%5`\u0006,\u000F\u0003\u0005\u000C\u001AôÞãúÒáßÅ\u0090µ¢´", "æºüÎ\u008Dòk¶Ø\u0084"), true);
        leftImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(DecodeString("ÅðúäßÕÒ¬ç\u0094²\u00AD\u008E\u0098\u009C\u008A,@}vy@_\u001Di1$&\")\u0001\u0019\\*ðëçáèÆØâÏÞ¶\u009B±©Ì\u0099\u009E\u0090", "o¾B!5\u008Cq\u0093"), true);
        base.TooltipText = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "þ\u0003!È±\u0018+ÞO"), 0, false);
    }

    protected override void OnDraw(Context ctx, Rectangle dirtyRect)
    {
        base.OnDraw(ctx, dirtyRect);
        Image image = ((owner.___xx_______x_x_xx__xx != Postion.Left) ? topImage : leftImage);
        // Uses the chosen image's own size, so each icon is centred exactly: a 20-high image in
        // 28-high bounds at Top 4 lands at Y 8.
        ctx.DrawImage(image, Math.Round(base.Bounds.Left + (base.Bounds.Width - image.Width) / 2.0), Math.Round(base.Bounds.Top + (base.Bounds.Height - image.Height) / 2.0));
    }

    private void HandleButtonReleased(object sender, ButtonEventArgs e)
    {
        owner._x__xxxxxx_x____x___x_();
        owner.______xxxxxx__x_x____xx_();
    }

    /// <summary>
    /// Reverses its own encoding. The mask for index i is (k + 7i) % 255, where k is the sum of the
    /// first four key characters; for example, with k = 300, index 0 uses 45 and index 1 uses 52.
    /// </summary>
    private static string DecodeString(string data, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = data.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }
        return new string(array);
    }
}
