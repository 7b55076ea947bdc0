/*
 * Builds a window with a title, a word-wrapping label as its content and a fixed width of 600, all
 * from the constructor. Every fixed text is first turned back into readable form by Decode and
 * then passed through the same static lookup method before use.
 */
namespace WelreLio._x_x_x_________xx_____x;

public class _x__xx__xx_x_x__x__xx__ : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__
{
   public _x__xx__xx_x_x__x__xx__(bool singleButton, string message, string details)
   {
      Build(singleButton, message, details);
   }

   private void Build(bool singleButton, string message,
      string details)
   {
      base.Title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(
         "\u0086¸£·\u00ADÈ¸\u009A\u009E{zt{kCIqI0&\"",
         "\"<Ä\u00A0`\u001F,"));
      // The label gets a looked-up string, the number 1 and the message and details joined by a
      // newline; a null details still leaves a trailing newline.
      Label label =
         new __xx_xx___xx_xx__xx___(
            WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(
               "åÕÜÚÎí\u009F¿½§\u0096\u0088\u0097\u008FfnTjmI_", "ñ\n\u0019\u008B_¹±"), 1,
               string.Join('\n', message, details)))
            {
               Wrap = WrapMode.Word
            };
      // singleButton decides whether the helper receives one looked-up string or two.
      if (singleButton)
      {
         ___x____x___x_x_xxx_____(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(
            "ÔêíÉß\u009Aé§º¤¶¬\u0091", "*·P_ñ,ÐÌ[ ")));
      }
      else
      {
         ___x____x___x_x_xxx_____(
            WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(
               "\u0082¼§³\u0091Ä²\u0097nsg{iF", "IqY³\u0010¶I5á@ôxùsºÐ")),
            WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(
               "~0;?%p7\t\0\u000Eàúû", "©N0\u0013kÒä\u0019æØ=ÌÞú.")));
      }

      Content = label;
      base.Width = 600.0;
   }

   private static string Decode(string data,
      string key)
   {
      // The key needs at least four characters or indexing throws, and the sum wraps to 16 bits in
      // the char cast.
      char seed = (char) (key[0] + key[1] + key[2] +
                       key[3]);
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
         chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
   }
}
