/*
 * Holds program-wide settings as public static fields: on/off options, numeric values, two
 * alignments, a WebP image format at quality 100, a scale pair, and several strings. Each string
 * field is produced when the class is first used, by passing a scrambled literal and a key to the
 * private Decode routine. Static fields are initialized in the order they are written. All fields
 * except BaseScale can be reassigned, so readers see the last value written.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using CSharpMath.Atom;
using CSharpMath.Rendering;
using DiffPlex;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using HtmlAgilityPack;
using Newtonsoft.Json;
using ReverseMarkdown;
using SkiaSharp;
using WelreLio.Sys;
using CSharpMath.SkiaSharp;
namespace Ixlerio
{
    public static class Settings
    {                                                                                 

		public static string Text1 = Decode("«¾¥¨åÉÂ\u0092\u0094m~b6kNHVI# >y=\n\u0001\\=îçèúøâÄÜÍ\u009A®¾¦ó", "Æ¦\u009F¶Ç");


		public static int Number1 = 600;

		public static bool Option01 = true;


		public static bool Option02 = true;


		public static bool Option03 = true;


		public static bool Option04 = false;


		public static bool Option05 = true;


		public static bool Option06 = true;


		public static bool Option07 = false;


		public static bool Option08 = false;


		public static bool Option09 = true;


		public static bool Option10 = false;


		public static bool Option11 = false;


		public static bool Option12 = false;


		public static bool Option13 = true;


		public static bool Option14 = true;


		public static bool Option15 = false;


		public static bool Option16 = false;


		public static bool Option17 = true;


		public static bool Option18 = false;


		public static _x__xx__xx__xx_xx_xxxxx PrimaryAlignment = _x__xx__xx__xx_xx_xxxxx.Left;


		public static _x__xx__xx__xx_xx_xxxxx SecondaryAlignment = _x__xx__xx__xx_xx_xxxxx.Center;


		public static string Text2 = Decode("", "");


		public static string Text3 = Decode("n@XI7", "DÒAÏ\u00A0t4Å\u0085\u0015ÇïÓ\u0095î");


		public static string Text4 = Decode("úÐÑ³", "Jn7¾ô");


		public static SKEncodedImageFormat ImageFormat = SKEncodedImageFormat.Webp;


		public static string Text5 = Decode("QHVK", "");


		/// <summary>
		/// SkiaSharp encoders take quality from 0 to 100, so 100 is the top of the range.
		/// </summary>
		public static int ImageQuality = 100;


		public static bool Option19 = false;


		public static string Text6 = Decode("", "");


		public static ___x_x_x_xxxxx_xxx_x_x__ Mode = ___x_x_x_xxxxx_xxx_x_x__.__xx__xxx__xxxxxxxx___xx;


		public static bool Option20 = false;


		public static bool Option21 = false;


		public static bool Option22 = true;


		public static bool Option23 = false;


		public static bool Option24 = false;


		public static ______xx___x___x____xx_x Style = ______xx___x___x____xx_x._x_xxx_xxxxxx_xx_x__x;


		public static int Number2 = 300;


		public static bool Option25 = true;


		public static bool Option26 = true;


		/// <summary>
		/// Scale can be changed at run time, while BaseScale below is readonly and stays fixed once
		/// the class is initialized.
		/// </summary>
		public static float Scale = 1.6f;

		public static readonly float BaseScale = 1.2f;


		public static bool Option27 = true;


		public static bool Option28 = true;


		public static bool Option29 = true;


		public static bool Option30 = true;


		public static bool Option31 = false;


		public static bool Option32 = true;


		public static bool Option33 = false;


		public static bool Option34 = false;


		public static bool Option35 = true;


		public static bool Option36 = true;


		public static int Number3 = 4;


		public static int Number4 = 300;


		public static bool Option37 = true;


		public static bool Option38 = false;


		public static bool Option39 = true;

		public static bool Option40 = true;


        /// <summary>
        /// Reverses a simple XOR scramble; because XOR undoes itself, running the same routine on
        /// plain text would scramble it. The key must have at least four characters, or indexing it
        /// throws IndexOutOfRangeException. Any characters after the fourth are ignored.
        /// </summary>
        static string Decode(string text, string key)
        {
            // The sum of the first four key characters is cast to char, so it wraps modulo 65536.
            char seed = (char)(key[0] +
                              key[1] +
                              key[2] +
                              key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % byte.MaxValue));
            return new string(chars);
        }
    }
}
