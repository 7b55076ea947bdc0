/*
 * An image shape draws a stored image into an area rectangle through the context captured in Set.
 * Set rejects one particular image value and passes the area's four coordinates on with labels. It
 * then stores the context, area, image, selection flag and three context values, all of which the
 * drawing override reads. The bounds are Area itself, so any later assignment to Area moves both
 * the bounds and the drawn image.
 */
using CoreFx.System.Drawing;
using System;
using WelreLio;
using WelreLio._x_xxx_xx_x___xx_xx_x_xx.__x_x_x___xx_x_xxxxx;
using WelreLio._x_xxx_xx_x___xx_xx_x_xx._x_x___xxxx_x_x_x___x__x;

namespace WelreLio._x_xxx_xx_x___xx_xx_x_xx.__x_x_x___xx_x_xxxxx;

public class ImageShape : _____x____x__x_x_xxxx__x
{
    public RectangleF Area { get; set; }
    private __xx_x_x_xxxx__xxx_x_x _image;

    private bool _selected;
    public static int InstanceCount;
    public override RectangleF ___x_x_x_x_x_xxxx_xx__xx => Area;

    public override void _____xx___xx__x__x_x____() {
        __x__xxx___xx_xx__x_xx_.___xx_____xxxx__x___x__.___xx_xx_x_______x___x__(this);
    }


    public ImageShape()
    {
        InstanceCount++;
    }

    public void Set(_x_x_xxx_____x__x____xxx context, __xx_x_x_xxxx__xxx_x_x image, RectangleF area, bool selected)
    {
        // The check against that static value runs before anything is stored, so a rejected call
        // leaves the previous state as it was.
        if (image.Equals(__xx_x_x_xxxx__xxx_x_x.___x_x__x__x_x__xx_x__))
        {
            throw new ArgumentException(Decode("Nct{FaTA\u001F%,:5\r\u001DP\u0015\u001B¥éþêÕÑ\u0081", "ÀÌ\u009BÝ½¨;d\t\u0093½\"ÏÃ"));
        }

        _____xx____xx_x_x_xxxxx_(Decode("Егྌྉᜢៈ", "ؼ޴ହܤ※"), area.X);
        _____xx____xx_x_x_xxxxx_(Decode("掟瑼牠奜", "D8å\u0091^\u0090÷<vý\\G¨ª\u00A0"), area.Y);
        _____xx____xx_x_x_xxxxx_(Decode("\u001B\u0015\u0014\näâôöÄ\u0086øßÙ°£", "DT\u00AD#1êU\u0085½"), area.Width);
        _____xx____xx_x_x_xxxxx_(Decode("óíìâüÊÌÞÜî\u008F«¼»\u008B\u009E", "\u0095´ø>\u0082)ðUO¿"), area.Height);

        this.__xxxx_xx_xx___x____x___ = context;
        
        Area = area;
        _xx____xxx____xx__x_x_x = context.__xxxx__x__xxx__x_xxx__x;
        _x__xxxx__xxx__x_x_x__ = context._x__x__x_x_x__xxxxx_x___;
        __xx_x__x_x____x_xx__x_x = context._x_xxxxxxx_x_x_xxx_x_xx_;
        _image = image;
        _selected = selected;
    }

    public override void _x______x__xxx_x____x___() {
        // Dividing the component by 255f scales it to the range 0 to 1: 255 gives 1.0 and 128
        // gives about 0.502.
        __xxxx_xx_xx___x____x___.__xxx__xx____x_x_xx__xx_.__xx___x__xx_xx_xx_x_xx_(_image, Area, _x__xxxx__xxx__x_x_x__._xx__x__xxx_xx__xx_x_xx_ / 255f, _selected);
    }

    private static string Decode(string value, string keyText)
    {
        char key =
            (char)
            (keyText[0]
            + keyText[1]
            + keyText[2]
            + keyText[3]);

        char[] chars = value.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }

        return new string(chars);
    }
}
