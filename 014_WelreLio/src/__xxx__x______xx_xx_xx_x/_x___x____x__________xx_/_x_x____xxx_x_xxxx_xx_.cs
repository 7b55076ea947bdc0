/*
 * Defines a rectangle shape that is drawn with a chosen mode and a boolean option. The setup
 * method rejects one mode value, logs X, Y, Width and Height through a base method, and stores the
 * bounds, mode, option, context and three context values. Drawing hands the mode, bounds, option
 * and a value scaled from 0–255 to 0–1 to a renderer on the stored context.
 */
using Newtonsoft.Json;
using CoreFx.System.Drawing;
using System;
using System.ComponentModel.DataAnnotations;
using WelreLio;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio.__xxx__x______xx_xx_xx_x._x___x____x__________xx_
{
  public class _x_x____xxx_x_xxxx_xx_ : _xxx_______x_x_x_
  {
    /// <summary>
    /// Mode chosen at setup, passed unchanged to the renderer on each draw.
    /// </summary>
    private WelreLio.__xxx__x______xx_xx_xx_x._x_x_x__x___xxx__x_x_x_x._xx_____xxxxx__x___xx_x _mode;
    private bool _option;
    /// <summary>
    /// Static counter raised by every constructor call, counting instances made in the process.
    /// </summary>
    public static int ___x_xx_xx_xxxx_x_xx__xx;

    public RectangleF _x_xxxxx_xx__x____xxx__x { get; set; }

    /// <summary>
    /// The bounds come from the public settable property, so code that sets it after setup changes
    /// what is reported and drawn.
    /// </summary>
    public override RectangleF _x_x__xxx__x___xx__x__ => this._x_xxxxx_xx__x____xxx__x;

    public override void ___xx_x____xxxxx_xx_x_() => _xx_x_x_____x___x_xx___x._xx_____xx_x___xxxx__xx._xx__xxxx_x_xx__x__x_xx(this);

    public _x_x____xxx_x_xxxx_xx_() => ++___x_xx_xx_xxxx_x_xx__xx;

    public void _x_xx___x__xxxxxxxxxx_x_(
      __________x___xx___xxxxx context,
      WelreLio.__xxx__x______xx_xx_xx_x._x_x_x__x___xxx__x_x_x_x._xx_____xxxxx__x___xx_x mode,
      RectangleF bounds,
      bool option)
    {
      // The mode is boxed and compared through object.Equals against the one value this shape
      // refuses; that check runs before anything is logged or stored.
      if (mode.Equals((object) WelreLio.__xxx__x______xx_xx_xx_x._x_x_x__x___xxx__x_x_x_x._xx_____xxxxx__x___xx_x.__xxxxxx_x__xx_xxx_xx__))
        throw new ArgumentException(Unscramble("b¢d¨hÖq\u00ADt¯w±z´yÌÖË\u008D×¦ãÏÍ\u00AD¹üÍÁ«ÌÅÜÚ·Ñ÷æ¯Ùåë»Ôæýé·Ô¹ùè¼Òèã½ÞÒéíåúä\u009F¶í ", "\u009FF96K\u008F"));
      this._x____xxx__xxx_x_x_x___(Unscramble("THWO#'7;;K4", "©/©as-"), bounds.X);
      this._x____xxx__xxx_x_x_x___(Unscramble("VNQM!))99M3", "\u0089µK\u00991«{h~"), bounds.Y);
      this._x____xxx__xxx_x_x_x___(Unscramble("ZJUI%%55\u0005I9\u001C\u0018÷â", "4\u0090¨ºg÷|)"), bounds.Width);
      this._x____xxx__xxx_x_x_x___(Unscramble("5L4O7G;C><9;+ÿ§JmÆÏþÏe¯Ä\u00ADC¤\u0088+ô'-/", "Øï\u0001¦L¡\u0086\u000B"), bounds.Height);
      this._xxx_xx_xxxxxxxxxxx_xx = context;
      this._x_xxxxx_xx__x____xxx__x = bounds;
      this.__xx_xx_xxx____x__xx_x = context.__xxxxx_x_xx_x__x___xx__;
      this.___xx_xxx_x__xx_____xxxx = context._____x__xx__xx__x__xxx;
      this.___x_x_xxxx___xxx__ = context._x___xxxxxx__x___xxx__xx;
      this._mode = mode;
      this._option = option;
    }

    /// <summary>
    /// Dividing by byte.MaxValue maps 0–255 onto 0–1: 255 gives 1.0 and 128 gives about 0.502.
    /// </summary>
    public override void ____x_xx__xxxx___x_xx___() => this._xxx_xx_xxxxxxxxxxx_xx._x_xxx_x__x__xx_xxx__xx_.___xxx_xxx_xx____x_xx___(this._mode, this._x_xxxxx_xx__x____xxx__x, this.___xx_xxx_x__xx_____xxxx.___x_xxxx____x___xxxxx_ / (float) byte.MaxValue, this._option);

    /// <summary>
    /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// characters wrapped to 16 bits; keys shorter than four characters throw.
    /// </summary>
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
