/*
 * Draws a hover button whose icon pair, tooltip and release action are fixed by the primary flag
 * at construction. Icons follow the owner's ___xx_______x_x_xx__xx as in the other panel buttons:
 * leftImage for Postion.Left and topImage otherwise. On release it calls _x__xxxxxx_x____x___x_ on
 * the owner, then ___xx_xxx_x________x____ for a primary button or __x_xx_x_xxx__x__x__x_xx
 * otherwise.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.utils;

namespace WelreLio._xxxxx_xx____x___x_____;

class PanelToggleButton : PanelHoverButton
{
    private Image leftImage;

    private Image topImage;

    /// <summary>
    /// Kept from the constructor so the release handler takes the same branch as the images and
    /// tooltip.
    /// </summary>
    private bool isPrimary;

    public PanelToggleButton(_x__x__xx_xxx_x_xx__x_xx ownerPanel, bool primary)
        : base(ownerPanel)
    {
        base.ButtonReleased += HandleButtonReleased;
        isPrimary = primary;
        // Both branches load left and top variants, so OnDraw never has to check isPrimary.
        if (primary)
        {
            leftImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(DecodeString("", ""), true);
            topImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(DecodeString("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¼\u0091elwj\u000Et^YU7>4*q5\u001D\u0018\u0012öýõåß×ÞÜÍ\u008D\u00AD©¢ó\u0094\u0085\u0095", "ÐÞD\u008A|\u0089\u00A0"), true);
        }
        else
        {
            leftImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(DecodeString("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008AøÂÕ©³º°®Í¹\u0081\u0094iszpnbXCWH\u0002\"#5L\u0019\u001E\u0010", "JÙrl$R"), true);
            topImage = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(DecodeString("ÊÍÉñÈ\u00A0¡¡ø\u0099\u0081\u0098\u0099\u008Dnx!_pELWJn\u0014>95\u0017\u001E\u0014\nQÕýøòÖÝÕÅÿ·¾¼\u00AD³\u0081\u0088\u009E\u0089+|}}", "?4ð:dOÎÃb"), true);
        }
        base.TooltipText = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(primary ? DecodeString("èÝÔ\u00AD¦\u00A0±ò´\u0083\u009F\u009Cop FlOCELZ4\u00011(\u0011", "") : DecodeString("ú¯ª£´²\u0087Ä¦\u0091ncab2pZ]QK2(&\u0016\r\u001B\u0015", "\u0012P@\u00178_"), 0, false);
    }

    protected override void OnDraw(Context ctx, Rectangle dirtyRect)
    {
        base.OnDraw(ctx, dirtyRect);
        Image image = ((owner.___xx_______x_x_xx__xx != Postion.Left) ? topImage : leftImage);
        // Centres with the selected image's dimensions and rounds to whole pixels.
        ctx.DrawImage(image, Math.Round(base.Bounds.Left + (base.Bounds.Width - image.Width) / 2.0), Math.Round(base.Bounds.Top + (base.Bounds.Height - image.Height) / 2.0));
    }

    private void HandleButtonReleased(object sender, ButtonEventArgs e)
    {
        owner._x__xxxxxx_x____x___x_();
        if (isPrimary)
        {
            owner.___xx_xxx_x________x____();
        }
        else
        {
            owner.__x_xx_x_xxx__x__x__x_xx();
        }
    }

    /// <summary>
    /// Applies a position-dependent XOR mask in the range 0 to 254; the output has the same length
    /// as data, so empty data gives an empty string.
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
