/*
 * Holds process-wide default settings as public static fields, all assigned once in the static
 * constructor. Most values are literals, while each string field comes from passing encoded text
 * and a key through Unscramble. Every field except Scale2 is writable, so other code can change a
 * default after startup and every reader sees the new value.
 */
namespace Ixlerio {
  public static class Defaults {
    public static string Text1;
    public static int Number1;
    public static bool Flag1;
    public static bool Flag2;
    public static bool Flag3;
    public static bool Flag4;
    public static bool Flag5;
    public static bool Flag6;
    public static bool Flag7;
    public static bool Flag8;
    public static bool Flag9;
    public static bool Flag10;
    public static bool Flag11;
    public static bool Flag12;
    public static bool Flag13;
    public static bool Flag14;
    public static bool Flag15;
    public static bool Flag16;
    public static bool Flag17;
    public static bool Flag18;
    public static TextAlignment Alignment1;
    public static TextAlignment Alignment2;
    public static string Text2;
    public static string Text3;
    public static string Text4;
    public static SkiaSharp.SKEncodedImageFormat ImageFormat;
    public static string Text5;
    public static int Number2;
    public static bool Flag19;
    public static string Text6;
    public static DisplayMode Mode1;
    public static bool Flag20;
    public static bool Flag21;
    public static bool Flag22;
    public static bool Flag23;
    public static bool Flag24;
    public static RenderMode Mode2;
    public static int Number3;
    public static bool Flag25;
    public static bool Flag26;
    public static float Scale1;
    public static readonly float Scale2;
    public static bool Flag27;
    public static bool Flag28;
    public static bool Flag29;
    public static bool Flag30;
    public static bool Flag31;
    public static bool Flag32;
    public static bool Flag33;
    public static bool Flag34;
    public static bool Flag35;
    public static bool Flag36;
    public static int Number4;
    public static int Number5;
    public static bool Flag37;
    public static bool Flag38;
    public static bool Flag39;
    public static bool Flag40;

    /// <summary>
    /// The runtime runs this once, before any member of Defaults is first used, so readers never
    /// see the fields' zero values.
    /// </summary>
    static Defaults() {
      Text1 = Unscramble(";.\u0015\u0018UYRâäüíÓ\u0089ÚÝÙ¡¸°±±È\u008E\u009B\u0096,M~wxJHrT,=\n>.\u0016C", "\\3#\u00A0w2y%");
      Number1 = 600;
      Flag1 = true;
      Flag2 = true;
      Flag3 = true;
      Flag4 = false;
      Flag5 = true;
      Flag6 = true;
      Flag7 = false;
      Flag8 = false;
      Flag9 = true;
      Flag10 = false;
      Flag11 = false;
      Flag12 = false;
      Flag13 = true;
      Flag14 = true;
      Flag15 = false;
      Flag16 = false;
      Flag17 = true;
      Flag18 = false;
      Alignment1 = TextAlignment.Left;
      Alignment2 = TextAlignment.Center;
      Text2 = Unscramble("", "\u0092«c/£ó]2]");
      Text3 = Unscramble("ÝÍÇÄÄ", "6k}|ÌÃ(W\u009A\u001EK");
      Text4 = Unscramble("", "\n´ãºF&");
      ImageFormat = SkiaSharp.SKEncodedImageFormat.Webp;
      Text5 = Unscramble("OZ$=", "ú{.\u0093r\u0098S¢");
      Number2 = 100;
      Flag19 = false;
      Text6 = Unscramble("", "7)\u0010°\u0085O=³|À ");
      Mode1 = DisplayMode.Standard;
      Flag20 = false;
      Flag21 = false;
      Flag22 = true;
      Flag23 = false;
      Flag24 = false;
      Mode2 = RenderMode.Standard;
      Number3 = 300;
      Flag25 = true;
      Flag26 = true;
      Scale1 = 1.6f;
      // Scale2 is readonly, so this static constructor is the only place it can be assigned.
      Scale2 = 1.2f;
      Flag27 = true;
      Flag28 = true;
      Flag29 = true;
      Flag30 = true;
      Flag31 = false;
      Flag32 = true;
      Flag33 = false;
      Flag34 = false;
      Flag35 = true;
      Flag36 = true;
      Number4 = 4;
      Number5 = 300;
      Flag37 = true;
      Flag38 = false;
      Flag39 = true;
      Flag40 = true;
    }

    /// <summary>
    /// Reverses a per-character XOR. The same data and key always give the same text, and applying
    /// the method twice with one key returns the input.
    /// </summary>
    private static string Unscramble (
      string data, 
      string key
    ) {
      // Only the key's first four characters are read. A shorter key throws
      // IndexOutOfRangeException, and the char cast wraps their sum modulo 65536.
      var seed = (char)(
        key
        [0]
        + key
        [1]
        + key
        [2]
        + key
        [3]
      );
      var chars = data.ToCharArray ();
      for (var i = 0; i < chars.Length; i++) {
        // Because % binds tighter than ^, the mask is (seed + i * 7) % 255, which only changes a
        // character's low eight bits. For example, with seed 300 the mask is 45 at index 0 and 52
        // at index 1.
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string (chars);
    }

  }
}
