/*
 * Dialog that asks for a cache name and a location, and lets OK be pressed only when the location
 * passes a URL check and starts with one of two decoded prefixes. The constructor builds both
 * entries in a table and then listens to location edits, so the OK state is recomputed on each
 * change. The name property reads and writes its entry directly.
 */
using System;
using Xwt;
using Xwt.Drawing;
using Xwt.Backends;
using CalsaVia;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using static WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____;
using static WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class OpenCacheDialog : _x_xx____x_xxx_____xxx__
    {
		private TextEntry _nameEntry;
		private TextEntry _locationEntry;

		public string CacheName
        {
			get
            {
                return _nameEntry.Text;
            }
            set
            {
                _nameEntry.Text = value;
            }
        }

		public string CacheLocation
        {
			get
            {
                return _locationEntry.Text;
            }
            set
            {
                _locationEntry.Text = value;
                // Recomputes the OK button at once, so a location set from code shows the matching
                // button state.
                UpdateAcceptSensitivity();
            }
        }
		
		public OpenCacheDialog()
	    {
			// This must run before the Changed subscription below, because BuildContent is what
			// creates _locationEntry.
			BuildContent();
		
			_locationEntry.Changed += delegate {
				UpdateAcceptSensitivity();
			};
		}

        void UpdateAcceptSensitivity()
        {
            OkButton.Sensitive = WelreLio.Utilities.UrlHelper.IsUrl(_locationEntry.Text) && (_locationEntry.Text.StartsWith(Decode("" + (char)115 
                + (char)104 + (char)97 + (char)114 + (char)101, "\u008A©\u0095Dy¢¥Ø?M")) || _locationEntry.Text.StartsWith(Decode("", "")));
        }

        /// <summary>
        /// Reverses a character XOR. The seed is the sum of the first four key characters, and
        /// character i is XORed with (seed + 7i) % 255, because % binds tighter than ^. For a seed
        /// of 100, index 2 uses 114.
        /// </summary>
        static string Decode(string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i ++)
			{
				chars [i] =(char)(chars [i] ^(seed + i * 7) % 255);
			}
			return new string(chars);
		}
		
		void BuildContent()
		{
			Title = GetText(Decode("" + (char)111 + (char)112 + (char)101 + (char)110 
                + (char)67 + (char)97 + (char)99 + (char)104 + (char)101, "®¬ïÄ\u0002L¸c_"), 0, false);
			Width = 350;
			
			SetButtons(GetText(Decode("" + (char)99 + (char)111 + (char)112 + (char)121 
                + (char)67 + (char)97 + (char)99 + (char)104 + (char)101, "3JN{²t"), 0, false), new string[] { GetText(Decode("_Q_FV.i\r42\0\u000F\u001D", ""), 0, false) });
			
			_nameEntry = new ____x_x_____xxx_xx_xx___ {
				WidthRequest = 300
			};

			_locationEntry = new ____x_x_____xxx_xx_xx___ {
				WidthRequest = 300
			};

			var table = new Table ();
			// Labels go in column 0 and entries in column 1; the pairs use rows 0 and 2, which
			// leaves row 1 empty as a gap.
			table.Add(new __x_xx_x_x__xxxxxxxx___x(GetText(Decode("ÇãðôðÁ\u0083ùÚ¬¨·²\u009B\u008B\u0088\u0083\u0095kgdd0kM^_", ""), 0, false) + Decode("" + (char)9, "¾q<ÆsÝÆ\u0019rQ")), 0, 0);

			table.Add (_nameEntry, 1, 0);
			table.Add(new __x_xx_x_x__xxxxxxxx___x(GetText(Decode("¤\u008E\u008F\u0099\u0093c%_xNFIPy-.!76\u0008\u0019\u0007UÃíôåûÖß", ""), 0, false) + Decode("ë", "»\u008Dô\u0093%")), 0, 2);
			
			table.Add (_locationEntry, 1, 2);
			
			Content = table;
		}
    }
}
