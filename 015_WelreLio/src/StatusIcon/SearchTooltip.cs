/*
 * Shows a small popup that hosts a view made by a factory, sets that view up in the constructor
 * and fills it with text taken from the owner. The popup's height follows the view's size notices,
 * kept between MinHeight and MaxHeight. Any item click closes and disposes the popup, and an item
 * with a one-character prefix first sends the rest of its string to the owner.
 */
namespace WelreLio.StatusIcon;

using System;
using Ixlerio;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using Ixlerio.____x_x_xxxxxx___x_x;
using Ixlerio.___x____xxx___xxx______x____x.__x_x___x_xxx._x__x___x_x___x__;
using IxlerioXwtFramework;
using SkiaSharp;
using Xwt;

public class SearchTooltip : ____x__x______xx_xxxx_x {
    private _xxx_xxx_x_x_xx_x owner;
    private IIxlerioWrapperView wrapperView;
    private Widget viewWidget;

    /// <summary>
    /// The popup starts at MinHeight, and the resize handler never sets it above MaxHeight.
    /// </summary>
    private const int MinHeight = 10;
    private const int MaxHeight = 400;

    public SearchTooltip(_xxx_xxx_x_x_xx_x parent) : base(parent) {
        owner = parent;
        // The factory returns the widget that goes into the layout and hands back its wrapper
        // through the out parameter; the setup, events and Dispose all depend on that wrapper.
        viewWidget = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xxx_xxxx_xx_xxx__x__x(___x_x__xxxx_xx_____xx_.__xx_x_x_x_xx_xx, true, out wrapperView);

        wrapperView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._x_xxxxx_xx___x___x__x__ = __x___x_x___x_______x__x.__x_x___xxxx__x__x___x;
        wrapperView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._x_xx_x_x_x_xx__xxxx = true;
        wrapperView.__x_x______x__xxxx_x_xx._x_xx___xx_x_x__xxxxx__x = true;
        wrapperView.__x_x______x__xxxx_x_xx._xxx_x_x_xxx_xxx__xx__x_ = true;
        wrapperView.__x_x______x__xxxx_x_xx.__x__x_x_xxx_x__x__xx__x = false;
        wrapperView.__x_x______x__xxxx_x_xx.__x__xxx_x__xx_x_xx = true;
        wrapperView.__x_x______x__xxxx_x_xx._xxx_x__x___x__xx__x_x_ = 90;
        wrapperView.__x_x______x__xxxx_x_xx._x_xxx_x_x_xxx_xxx_x_x_(owner.__xxx____x_x_xxxx_xx.__x_xx_xx__xxx_xx_xxx___, false);
        wrapperView.__x_x______x__xxxx_x_xx._x_x____x__xxx_xxxx__xxx(5, 5, 5, 5);
        wrapperView._x___xxxx_x__xx_xxx_xx__ += OnItemClicked;

        // BuildLayout reads the wrapper's configuration, so it must run after the wrapper is
        // created.
        BuildLayout();
        string text = owner._xx_xx___x__x_x_x_xxxx._xxx__x__xxx__x_xxxxx___(owner.__x_xxxxxx__xxxx_xx__xx._xxxxxxx___x__xxxxx_xxxx, 0);

        wrapperView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx.____x__x_x_x__x__x_x___x(wrapperView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._xx___x____x__x_xx______, text);
        wrapperView.____x_xx_x_xx_x_xxxxxxx_ += (sender, e) => {
            // For example, a reported value of 500 gives min(400, 510) = 400, and a value of 30
            // gives 40.
            Height = Math.Min(MaxHeight, MinHeight + e.__xx___x__xx_____x___x);
        };
    }

    private void OnItemClicked(object sender, _x___x_xxx_xx__x____x_xx e) {
        // The decoded prefix is one character long, so Substring(1) passes on exactly what follows
        // it.
        if (e._x__x_xx_x___xx_x__xxxx_.StartsWith(DecodeString("¨", "A\u008F´\u0006oÖO4"))) {
            owner.__xxx____x_x_xxxx_xx.__xx____x_xx______xxxx_x(e._x__x_xx_x___xx_x__xxxx_.Substring(1));
        }
        e._x_xx_xx_xx_x__xx_____ = true;
        Dispose();
    }

    private void BuildLayout() {
        Height = MinHeight;
        Width = 250;

        viewWidget.Margin = 4;

        BackgroundColor = _x__x_x______xx__xxx__x._xx_xxxx_x____xxxx_____(wrapperView.__x_x______x__xxxx_x_xx.__x_xx_xx__xxx_xx_xxx___.___x_____x__x__xxx_____x);

        HBox box = new();
        box.PackStart(viewWidget, true, true);
        Content = box;
    }

    protected override void Dispose(bool disposing) {
        // Base cleanup runs first, and the wrapper is released afterwards if one was created.
        base.Dispose(disposing);
        if (wrapperView != null) {
            wrapperView._x_x_x_x__________x___x_();
        }
    }

    private static string DecodeString(string encoded, string key) {
        // Only the first four key characters are summed, so a shorter key throws, and the cast
        // wraps the sum modulo 65536.
        char xorKey = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] encryptedArray = encoded.ToCharArray();
        for (int i = 0; i < encryptedArray.Length; i++)
        {
            // The % operator binds tighter than ^, so each character is XORed with (xorKey + 7i)
            // mod 255; with a sum of 300 the masks are 45, 52, 59.
            encryptedArray[i] = (char)(encryptedArray[i] ^ (xorKey + i * 7) % 255);
        }
        return new string(encryptedArray);
    }
}
