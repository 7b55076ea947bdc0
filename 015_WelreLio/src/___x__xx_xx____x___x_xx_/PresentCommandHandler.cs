/*
 * Dispatches a slash-separated command path: a first segment of "Present" brings up the main
 * window, reusing a held window frame or showing a new one, while any other segment is logged and
 * rejected.
 */
using System;
using WelreLio;
using _x_______xxx_xxx__x_x_;
using Xwt;
using View;
using WelreLio._x_x_x_x_x_x_x_x_;
using _x_____xxx__xxx_____._xxx_xx_x__xxx__x__x_;
using WelreLio._x_xx_x_x___xx_xxx_.x__xxxx_x_;
using WelreLio.__xxxxx__x_xx_xx_x__x_x_.x__x__xxxx__xxx___x;
using WelreLio.__x__x_x__x_x__x__x.x__xx__x;
using WelreLio.__xxxxx__x_xx_xx_x__x_x_;
using HelpLanguageApp.__xx_xx__x__x_x___xxx_;
using _x_________xx_xx____x___x_xxx_.__xx_x__x_x_xx__x_xx_;
using WelreLio._x_____x_xxx______xxx__x._x__xxx__x__xx__xxx_;
using WelreLio._x_x__xxxx_xxx________x_x_.xx_xxx__x_x__x___x_;
using WelreLio._x__xxx__xx___x__x_x.___x___x__x__x;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class PresentCommandHandler
    {
  public const string PresentCommand = "Present";

  /// <summary>
  /// Only the first segment is compared, so "Present/extra" still returns true; a null path throws
  /// on Split.
  /// </summary>
  internal static bool TryHandle(string commandPath) {
   var parts = commandPath.Split('/');
   if (parts.Length != 0) {
    var command = parts[0];
    if (command == PresentCommand) {
     ShowMainWindow();
     return true;
    } else {
     // The unrecognized segment is appended to the decoded log message.
     Logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("\u00C4\u00F6\u00F4\u00C8\u00C2\u00C3\u00D5\u00E2\u00AA\u00BF\u00BA\u00B3\u0084\u0082\u0097\u00DAplsrwSIW\0a", "Z0I\u00BD\u00A1\u00A7") + command), 20);
     return false;
    }
   } else {
    return false;
   }
  }

  internal static void ShowMainWindow() {
   // An existing window is presented instead of a second one being created.
   if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_ != null) {
    ((WindowFrame)__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_).Present();
    return;
   }
   ((WindowFrame)__x__xxx______x_x_x_____._xx_x__xx___x_xx_x__xx(null)).Show();
  }
  /// <summary>
  /// Each char is XORed with (seed + 7 * index) % 255; for example, seed 100 at index 2 gives mask
  /// 114. The key needs at least four chars.
  /// </summary>
  private static string Decode(string encoded, string key) {
   var seed = (char)(key[0] + key[1] + key[2] + key[3]);
   char[] chars = encoded.ToCharArray();
   for (int by = 0; by < chars.Length; by++) chars[by] = (char)(chars[by] ^ (seed + by * 7) % 255);
   return new string(chars);
  }
        /// <summary>
        /// Built during static initialization with the same Decode routine.
        /// </summary>
        private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger =
            WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Decode("\u00E7\u00D2\u00A4\u008A\u00BD\u00B7\u00B4\u008A\u00C5\u00B6\u009Crc{ym\ni@X))\r:1\u000E\u000B\u001F\u001C", "^W\u00EF\u000E\u00EC9\u00C9"));
    }
}
