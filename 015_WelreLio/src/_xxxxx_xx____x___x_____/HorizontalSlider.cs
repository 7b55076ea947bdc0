/*
 * Horizontal slider that, only on Windows with dark mode on, passes itself, null and a decoded
 * string to a window-manager call during construction.
 */
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____ 
{
    public class HorizontalSlider : HSlider
	{
		#region HorizontalSlider()
		public HorizontalSlider()
        {
			
			Initialize();
        }

        #endregion HorizontalSlider()

        #region Initialize()
		private void Initialize()
        {
			if(WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows)
            {
				if(_x_xxx____x___x__x_____x.IsDarkMode)
                {
					_x_xxx____x___x__x_____x.WindowManager.__x_______x_xxx_x__xxx_(this, null, Decode("", "Øa\u0086&£M"));
                }
			}
        }
        #endregion Initialize()

        #region Decode(encoded, key)
        private static string Decode(string encoded, string key)
        {
            // Uses the same XOR with (sum of the key's first four chars + 7·index) % 255 as the
            // other controls. The key needs at least four chars.
            char chkey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arrClear = encoded.ToCharArray();
            for(int ix = 0; ix < arrClear.Length; ix++)
            {
                arrClear[ix] = (char)(arrClear[ix] ^ (chkey + ix * 7) % 255);
            }

            return new string(arrClear);
        }
        #endregion Decode(encoded, key)
    }
}
